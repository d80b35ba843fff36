// Stand-in for PUN's ServerSettings as the game uses it: the Photon server of each of the game's two regions, taken from PhotonParamMgr.
public class ServerSettings
{
    public static string FindServerAddressForRegion(CloudServerRegion region)
    {
        var cfg = DataMgrSingleton<PhotonParamMgr>.Inst;
        return region == CloudServerRegion.American ? cfg.PhotonAmerican : cfg.PhotonChina;
    }

    /// <summary>
    /// The region by its number (its place in the ping list).
    /// </summary>
    public static string FindServerAddressForRegion(int regionIndex)
    {
        return FindServerAddressForRegion((CloudServerRegion)regionIndex);
    }

    /// <summary>
    /// The region whose server this is; China when the two regions share one server or the
    /// address is neither.
    /// </summary>
    public static CloudServerRegion FindRegionOfServerAddress(string address)
    {
        if (address != FindServerAddressForRegion(CloudServerRegion.China) && address == FindServerAddressForRegion(CloudServerRegion.American))
        {
            return CloudServerRegion.American;
        }
        return CloudServerRegion.China;
    }
}
