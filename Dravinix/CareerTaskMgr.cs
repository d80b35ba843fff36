using System;
using Dravinix;

/// <summary>
/// Career missions for the pages that still name modes by GameModes; the data is the career
/// config's.
/// </summary>
public class CareerTaskMgr : DataMgrSingleton<CareerTaskMgr>
{
    /// <summary>
    /// The data lives in CfgDataCollection, which loads it.
    /// </summary>
    protected override void LoadConfig()
    {
    }

    public CareerTask GetCareerTask(GameModes gameMode, int missionID)
    {
        return CfgDataCollection.GetCareerCfgData().GetCareerTask(ToGameMode(gameMode), missionID);
    }

    public CareerDisplayItem GetDisplayItem(GameMode gameMode, int missionID)
    {
        return CfgDataCollection.GetCareerCfgData().GetDisplayItem(gameMode, missionID);
    }

    public int GetMaxStarWholeCareer()
    {
        return CfgDataCollection.GetCareerCfgData().GetMaxStarWholeCareer();
    }

    public string GetBossMilitaryRank(int bossLevel)
    {
        return Dravinix.LocalizeUtils.GetBossMilitaryRank(bossLevel);
    }

    /// <summary>
    /// The two mode enums share their names.
    /// </summary>
    public static GameMode ToGameMode(GameModes gameMode)
    {
        return (GameMode)Enum.Parse(typeof(GameMode), gameMode.ToString());
    }
}
