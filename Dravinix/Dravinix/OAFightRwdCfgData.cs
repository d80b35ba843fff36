/*
 * Reads fight reward periods from a JSON array and serves them to callers by time or by id.
 * LoadConfig rebuilds the shared list. Each period takes its window from "s" plus "h" hours, and
 * its tasks become OAFightRwdTaskCfgItem entries that also carry a limit. The three lookup methods
 * only read the list that LoadConfig filled, so loading has to come first. Derived classes pick
 * the file by overriding ConfigFileName.
 */
using System;
using System.Collections.Generic;
using MiniJSON;

namespace Dravinix
{
    public abstract class OAFightRwdCfgData : IOAFightRwdCfgData, ITextCfgData
    {
        protected List<OARewardTaskPeriod> allItems = new List<OARewardTaskPeriod>();

        public abstract string ConfigFileName
        {
            get;
        }

        public void LoadConfig(string context)
        {
            //文件内容
            this.allItems.Clear();
            // The list was emptied just above, so each load starts fresh. Every element of the
            // array is treated as one period object.
            var jsonData = Json.Deserialize(context) as List<System.Object>;
            foreach(var jsonObj in jsonData)
            {
                var dict = jsonObj as Dictionary<string, System.Object>;
                var period = new OARewardTaskPeriod();
                period.id = DataUtil.TryGetInt(dict, "id", 0);
                period.tag = DataUtil.TryGetString(dict, "tag");

                period.startTime = DateTime.Parse((string)dict["s"]);
                float hour = Convert.ToSingle(dict["h"]);
                // endTime is derived as startTime plus h hours; for example, an h of 24 gives a
                // window one day long.
                period.endTime = period.startTime.AddHours(hour);

                period.taskList.Clear();
                var taskJsonData = dict["task"] as List<System.Object>;
                foreach(var taskJson in taskJsonData)
                {
                    var taskDict = taskJson as Dictionary<string, System.Object>;
                    // Unlike the consume and recharge variants, each task also reads "lt" and "lv"
                    // into limitType and limitValue, stored as raw strings. The list still holds
                    // them under the base item type.
                    OAFightRwdTaskCfgItem item = new OAFightRwdTaskCfgItem();
                    item.targetType = DataUtil.TryGetString(taskDict, "tgt");
                    item.targetAmount = DataUtil.TryGetInt(taskDict, "amt", 0);
                    item.limitType = DataUtil.TryGetString(taskDict, "lt");
                    item.limitValue = DataUtil.TryGetString(taskDict, "lv");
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
                // The test is strict on both ends, so the exact start and end instants fall
                // outside. The earliest matching period in load order is returned, or null if none
                // matches.
                if (dateTime > period.startTime && dateTime < period.endTime)
                {
                    return period;
                }
            }
            return null;
        }

        public OARewardTaskPeriod GetPeriod(int id)
        {
            // Returns the first period loaded with this id, or null.
            foreach(var r in this.allItems)
            {
                if (r.id == id)
                    return r;
            }
            return null;
        }

        public List<OARewardTaskPeriod> GetAllPeriod()
        {
            // Returns the internal list itself, not a copy.
            return this.allItems;
        }
    }
}
