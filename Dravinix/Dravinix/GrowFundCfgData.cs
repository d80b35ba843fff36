/*
 * Loads the grow fund config: a duration, a target amount in two currencies, and an ordered list
 * of reward tasks. Callers read the target for the player's currency and fetch tasks by position.
 * IsHaveCanReceive asks the player's grow fund profile about each task using that same position.
 */
using System;
using System.Collections.Generic;

namespace Dravinix
{
    public class GrowFundCfgData : IGrowFundCfgData, ICfgData
    {
        /// <summary>
        /// Stored in seconds.
        /// </summary>
        private float duration;
        public float Duration { get { return duration; } private set { duration = value; } }
        private List<OARewardTaskCfgItem> taskList = new List<OARewardTaskCfgItem>();

        private float target_CNY;
        private float target_USD;

        public void LoadConfig()
        {
            var dataJson = ConfigDataHelper.ReadFileContent("growFund");
            var jsonData = MiniJSON.Json.Deserialize(dataJson) as Dictionary<string, object>;
            // If the file does not deserialize to an object, nothing changes, and the task list
            // from any earlier load is kept.
            if(jsonData != null)
            {
                // h is given in hours, so h = 24 stores 86400.
                Duration = DataUtil.TryGetFloat(jsonData, "h", 0) * 3600f;
                target_CNY = DataUtil.TryGetFloat(jsonData, "tgt_CNY", 0);
                target_USD = DataUtil.TryGetFloat(jsonData, "tgt_USD", 0);
                taskList.Clear();
                // Read through the indexer instead of through DataUtil, so the task key must be
                // present.
                var tmpList = jsonData["task"] as List<object>; ;
                foreach (var item in tmpList)
                {
                    var detailJsonData = item as Dictionary<string, object>;
                    var detailCfg = new OARewardTaskCfgItem();
                    detailCfg.targetType = DataUtil.TryGetString(detailJsonData, "tgt", string.Empty);
                    detailCfg.targetAmount = DataUtil.TryGetInt(detailJsonData, "amt", 0);
                    detailCfg.reward = DataUtil.TryGetString(detailJsonData, "rwd", string.Empty);
                    taskList.Add(detailCfg);
                }
            }
        }

        public float GetTargetAmount()
        {
            var symbol = ProfileUtils.GetCurrencySymbol();
            // Only CNY selects the CNY target; every other symbol gets the USD target.
            if(symbol == CurrencySymbol.CNY)
            {
                return target_CNY;
            }
            return target_USD;
        }

        public bool IsHaveCanReceive()
        {
            int moildcountTags;
            int cnt = taskList.Count;
            for (int i = 0; i < cnt; ++i)
            {
                // The loop index is the task's position in taskList, and the profile uses it as
                // the task key; the out value is not used here.
                if (ProfileMgr.GrowFundProfile.GetTaskState(i, out moildcountTags) == RewardTaskState.CanReceive)
                {
                    return true;
                }
            }
            return false;
        }

        public List<OARewardTaskCfgItem> GetTaskList()
        {
            // Returns the stored list itself, so any changes the caller makes alter the loaded
            // config.
            return taskList;
        }

        public OARewardTaskCfgItem GetTask(int taskIdx)
        {
            // Out-of-range positions, negatives included, return null.
            if(taskIdx >= 0 && taskIdx < taskList.Count)
            {
                return taskList[taskIdx];
            }
            return null;
        }

    }
}
