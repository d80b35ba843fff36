using GA;
using GameFramework;

/// <summary>
/// The store channel the game was built for, from GameConfig.
/// </summary>
public class ChannelManager : MonoSingleton<ChannelManager>
{
    public string GetChannelId()
    {
        return GameConfig.ChannelId;
    }

    public string GetChannelName()
    {
        return GAHelper.ChannelId2Name(GetChannelId());
    }

    public bool IsAppStoreChina()
    {
        return GameConfig.Platform == Platform.AppStore && GameConfig.Region == ServerRegion.CN;
    }
}
