using System.Collections.Generic;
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

    /// <summary>
    /// The objectives (numbered from 1) done in the naval battle just fought.
    /// </summary>
    public List<int> PassedSubtaskInBattlefield
    {
        get { return MaskToSubtasks(BattleStatus.taskMask); }
    }

    /// <summary>
    /// Of those, the ones the player's record does not hold yet.
    /// </summary>
    public List<int> NewPassedSubtaskInBattlefield
    {
        get
        {
            var status = BattleStatus;
            return MaskToSubtasks(status.taskMask & ~ProfileMgr.NavalBattleProfile.GetSubtaskMask(status.missionID, status.mLev));
        }
    }

    static BattleStatus_NavalBattle BattleStatus
    {
        get { return (BattleStatus_NavalBattle)BattleStatusMgr.BattleStatus; }
    }

    // Bit 0 is objective 1.
    static List<int> MaskToSubtasks(int mask)
    {
        var subtasks = new List<int>();
        for (int i = 0; i < 32; i++)
        {
            if ((mask & (1 << i)) != 0)
            {
                subtasks.Add(i + 1);
            }
        }
        return subtasks;
    }
}
