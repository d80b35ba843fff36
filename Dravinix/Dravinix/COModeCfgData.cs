/*
 * Parses co-op mode JSON keyed by mission id into COWaveData holding grouped NPC waves plus exp
 * and gold values, and serves them by mission id. Load replaces the whole table.
 */
using System;
using System.Collections.Generic;

namespace Dravinix
{
    public class CoModeCfgData : TextCfgData,ICoModeCfgData
    {
        public override string ConfigFileName
        {
            get
            {
                return "coModeData";
            }
        }

        /// <summary>
        /// Maps mission id to wave data; unknown ids make GetCOWaveData return null.
        /// </summary>
        Dictionary<int, COWaveData> dataDic = new Dictionary<int, COWaveData>();

        protected override void Load(string cfgDataContent)
        {
            dataDic.Clear();
            Dictionary<string, object> data = MiniJSON.Json.Deserialize(cfgDataContent) as Dictionary<string, object>;
            foreach (KeyValuePair<string, object> pair in data)
            {
                int missionId = int.Parse(pair.Key);
                Dictionary<string, object> dtDic = pair.Value as Dictionary<string, object>;
                // "wave" is indexed directly, so a mission without it throws a
                // KeyNotFoundException.
                List<object> waveGroupList = dtDic["wave"] as List<object>;
                List<List<NPCWaveItem>> waveGroups = new List<List<NPCWaveItem>>();

                // Each string in "wave" becomes one group, and groups keep the file's order.
                foreach (object value in waveGroupList)
                {
                    List<NPCWaveItem> group = new List<NPCWaveItem>();
                    // A group lists comma-separated items of an id, 'x' and a count: "1x2,4x3"
                    // becomes two items, NPC 1 with count 2 and NPC 4 with count 3.
                    string[] modelParts = value.ToString().Split(',');
                    for (int k = 0; k < modelParts.Length; k++)
                    {
                        string[] subModelParts = modelParts[k].Split('x');
                        int npcId = int.Parse(subModelParts[0]);
                        int npcCnt = int.Parse(subModelParts[1]);
                        NPCWaveItem npcWave = new NPCWaveItem(npcId, npcCnt);
                        group.Add(npcWave);
                    }
                    waveGroups.Add(group);
                }
                // Missing exp or gold values default to 0.
                int exp = DataUtil.TryGetInt(dtDic, "exp", 0);
                int gold = DataUtil.TryGetInt(dtDic, "gold", 0);

                COWaveData wavedata = new COWaveData(waveGroups, exp, gold);
                dataDic[missionId] = wavedata;
            }
        }

        public COWaveData GetCOWaveData(int missionID)
        {
            COWaveData waveData = null;
            dataDic.TryGetValue(missionID, out waveData);
            return waveData;
        }
    }
}
