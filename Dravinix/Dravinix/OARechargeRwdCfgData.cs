/*
 * Loads recharge reward periods from a JSON array and looks them up by time or by id. LoadConfig
 * empties and refills the shared list. Each task reads its target as two float amounts, one for
 * CNY and one for USD, instead of a single integer amount. The lookup methods only read what the
 * last load produced. Concrete subclasses choose the file through ConfigFileName.
 */
using System;
using System.Collections.Generic;
using MiniJSON;

namespace Dravinix
{
    public abstract class OARechargeRwdCfgData : IOARechargeRwdCfgData, ITextCfgData
    {
        protected List<OARewardTaskPeriod> allItems = new List<OARewardTaskPeriod>();

        public abstract string ConfigFileName
        {
            get;
        }

        public void LoadConfig(string content)
        {
            //文件内容
            this.allItems.Clear();
            // The list was cleared beforehand, so calling LoadConfig again swaps in the new
            // content instead of adding to the old.
            var jsonData = Json.Deserialize(content) as List<System.Object>;
            foreach(var jsonObj in jsonData)
            {
                var dict = jsonObj as Dictionary<string, System.Object>;
                var period = new OARewardTaskPeriod();
                period.id = DataUtil.TryGetInt(dict, "id", 0);
                period.tag = DataUtil.TryGetString(dict, "tag");

                period.startTime = DateTime.Parse((string)dict["s"]);
                float hour = Convert.ToSingle(dict["h"]);
                // The window runs from "s" for "h" hours; an h of 72 gives an endTime three days
                // after startTime.
                period.endTime = period.startTime.AddHours(hour);

                period.taskList.Clear();
                var taskJsonData = dict["task"] as List<System.Object>;
                foreach(var taskJson in taskJsonData)
                {
                    var taskDict = taskJson as Dictionary<string, System.Object>;
                    OARewardTaskCfgItem item = new OARewardTaskCfgItem();
                    item.targetType = DataUtil.TryGetString(taskDict, "tgt");
                    // Recharge targets are held per currency as floats, read from the "CNY" and
                    // "USD" keys; the integer targetAmount is not set here.
                    item.targetAmount_CNY = DataUtil.TryGetFloat(taskDict, "CNY");
                    item.targetAmount_USD = DataUtil.TryGetFloat(taskDict, "USD");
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
                // Exclusive at both ends: a time equal to startTime or endTime is not active. When
                // windows overlap, the first period in the list is chosen.
                if (dateTime > period.startTime && dateTime < period.endTime)
                {
                    return period;
                }
            }
            return null;
        }

        public OARewardTaskPeriod GetPeriod(int id)
        {
            // Returns the first period with a matching id, or null when there is none.
            foreach(var r in this.allItems)
            {
                if (r.id == id)
                    return r;
            }
            return null;
        }

        public List<OARewardTaskPeriod> GetAllPeriod()
        {
            // The caller gets the same list instance that GetActivePeriod and GetPeriod search.
            return this.allItems;
        }
    }
}
