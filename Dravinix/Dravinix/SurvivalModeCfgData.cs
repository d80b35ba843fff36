/*
 * Loads survival mode waves from a JSON array, one SurvivalWaveData per element, holding the
 * wave's rewards and the NPCs it spawns. Wave ids are the 1-based positions in the array, and
 * MaxWave is the number of waves. GetWaveData clamps an out-of-range id to the first or last wave.
 */
using System;
using System.Collections.Generic;
using XLua;


namespace Dravinix
{
    [Hotfix]
    public class SurvivalModeCfgData : TextCfgData, ISurvivalModeCfgData
    {
        List<SurvivalWaveData> dataList = new List<SurvivalWaveData>();

        public override string ConfigFileName
        {
            get { return "survivalModeData"; }
        }

        protected override void Load(string cfgDataContent)
        {
            dataList.Clear();
            var root = MiniJSON.Json.Deserialize(cfgDataContent) as List<object>;
            for (int i = 0; i < root.Count; i++)
            {
                var v = root[i] as Dictionary<string, object>;

                // The wave id comes from the array position, so the third element becomes wave 3.
                int waveID = i + 1;
                int expReward = DataUtil.TryGetInt(v, "exp", 0);
                int goldReward = DataUtil.TryGetInt(v, "gold", 0);
                int diamondReward = DataUtil.TryGetInt(v, "diamond", 0);
                int distReward = DataUtil.TryGetInt(v, "distance", 0);

                List<NPCWaveItem> itemList = new List<NPCWaveItem>();
                // "npc" is required, because it is read through the indexer; its text lists the
                // NPC groups of the wave.
                List<string> itemStr = DataUtil.ParseStringList(v["npc"].ToString(), ',');
                foreach (var str in itemStr)
                {
                    string[] arrItem = str.Split(',');
                    foreach (var data in arrItem)
                    {
                        // Each item is written as "idxamount", and an item without 'x' has an
                        // amount of 1. For example, "7x2" gives config id 7 with amount 2, and "7"
                        // gives id 7 with amount 1.
                        string[] dataInfo = data.Split('x');

                        int cfgID = int.Parse(dataInfo[0]);
                        int cfgAmount = dataInfo.Length > 1 ? int.Parse(dataInfo[1]) : 1;

                        NPCWaveItem item = new NPCWaveItem(cfgID, cfgAmount);
                        itemList.Add(item);
                    }
                }

                SurvivalWaveData wave = new SurvivalWaveData(
                    waveID,
                    expReward,
                    goldReward,
                    diamondReward,
                    distReward,
                    itemList);
                dataList.Add(wave);
            }
        }


        public int MaxWave
        {
            get
            {
                return dataList.Count;
            }
        }

        public SurvivalWaveData GetWaveData(int waveID)
        {
            // Ids at or below 0 map to the first wave, and ids past the end map to the last. For
            // example, with 5 waves, id 8 gives index 4.
            int index = waveID - 1;
            if (index < 0)
            {
                index = 0;
            }
            else if (index > dataList.Count - 1)
            {
                index = dataList.Count - 1;
            }
            return dataList[index];
        }
    }

}
