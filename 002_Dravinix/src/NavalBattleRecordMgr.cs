using Dravinix;

/// <summary>
/// The player's naval battle progress for the pages that read it here; the naval battle profile
/// holds it.
/// </summary>
public class NavalBattleRecordMgr
{
    private static NavalBattleRecordMgr _inst;

    public static NavalBattleRecordMgr Inst
    {
        get { return _inst ?? (_inst = new NavalBattleRecordMgr()); }
    }

    public int GetMissionLevel(int missionID)
    {
        return ProfileMgr.NavalBattleProfile.GetMissionLevel(missionID);
    }

    public int GetPassedMissionCnt()
    {
        return ProfileMgr.NavalBattleProfile.GetPassedMissionCnt();
    }

    public bool IsMissionPassedCurrent(int missionID)
    {
        return ProfileMgr.NavalBattleProfile.IsMissionPassedCurrent(missionID);
    }

    public bool IsMissionPassedIncludeOnce(int missionID)
    {
        return ProfileMgr.NavalBattleProfile.IsMissionPassedIncludeOnce(missionID);
    }

    public bool IsPreviousMissionPassedLevel1(int missionID)
    {
        return ProfileMgr.NavalBattleProfile.IsPreviousMissionPassedLevel1(missionID);
    }

    public bool IsTaskPassed(int missionID, int missionLev, int taskID)
    {
        return ProfileMgr.NavalBattleProfile.IsTaskPassed(missionID, missionLev, taskID);
    }
}
