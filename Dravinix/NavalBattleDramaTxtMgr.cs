using Dravinix;

/// <summary>
/// Naval battle story texts, from the naval battle drama config.
/// </summary>
public class NavalBattleDramaTxtMgr : DataMgrSingleton<NavalBattleDramaTxtMgr>
{
    /// <summary>
    /// The data lives in CfgDataCollection, which loads it.
    /// </summary>
    protected override void LoadConfig()
    {
    }

    public string GetSubtaskTxt(int missionID, int missionLev, int taskIdx)
    {
        return CfgDataCollection.GetNavalBattleDramaTxtCfgData().GetSubtaskTxt(missionID, missionLev, taskIdx);
    }
}
