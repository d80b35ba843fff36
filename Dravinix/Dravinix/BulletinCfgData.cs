/*
 * Holds bulletin entries parsed from a JSON array and filters them by time window or looks them up
 * by id. LoadConfig turns each entry's start string and hour duration into a start and end pair,
 * and GetAllActiveBulletin compares a given time against that pair.
 */
using System;
using System.Collections.Generic;

namespace Dravinix
{
    public class BulletinCfgItem
    {
        /// <summary>
        /// 逻辑Id
        /// </summary>
        public int id;

        public string tag;
        public DateTime startTime;
        public DateTime endTime;
        public string layout;
        public string extra;
        /// <summary>
        /// 检查后多少即不再显示。单位为秒
        /// </summary>
        public int hideAfterCheck;        
        public string reward;
        public override string ToString()
        {
            return DataUtil.ToString(this);
        }
    }
    public class BulletinCfgData: IBulletinCfgData
    {
        /// <summary>
        /// Kept in file order; GetBulletinCfgItem returns the first entry with a matching id, so
        /// later duplicates are never found.
        /// </summary>
        private List<BulletinCfgItem> allItems = new List<BulletinCfgItem>();


        public string ConfigFileName
        {
            get
            {
                return "bulletin";
            }
        }

        public void LoadConfig(string cfgDataContent)
        {
            allItems.Clear();

            List<object> data = MiniJSON.Json.Deserialize(cfgDataContent) as List<object>;
            foreach (object item in data)
            {
                Dictionary<string, object> dataItem = item as Dictionary<string, object>;
                BulletinCfgItem ci = new BulletinCfgItem();

                ci.id = DataUtil.TryGetInt(dataItem, "id", 0);
                ci.tag = DataUtil.TryGetString(dataItem, "tag", string.Empty);
                // The "s" and "h" keys are read directly, so an entry missing either one throws
                // rather than falling back to a default.
                ci.startTime= DateTime.Parse((string)dataItem["s"]);
                ci.layout = DataUtil.TryGetString(dataItem, "layout", string.Empty);
                ci.extra = DataUtil.TryGetString(dataItem, "ext", string.Empty);
                ci.reward = DataUtil.TryGetString(dataItem, "rwd", string.Empty);

                float fDurHour = Convert.ToSingle(dataItem["h"]);                
                // The duration may be fractional: h = 1.5 puts endTime 90 minutes after startTime.
                ci.endTime = ci.startTime.AddHours(fDurHour);
                // The config value is in hours and is stored in seconds, so 2 becomes 7200.
                ci.hideAfterCheck = DataUtil.TryGetInt(dataItem, "hideAfterCheck", 0) * 60*60;
                allItems.Add(ci);
            }

        }

        public List<BulletinCfgItem> GetAllActiveBulletin(DateTime dateTime)
        {
            List<BulletinCfgItem> bulletinList = new List<BulletinCfgItem>();
            for (int i = 0; i < allItems.Count; i++)
            {
                BulletinCfgItem bi = allItems[i];
                // Both bounds are exclusive, so a bulletin is not returned at exactly its start or
                // end time.
                if (dateTime > bi.startTime && dateTime < bi.endTime)
                {
                    bulletinList.Add(bi);
                }
            }

            return bulletinList;
        }

        public BulletinCfgItem GetBulletinCfgItem(int id)
        {
            for (int i = 0; i < allItems.Count; i++)
            {
                BulletinCfgItem bi = allItems[i];
                if (bi.id == id)
                {
                    return bi;
                }
            }
            return null;
        }
    }


}
