/*
 * Turns a JSON array of reward periods into a list and answers lookups on it. LoadConfig replaces
 * the list, building one OARewardTaskPeriod per element along with its task items.
 * GetActivePeriod, GetPeriod and GetAllPeriod all read that same list, so they find nothing until
 * LoadConfig has run. Subclasses only name the file through ConfigFileName.
 */
using System;
using System.Collections.Generic;
using MiniJSON;

namespace Dravinix
{
    public abstract class OAConsumeRwdCfgData : IOAConsumeRwdCfgData, ITextCfgData
    {
        protected List<OARewardTaskPeriod> allItems = new List<OARewardTaskPeriod>();

        public abstract string ConfigFileName
        {
            get;
        }

        public void LoadConfig(string cfgDataContent)
        {
            //文件内容
            this.allItems.Clear();
            // The list was cleared just above, so a reload replaces the earlier periods rather
            // than adding to them. The content must be a JSON array of objects.
            var jsonData = Json.Deserialize(cfgDataContent) as List<System.Object>;
            foreach(var jsonObj in jsonData)
            {
                var dict = jsonObj as Dictionary<string, System.Object>;
                var period = new OARewardTaskPeriod();
                period.id = DataUtil.TryGetInt(dict, "id", 0);
                period.tag = DataUtil.TryGetString(dict, "tag");

                period.startTime = DateTime.Parse((string)dict["s"]);
                float hour = Convert.ToSingle(dict["h"]);
                // The period ends "h" hours after "s", and fractional hours are allowed: an h of
                // 1.5 puts endTime 90 minutes after startTime.
                period.endTime = period.startTime.AddHours(hour);

                // Each task in the "task" array becomes a plain OARewardTaskCfgItem with a target
                // type, an integer amount and a reward string.
                period.taskList.Clear();
                var taskJsonData = dict["task"] as List<System.Object>;
                foreach(var taskJson in taskJsonData)
                {
                    var taskDict = taskJson as Dictionary<string, System.Object>;
                    OARewardTaskCfgItem item = new OARewardTaskCfgItem();
                    item.targetType = DataUtil.TryGetString(taskDict, "tgt");
                    item.targetAmount = DataUtil.TryGetInt(taskDict, "amt", 0);
                    item.reward = DataUtil.TryGetString(taskDict, "rwd");
                    period.taskList.Add(item);
                }
                this.allItems.Add(period);
            }
        }

        public OARewardTaskPeriod GetActivePeriod(DateTime dateTime)
        {
            for(int i = 0; i < this.allItems.Count; i++)
            {
                var period = this.allItems[i];
                // Both bounds are exclusive, so a time exactly at startTime or endTime matches no
                // period. If periods overlap, the first one in file order wins.
                if (dateTime > period.startTime && dateTime < period.endTime)
                {
                    return period;
                }
            }
            return null;
        }

        public OARewardTaskPeriod GetPeriod(int id)
        {
            // Linear search; on duplicate ids the first loaded period is returned, and null when
            // none matches.
            foreach(var r in this.allItems)
            {
                if (r.id == id)
                    return r;
            }
            return null;
        }

        public List<OARewardTaskPeriod> GetAllPeriod()
        {
            // Hands out the live list, so a caller that changes it also changes what the other
            // lookups see.
            return this.allItems;
        }
    }
}
