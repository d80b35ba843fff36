/*
 * Loads distance thresholds and per-area weight lists from JSON, then maps an area and a distance
 * to a weight by finding the distance band. The reserved key "-1" holds the thresholds, and every
 * other key is an area id.
 */
using System.Collections.Generic;
using MiniJSON;

namespace Dravinix
{
    /// <summary>
    /// 配置数据类
    /// </summary>
    public class AILocationWeightCfgData : ITextCfgData
    {
        private Dictionary<int, List<float>> locationWeight;

        private List<float> disList;
        public AILocationWeightCfgData()
        {
            locationWeight = new Dictionary<int, List<float>>();
            disList = new List<float>();
        }
        /// <summary>
        /// 配置文件名
        /// </summary>
        /// <value>The name of the configuration file.</value>
        public string ConfigFileName
        {
            get { return ("aiLocationWeight"); }
        }
        public void LoadConfig(string cfgDataContent)
        {
            locationWeight.Clear();
            var jdata = Json.Deserialize(cfgDataContent) as Dictionary<string, object>;
            var distanceString = DataUtil.TryGetString(jdata, "-1", string.Empty);
            disList = DataUtil.ParseFloatList(distanceString, ',');
            foreach (var kvpair in jdata)
            {
                // Skips the threshold entry so that int.Parse below only sees area ids.
                if (kvpair.Key == "-1")
                    continue;

                int area = int.Parse(kvpair.Key);
                var weight = DataUtil.ParseFloatList(kvpair.Value.ToString(), ',');
                locationWeight[area] = weight;
            }
        }

        /// <summary>
        /// Picks the first band whose threshold is at least the distance, clamped to the last
        /// threshold and the last weight; e.g. with thresholds {5,10,20} and weights {1,0.6,0.3},
        /// distance 7 gives 0.6, distance 30 gives 0.3, and an unknown area gives 0.
        /// </summary>
        public float GetCfgWeight(int area, float distance)
        {
            float weight = 0;
            List<float> list = null;
            locationWeight.TryGetValue(area, out list);
            if (list != null)
            {
                var index = 0;
                for (int i = 0; i < disList.Count; i++)
                {
                    index = i;
                    if (distance <= disList[i])
                        break;
                }
                weight = index >= list.Count ? list[list.Count - 1] : list[index];
            }
            return weight;
        }
    }
}
