/*
 * Parses boss-mode JSON keyed by mission id into BossWaveData entries, each holding the wave's NPC
 * counts and a boss value, and serves them by mission id.
 */
using System;
using System.Collections.Generic;

namespace Dravinix
{
    public class BossModeCfgData : TextCfgData,IBossModeCfgData
    {
        public override string ConfigFileName
        {
            get
            {
                return "bossModeData";
            }
        }
        /// <summary>
        /// Maps mission id to wave data; each Load rebuilds it wholesale.
        /// </summary>
        Dictionary<int, BossWaveData> dataDic = new Dictionary<int, BossWaveData>();

        protected override void Load(string cfgDataContent)
        {
            dataDic.Clear();

            Dictionary<string, object> data = MiniJSON.Json.Deserialize(cfgDataContent) as Dictionary<string, object>;
            foreach (KeyValuePair<string, object> pair in data)
            {
                int missionId = int.Parse(pair.Key);
                Dictionary<string, object> dtDic = pair.Value as Dictionary<string, object>;
                List<object> waveList = dtDic["wave"] as List<object>;
                List<NPCWaveItem> waves = new List<NPCWaveItem>();
                foreach (object len in waveList)
                {
                    // Each wave entry is written as an id and a count joined by 'x': for "3x5",
                    // splits gives npcId 3 and npcCnt 5, and an entry without 'x' throws on
                    // splits[1].
                    string[] splits = len.ToString().Split('x');  
                    int npcId = int.Parse(splits[0]);
                    int npcCnt = int.Parse(splits[1]);
                    NPCWaveItem npcWave = new NPCWaveItem(npcId, npcCnt);
                    waves.Add(npcWave);
                }
                // A missing boss key yields 0.
                int boss = DataUtil.TryGetInt(dtDic, "boss", 0);

                BossWaveData wavedata = new BossWaveData(waves, boss);
                dataDic[missionId] = wavedata;
            }
        }
        public BossWaveData GetBossWaveData(int missionID)
        {
            BossWaveData waveData = null;
            // TryGetValue leaves waveData null when the mission is absent, so unknown ids return
            // null.
            dataDic.TryGetValue(missionID, out waveData);
            return waveData;
        }
    }

}
