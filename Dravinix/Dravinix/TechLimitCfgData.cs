/*
 * Loads "technologyLimit", which maps plane id to tech id to maximum level, into a flat list of
 * TechnologyLimit entries, and loads "techIconName", which maps tech id to icon name, into a
 * dictionary. Limit lookups scan the list linearly by plane and tech id. LoadConfig clears both
 * before reloading, and it must run before any lookup.
 */
using System.Collections.Generic;
using System.Linq;
using MiniJSON;
using UnityEngine;

namespace Dravinix
{
    public class TechLimitCfgData : ITechLimitCfgData
    {
        private List<TechnologyLimit> dataList;
        
        private Dictionary<int, string> techIconNameDic;

        public TechLimitCfgData()
        {
            dataList = new List<TechnologyLimit>();
            techIconNameDic = new Dictionary<int, string>();
        }

        public void LoadConfig()
        {
            LoadTechnologyLimit();
            LoadTechIconName();
        }

        private void LoadTechnologyLimit()
        {
            dataList.Clear();

            string configDataContent = ConfigDataHelper.ReadFileContent("technologyLimit");
            Dictionary<string, object> json = Json.Deserialize(configDataContent) as Dictionary<string, object>;

            foreach (var kvPair in json)
            {
                int planeId = int.Parse(kvPair.Key);

                Dictionary<string, object> dict = kvPair.Value as Dictionary<string, object>;
                foreach (var kv in dict)
                {
                    int techId = int.Parse(kv.Key);
                    // Convert.ToInt32 accepts either integer or floating values from the parser; a
                    // fractional level is rounded, not truncated.
                    int maxLevel = System.Convert.ToInt32(kv.Value);
                    TechnologyLimit item = new TechnologyLimit(techId, planeId, maxLevel);

                    dataList.Add(item);
                }
            }
        }

        private void LoadTechIconName()
        {
            techIconNameDic.Clear();

            string configDataContent = ConfigDataHelper.ReadFileContent("techIconName");
            Dictionary<string, object> json = Json.Deserialize(configDataContent) as Dictionary<string, object>;

            foreach (var kvPair in json)
            {
                int techID = int.Parse(kvPair.Key);
                string imgName = kvPair.Value.ToString();

                // The indexer assignment lets a repeated tech id overwrite the earlier icon name.
                techIconNameDic[techID] = imgName;
            }
        }

        public List<TechnologyLimit> GetPlaneTechnologyLimit(int planeId)
        {
            // Builds a new list on every call, so an unknown plane yields an empty list, not null.
            List<TechnologyLimit> data = new List<TechnologyLimit>();

            foreach (TechnologyLimit item in dataList)
            {
                if (item.PlaneId == planeId)
                {
                    data.Add(item);
                }
            }
            return data;
        }

        public TechnologyLimit GetPlaneTechnologyLimit(int planeId, int techId)
        {
            // Returns the first entry for that plane and tech pair, or null when none exists.
            return dataList.FirstOrDefault(item => item.PlaneId == planeId && item.Id == techId);
        }

        public int GetPlaneTechnologyMaxLevel(int planeId, int techId)
        {
            TechnologyLimit technologyLimit = GetPlaneTechnologyLimit(planeId, techId);
            // A plane and tech pair with no entry has a max level of 0.
            return technologyLimit == null ? 0 : technologyLimit.MaxLevel;
        }

        public string GetTechIconName(int techID)
        {
            string imgName = null;

            if (!techIconNameDic.TryGetValue(techID, out imgName))
            {
                // A missing icon falls back to the id as text (42 becomes "42") and logs an error.
                imgName = techID.ToString();
                Debug.LogError("Technology " + techID + "  not config icon ");
            }

            return imgName;
        }
    }
}
