/*
 * An IJsonProfile for naval battle progress: mission levels, pass checks in several forms,
 * per-level subtask masks, and timing for the reward reset.
 */
using System.Collections.Generic;
namespace Dravinix
{
    public interface INavalBattleProfile : IJsonProfile
    {
        //通任务级别
        int GetMissionLevel(int missionID);
        bool IsPreviousMissionPassedLevel1(int missionID);
        bool IsPreviousMissionPassed(int missionID);
        //已经通过的任务总数，用于专家任务进度判断
        int GetPassedMissionCnt();
        int GetPassedMissionCntBysequence();
        bool IsMissionPassedCurrent(int missionID);
        bool IsMissionPassedIncludeOnce(int missionID);
        int GetSubtaskMask(int missionID, int missionLev);
        /// <summary>
        /// Builds one int from a list of task ids. GetSubtaskMask, currentTaskMask and mergeMask
        /// also pass masks as int.
        /// </summary>
        int CalSubtaskMask(List<int> passTask);
        bool IsTaskPassed(int missionID, int missionLev, int taskID);
        void AddRecordLocalAfterFinishFight(int missionID, int missionLev, int currentTaskMask);
        bool IsMissionLevelPassedWithMerge(int missionID, int missionLevel, int mergeMask);
        //重置奖励时间
        double GetTimeToResetReward(int missionID);
        //请求服务器重置奖励
        void RequestServerResetReward();
    }
}
