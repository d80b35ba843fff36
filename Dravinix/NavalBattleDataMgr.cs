/*
 * Read-only facade over the naval battle config held by CfgDataCollection. Every member fetches
 * the config object anew and forwards mission, level and task lookups unchanged, except the
 * terrain, which it casts to TerrainNames.
 */
using Dravinix;

/// <summary>
/// Naval battle missions, levels and rewards, from the naval battle config.
/// </summary>
public class NavalBattleDataMgr : DataMgrSingleton<NavalBattleDataMgr>
{
    /// <summary>
    /// The data lives in CfgDataCollection, which loads it.
    /// </summary>
    protected override void LoadConfig()
    {
    }

    /// <summary>
    /// Not cached, so each call sees whatever CfgDataCollection returns at that moment.
    /// </summary>
    private static INavalBattleCfgData CfgData
    {
        get { return CfgDataCollection.GetNavalBattleCfgData(); }
    }

    /// <summary>
    /// NavalBattlePlaneRecordMgr walks mission IDs from 1 up to this count.
    /// </summary>
    public int MissionCnt
    {
        get { return CfgData.MissionCnt; }
    }

    public bool IsOpen(int missionID)
    {
        return CfgData.IsOpen(missionID);
    }

    public int GetOpenMissionCnt()
    {
        return CfgData.GetOpenMissionCnt();
    }

    public string GetShipShortCode(int missionID)
    {
        return CfgData.GetShipShortCode(missionID);
    }

    public TerrainNames GetTerrainName(int missionID, int level)
    {
        // The cast does not check that the config value names a defined TerrainNames member.
        return (TerrainNames)CfgData.GetTerrainName(missionID, level);
    }

    public NavalBattleBean GetNavalBattleBean(int missionID)
    {
        return CfgData.GetNavalBattleBean(missionID);
    }

    public NavalBattleLevelBean GetNavalBattleLevelBean(int missionID, int level)
    {
        return CfgData.GetNavalBattleLevelBean(missionID, level);
    }

    public NavalBattleRewardBean GetNavalBattleRewardBean(int missionID, int level, int task)
    {
        return CfgData.GetNavalBattleRewardBean(missionID, level, task);
    }
}
