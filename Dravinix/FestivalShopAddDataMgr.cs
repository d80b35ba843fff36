/*
 * Loads festival shop bonus entries from the "festivalShopAdd" JSON config, each with a tag, a
 * start and end time in seconds, and a list of diamond bonuses. GetShopAddition adds the bonuses
 * of the entries active at server time into a five-slot list. HasShopAddition checks that sum for
 * any positive slot. GetCurrentHolidayName returns the tag of the first active entry.
 */
using System;
using System.Collections.Generic;

public class FestivalShopAddDataMgr : DataMgrSingleton<FestivalShopAddDataMgr>
{
    public class FestivalShopAddCfgItem
    {
        public int id;
        public string tag;

        public double startTime;
        public double endTime;
        public List<int> diamondAdd;

        public FestivalShopAddCfgItem(string key, Dictionary<string, object> dict)
        {
            // The dictionary key is the numeric id; a non-numeric key throws here, and
            // LoadConfig's catch then logs and stops, keeping the entries already added.
            this.id = int.Parse(key);
            this.tag = DataUtil.TryGetString(dict, "tag", string.Empty);

            string start = DataUtil.TryGetString(dict, "start", string.Empty);
            string end = DataUtil.TryGetString(dict, "end", string.Empty);
            startTime = TimeFormatter.DateTimeStrToSeconds(start);
            endTime = TimeFormatter.DateTimeStrToSeconds(end);
            // Without "diamondAdd" the list stays null; GetShopAddition and ToJson both skip such
            // an entry's bonuses.
            if (dict.ContainsKey("diamondAdd") == true)
            {
                List<object> diamondAd = dict["diamondAdd"] as List<object>;
                diamondAdd = new List<int>(diamondAd.Count);
                for (int i = 0; i < diamondAd.Count; i++)
                {
                    diamondAdd.Add(int.Parse(diamondAd[i].ToString()));
                }
            }
        }

        public FestivalShopAddCfgItem()
        {
        }

        /// <summary>
        /// Both bounds are exclusive: with start 100 and end 200 the entry is inactive at exactly
        /// 100 and at 200.
        /// </summary>
        public bool IsActive(double timeNow)
        {
            return timeNow > startTime && timeNow < endTime;
        }

        override public string ToString()
        {
            string result = string.Format("[FestivalShopAddCfgItem] :{0},{1}-{2},{3}",
                tag, startTime, endTime
                , MiniJSON.Json.Serialize(this.ToJson()));

            return result;
        }

        /// <summary>
        /// Only diamondAdd is written, and it is left out when null; ToString embeds this JSON.
        /// </summary>
        public Dictionary<string, object> ToJson()
        {
            Dictionary<string, object> json = new Dictionary<string, object>();

            if (diamondAdd != null)
            {
                json["diamondAdd"] = diamondAdd;
            }
            return json;
        }
    }

    private List<FestivalShopAddCfgItem> dataList = new List<FestivalShopAddCfgItem>();

    protected override void LoadConfig()
    {
        // Clearing first makes a reload replace the list instead of appending to it.
        dataList.Clear();
        try
        {
            string content = ConfigDataHelper.ReadFileContent("festivalShopAdd");
            Dictionary<string, object> jsonDict = MiniJSON.Json.Deserialize(content) as Dictionary<string, object>;
            foreach (var item in jsonDict)
            {
                FestivalShopAddCfgItem shopAddCfg = new FestivalShopAddCfgItem(item.Key, item.Value as Dictionary<string, object>);
                dataList.Add(shopAddCfg);
            }
        }
        catch (Exception e)
        {
            MyDebug.Debug.LogError(e);
        }
    }

    public FestivalShopAddCfgItem GetShopAddition()
    {
        // The sum starts as five zeros and is added index by index. Two active entries
        // [10,0,0,0,0] and [5,20] give [15,20,0,0,0].
        var result = new FestivalShopAddCfgItem()
        {
            diamondAdd = new List<int>() { 0, 0, 0, 0, 0 },
        };

        for (int i = 0; i < dataList.Count; i++)
        {
            var config = dataList[i];
            // Activity here is checked against ServerTimeAtServerTimeZoom, while
            // GetCurrentHolidayName uses ServerTime.
            if (config.IsActive(MonoBehaviourSingleton<TimeManager>.inst.ServerTimeAtServerTimeZoom))
            {
                if (config.diamondAdd != null)
                {
                    for (int j = 0; j < config.diamondAdd.Count; j++)
                    {
                        result.diamondAdd[j] += config.diamondAdd[j];
                    }
                }
            }
        }

        return result;       
    }

    /// <summary>
    /// The sum is rebuilt on every call; only a slot above zero counts, so an all-zero or
    /// all-negative sum gives false.
    /// </summary>
    public bool HasShopAddition()
    {
        var shopAdd = GetShopAddition();
        for (int i = 0; i < shopAdd.diamondAdd.Count; i++)
        {
            if (shopAdd.diamondAdd[i] > 0)
            {
                return true;
            }
        }
        return false;
    }

    public string GetCurrentHolidayName()
    {
        // Entries are checked in the order the JSON dictionary yielded them; the first active one
        // wins, and an empty string means none is active.
        for (int i = 0; i < dataList.Count; i++)
        {
            var config = dataList[i];
            if (config.IsActive(MonoBehaviourSingleton<TimeManager>.inst.ServerTime))
            {
                return config.tag;
            }
        }
        return string.Empty;
    }
}
