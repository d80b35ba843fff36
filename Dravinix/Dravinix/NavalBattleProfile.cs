/*
 * Keeps the player's naval battle progress as a per-mission table of per-level subtask bitmasks,
 * plus per-mission reward reset times, both rebuilt by Load from saved JSON. Queries combine this
 * table with the mission config from CfgDataCollection. A level counts as passed when the bits for
 * all of its SubtaskCnt subtasks are set. GetMissionLevel and IsMissionPassedCurrent walk the
 * levels to derive progress, and a mask stored under level key -1 marks a mission as fully passed
 * at least once. AddRecordLocalAfterFinishFight writes a level mask directly, so later queries see
 * it without a reload.
 */
using System;
using System.Collections.Generic;
using LeanCloud;
using Debug = UnityEngine.Debug;

namespace Dravinix
{
    public class NavalBattleProfile : JsonProfile, INavalBattleProfile
    {
        /// <summary>
        /// Level key under which a mission's record holds its once-passed marker;
        /// IsMissionOncePassed checks only whether the mask stored there is above zero.
        /// </summary>
        const int PASSED_KEY = -1;
        /// <summary>
        /// Mission ID to (level to subtask bitmask); bit n-1 of a mask is set when subtask n of
        /// that level is done.
        /// </summary>
        Dictionary<int, Dictionary<int, int>> recordDic = new Dictionary<int, Dictionary<int, int>>();
        /// <summary>
        /// Mission ID to the server timestamp, in seconds, at which that mission's reward reset
        /// countdown ends.
        /// </summary>
        Dictionary<int, double> resetRewardTimeDic = new Dictionary<int, double>();
        protected override void Load(string jsonContent)
        {
            // Both tables are cleared first, so a reload never keeps entries from a previous save,
            // and an empty or non-object JSON leaves them empty.
            recordDic.Clear();
            //重置每日奖励解锁倒计时
            resetRewardTimeDic.Clear();

            try
            {
                if (string.IsNullOrEmpty(jsonContent))
                {
                    return;
                }

                Dictionary<string, object> data = MiniJSON.Json.Deserialize(jsonContent) as Dictionary<string, object>;
                if (data == null)
                {
                    return;
                }

                foreach (KeyValuePair<string, object> pair in data)
                {
                    //key值是M+ 任务ID
                    //value是当前等级和是否超越奖励(1表示通关得到超越奖励， 0表示没有得到。 不存了，默认为0)
                    if (pair.Key.StartsWith("M"))
                    {
                        // Keys are M followed by the mission ID, e.g. M12 gives missionStr 12; a
                        // key whose rest is not an integer is skipped.
                        string missionStr = pair.Key.Substring(1, pair.Key.Length - 1);
                        int missionID = 0;
                        if (int.TryParse(missionStr, out missionID))
                        {
                            Dictionary<int, int> levDic = new Dictionary<int, int>();
                            // The mission gets an entry before its value is checked, so a mission
                            // whose value is not an object still ends up with an empty level
                            // table.
                            recordDic[missionID] = levDic;
                            Dictionary<string, object> dic = pair.Value as Dictionary<string, object>;
                            if (dic == null)
                            {
                                continue;
                            }
                            foreach (KeyValuePair<string, object> kvp in dic)
                            {
                                int lev = 0;
                                if (int.TryParse(kvp.Key, out lev))
                                {
                                    //key值是等级, value是当前等级的任务进度mask
                                    int taskMask = 0;
                                    // Parsed through ToString, so the result doesn't depend on
                                    // which numeric type the JSON parser produced; text that isn't
                                    // an integer drops this level.
                                    if (int.TryParse(kvp.Value.ToString(), out taskMask))
                                    {
                                        levDic[lev] = taskMask;
                                    }
                                }
                            }
                        }
                    }
                }

                var resetReward = DataUtil.TryGetDictionary(data, "resetRwd");
                if (resetReward != null)
                {
                    foreach (var kvp in resetReward)
                    {
                        var taskID = int.Parse(kvp.Key);
                        double resetRewardTime = Convert.ToDouble(kvp.Value);
                        resetRewardTimeDic[taskID] = resetRewardTime;
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogError("NavalBattleProfile 导入存档错误!");
                Debug.LogError(e.StackTrace);
            }

        }

        /// <summary>
        /// Returns one past the highest recorded level whose subtasks are all done, starting at 1
        /// and capped at the config's LevelCnt; an unknown mission gives 1. Levels need not be
        /// contiguous: with LevelCnt 5 and full masks only at levels 1 and 3, the result is 4,
        /// while full masks at all five levels give 6, clamped to 5.
        /// </summary>
        public int GetMissionLevel(int missionID)
        {
            //最低level不能全是passed状态， 至少有一个没passed
            int level = 1;
            int maxLimitLev = 1;
            NavalBattleBean missionBean = CfgDataCollection.GetNavalBattleCfgData().GetNavalBattleBean(missionID);
            if (missionBean == null)
            {
                return level;
            }

            maxLimitLev = missionBean.LevelCnt;
            if (recordDic.ContainsKey(missionID))
            {
                Dictionary<int, int> dic = recordDic[missionID];
                foreach (KeyValuePair<int, int> kvp in dic)
                {
                    int lev = kvp.Key;
                    int taskMask = kvp.Value;

                    // Recorded levels that the config doesn't know are ignored, so they can't
                    // raise the result.
                    NavalBattleLevelBean levelBean = missionBean.GetLevelBean(lev);
                    if (levelBean == null)
                    {
                        continue;
                    }
                    // Only a level at or above the current result can raise it, so the answer is
                    // the highest full level plus one, whatever order the dictionary yields the
                    // levels in.
                    if (lev >= level)
                    {
                        int totalTaskCnt = levelBean.SubtaskCnt;
                        int passedTaskCnt = CalcPassedSubtaskCnt(taskMask, totalTaskCnt);
                        if (passedTaskCnt >= totalTaskCnt)
                        {
                            level = lev + 1;
                        }
                    }
                }
            }
            if (level > maxLimitLev)
            {
                level = maxLimitLev;
            }
            return level;
        }

        /// <summary>
        /// True for mission 1 or below; otherwise true when GetMissionLevel of the previous mission
        /// is above 1, meaning at least one of its levels has all subtasks done.
        /// </summary>
        public bool IsPreviousMissionPassedLevel1(int missionID)
        {
            bool result = false;
            if (missionID > 1)
            {
                int previousMissionID = missionID - 1;
                int previousMissionPassedLev = GetMissionLevel(previousMissionID);
                if (previousMissionPassedLev > 1)
                {
                    result = true;
                }
            }
            else
            {
                result = true;
            }
            return result;
        }


        /// <summary>
        /// Mission 1 or below counts as unlocked; otherwise the previous mission must be fully
        /// passed now or carry its once-passed marker.
        /// </summary>
        public bool IsPreviousMissionPassed(int missionID)
        {
            bool result = false;
            if (missionID > 1)
            {
                int previousMissionID = missionID - 1;
                result = IsMissionPassedIncludeOnce(previousMissionID);
            }
            else
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Counts every mission from 1 to MissionCnt that is passed, with gaps allowed.
        /// </summary>
        public int GetPassedMissionCnt()
        {
            int cnt = 0;
            int missionCnt = CfgDataCollection.GetNavalBattleCfgData().MissionCnt;
            for (int missionId = 1; missionId <= missionCnt; missionId++)
            {
                if (IsMissionPassedIncludeOnce(missionId))
                {
                    cnt++;
                }
            }
            return cnt;
        }

        /// <summary>
        /// Counts only the unbroken run of passed missions starting at mission 1: with missions 1,
        /// 2 and 4 passed it returns 2, where GetPassedMissionCnt returns 3.
        /// </summary>
        public int GetPassedMissionCntBysequence()
        {
            int cnt = 0;
            int missionCnt = CfgDataCollection.GetNavalBattleCfgData().MissionCnt;
            for (int missionId = 1; missionId <= missionCnt; missionId++)
            {
                if (IsMissionPassedIncludeOnce(missionId))
                {
                    cnt++;
                }
                else
                {
                    break;
                }
            }
            return cnt;
        }

        /// <summary>
        /// True only when levels 1 through LevelCnt all have every subtask bit set in the current
        /// record. Any zero or negative ID returns true, and an unknown positive ID returns false.
        /// The walk stops at the first unfinished level or missing level config, which leaves
        /// passedLevCnt below LevelCnt.
        /// </summary>
        public bool IsMissionPassedCurrent(int missionID)
        {
            bool result = false;
            if (missionID > 0)
            {
                NavalBattleBean mission = CfgDataCollection.GetNavalBattleCfgData().GetNavalBattleBean(missionID);
                if (mission != null)
                {
                    int levelCnt = mission.LevelCnt;
                    int passedLevCnt = 0;
                    for (int level = 1; level <= levelCnt; level++)
                    {
                        int mask = GetSubtaskMask(missionID, level);
                        NavalBattleLevelBean levelBean = mission.GetLevelBean(level);
                        if (levelBean == null)
                        {
                            break;
                        }
                        int totalTaskCnt = levelBean.SubtaskCnt;
                        int passedTaskCnt = CalcPassedSubtaskCnt(mask, totalTaskCnt);
                        if (passedTaskCnt >= totalTaskCnt)
                        {
                            passedLevCnt++;
                        }
                        else
                        {
                            break;//未通过的level后面的mask是默认值， 全是0， 没有记录， 通不过的。所以最后需要break
                        }
                    }

                    if (passedLevCnt >= levelCnt)
                    {
                        result = true;
                    }
                }
            }
            else
            {
                //missionID为-1， 就是除了前面已经打完的任务，后面的任务都完成了，显示当前已完成
                result = true;
            }
            return result;
        }


        /// <summary>
        /// Passed if the once-passed marker is set or, failing that, if the current record passes
        /// every level; the marker keeps a mission passed even when its level masks are no longer
        /// all full.
        /// </summary>
        public bool IsMissionPassedIncludeOnce(int missionID)
        {//表示是否完成这个mission的所有level(lev 1<=...<=8)， 或者是否仅且完成某个mission的所有level一次也完成了。
            bool passed = IsMissionOncePassed(missionID);
            if (!passed)
            {
                passed = IsMissionPassedCurrent(missionID);
            }
            return passed;
        }

        //得到某个mission下的某个level的taskmask
        public int GetSubtaskMask(int missionID, int missionLev)
        {
            // A missing mission or level gives 0, which reads as no subtask done.
            int mask = 0;
            if (recordDic.ContainsKey(missionID))
            {
                Dictionary<int, int> dic = recordDic[missionID];
                if (dic.ContainsKey(missionLev))
                {
                    mask = dic[missionLev];
                }
            }
            return mask;
        }

        //把任务完成的下标列表转成二进制的mask。
        public int CalSubtaskMask(List<int> passTask)
        {
            //通过任务计算mask
            int mask = 0;
            if (passTask != null)
            {
                // Example: [1, 3] sets bits 0 and 2, giving 5; IDs of 0 or below are skipped.
                for (int i = 0; i < passTask.Count; i++)
                {
                    int bitIndex = passTask[i] - 1;//任务下标从1开始, mask的下标从0开始
                    if (bitIndex >= 0)
                        mask |= (1 << bitIndex);
                }
            }
            return mask;
        }

        //判断某个任务是否已完成, 任务ID从1开始
        public bool IsTaskPassed(int missionID, int missionLev, int taskID)
        {
            // Delegates to the private overload, which treats a task ID of 0 or less as task 1.
            int recordTaskMask = GetSubtaskMask(missionID, missionLev);
            return IsTaskPassed(recordTaskMask, taskID);
        }

        //根据任务状态mask转成任务列表，方便任务处理的通用方法
        public static List<int> CalcTaskFromMask(int taskMask)
        {
            // Inverse of CalSubtaskMask: mask 5 (binary 101) gives [1, 3]. The loop runs only
            // while the mask is above zero, so 0 and any negative mask give an empty list.
            List<int> retList = new List<int>();
            int i = 1;
            while (taskMask > 0)
            {
                if ((taskMask & 1) == 1)
                {
                    retList.Add(i);
                }
                taskMask = taskMask >> 1;
                i++;
            }
            return retList;
        }


        /// <summary>
        /// Overwrites the level's mask rather than merging it, so callers pass the full mask to
        /// keep; the mission's level table is created on first use.
        /// </summary>
        public void AddRecordLocalAfterFinishFight(int missionID, int missionLev, int currentTaskMask)
        {
            Dictionary<int, int> levDic = null;
            if (recordDic.ContainsKey(missionID))
            {
                levDic = recordDic[missionID];
            }
            if (levDic == null)
            {
                levDic = new Dictionary<int, int>();
            }
            levDic[missionLev] = currentTaskMask;
            recordDic[missionID] = levDic;
        }

        /// <summary>
        /// ORs a new mask with the recorded one before checking: recorded 3 (subtasks 1 and 2)
        /// merged with 4 (subtask 3) gives 7, which passes a level with SubtaskCnt 3. The record
        /// itself is not changed.
        /// </summary>
        public bool IsMissionLevelPassedWithMerge(int missionID, int missionLevel, int mergeMask)
        {
            int recordTaskMask = GetSubtaskMask(missionID, missionLevel);
            int taskMask = mergeMask | recordTaskMask;
            return IsMissionLevelPassed(missionID, missionLevel, taskMask);
        }

        //得到重置任务奖励剩余的时间, 单位为秒, 如果是负数返回0
        public double GetTimeToResetReward(int missionID)
        {
            // Seconds left until the stored reset time, measured against the server timestamp: 100
            // stored and 40 now give 60, a past time gives 0, and a mission with no entry gives 0.
            double resetRewardTime = 0;
            if (this.resetRewardTimeDic.TryGetValue(missionID, out resetRewardTime))
            {
                double left = resetRewardTime - TimeManager.Inst.ServerTimestamp;
                return left > 0 ? left : 0;
            }
            return 0;
        }

        //请求重置任务奖励时间
        public void RequestServerResetReward()
        {
            // Only sends the request; within this class, resetRewardTimeDic is written only by
            // Load.
            Client.Request("ResetNBReward");
        }

        /// <summary>
        /// Requires the mission to exist in config; then any mask above zero under PASSED_KEY
        /// counts, whichever bits are set.
        /// </summary>
        private bool IsMissionOncePassed(int missionID)
        {//表示这个mission的所有level(lev 1<=...<=8)都已经完成
            bool passed = false;
            if (missionID > 0)
            {
                NavalBattleBean mission = CfgDataCollection.GetNavalBattleCfgData().GetNavalBattleBean(missionID);
                if (mission != null)
                {
                    int taskMask = GetSubtaskMask(missionID, PASSED_KEY);
                    if (taskMask > 0)
                    {
                        passed = true;
                    }
                }
            }
            return passed;
        }

        /// <summary>
        /// Checks an explicit mask against the level's SubtaskCnt; unknown missions or levels, and
        /// IDs of 0 or below, are never passed.
        /// </summary>
        private bool IsMissionLevelPassed(int missionID, int missionLev, int taskRecordMask)
        {
            bool passed = false;
            if (missionID > 0)
            {
                NavalBattleBean mission = CfgDataCollection.GetNavalBattleCfgData().GetNavalBattleBean(missionID);
                if (mission != null)
                {
                    NavalBattleLevelBean levelBean = mission.GetLevelBean(missionLev);
                    if (levelBean != null)
                    {
                        int totalTaskCnt = levelBean.SubtaskCnt;

                        int passedTaskCnt = CalcPassedSubtaskCnt(taskRecordMask, totalTaskCnt);
                        if (passedTaskCnt >= totalTaskCnt)
                        {
                            passed = true;
                        }
                    }
                }
            }

            return passed;
        }

        /// <summary>
        /// Counts only bits 0 to totalTaskCnt-1, so bits above the level's subtask count don't
        /// help: mask 11 (binary 1011) with 3 subtasks counts 2.
        /// </summary>
        private int CalcPassedSubtaskCnt(int taskRecordMask, int totalTaskCnt)
        {
            int passedTaskCnt = 0;
            for (int i = 1; i <= totalTaskCnt; i++)
            {
                if (IsTaskPassed(taskRecordMask, i))
                {
                    passedTaskCnt++;
                }
            }
            return passedTaskCnt;
        }

        /// <summary>
        /// Task IDs start at 1 and map to bit ID-1; an ID of 0 or below is clamped to bit 0, so it
        /// reads the same as task 1.
        /// </summary>
        private bool IsTaskPassed(int taskRecordMask, int taskID)
        {
            //具体任务ID从1开始， TaskMask的位下标从0开始
            int taskRecordMaskIndex = taskID - 1;
            if (taskRecordMaskIndex < 0)
            {
                taskRecordMaskIndex = 0;
            }
            int k = 1 << taskRecordMaskIndex;
            int taskState = taskRecordMask & k;
            return taskState > 0;
        }
    }
}
