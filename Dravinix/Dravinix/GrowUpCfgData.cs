/*
 * Loads grow-up points, one per level key, each with a reward string and an optional list of
 * integers, and keeps them sorted by level. Lookups scan that sorted list, and GetAllGrowUpPoints
 * returns the list itself.
 */
using System;
using System.Collections.Generic;


namespace Dravinix
{
    public class GrowUpCfgData : IGrowUpCfgData , ICfgData
    {
        private List<GrowUpPoint> cfgPoints = new List<GrowUpPoint>();

        public void LoadConfig()
        {
            // The list is cleared before reading, so a file that fails to deserialize leaves it
            // empty.
            cfgPoints.Clear();
            string GrowUpJson = ConfigDataHelper.ReadFileContent("growUp"); ;
            var allData = MiniJSON.Json.Deserialize(GrowUpJson) as Dictionary<string, object>;
            if (allData != null)
            {
                foreach (KeyValuePair<string, object> item in allData)
                {
                    var jsonData = item.Value as Dictionary<string, object>;
                    var cfgItem = new GrowUpPoint();
                    // Keys must be integer strings, or int.Parse throws.
                    cfgItem.level = int.Parse(item.Key);
                    cfgItem.reward = DataUtil.TryGetString(jsonData, "rwd", string.Empty);
                    string funcTitle = DataUtil.TryGetString(jsonData, "func", string.Empty);
                    // When func is missing or empty, cfgItem.func keeps its default value.
                    if (!string.IsNullOrEmpty(funcTitle))
                    {
                        // func is split on commas by DataUtil.ParseIntList.
                        cfgItem.func = DataUtil.ParseIntList(funcTitle, ',');
                    }

                    cfgPoints.Add(cfgItem);
                }
            }
            // Sorted in ascending level order, so GetAllGrowUpPoints returns the points from the
            // lowest level up.
            cfgPoints.Sort((x, y) =>
            {
                return x.level - y.level;
            });
        }

        public List<GrowUpPoint> GetAllGrowUpPoints()
        {
            return cfgPoints;
        }

        public GrowUpPoint GetGrowUpPoint(int level)
        {
            int cnt = cfgPoints.Count;
            for(int i = 0; i < cnt; ++i)
            {
                // Returns the first point with the level, or null when none matches.
                if(cfgPoints[i].level == level)
                {
                    return cfgPoints[i];
                }
            }
            return null;
        }

        public int GetListNum()
        {
            return cfgPoints.Count;
        }
    }
}
