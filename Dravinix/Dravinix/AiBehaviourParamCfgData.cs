/*
 * Loads AI behaviour parameters from a JSON object. Entry "-1" lists the column names,
 * comma-separated. Every other entry maps an integer AI id to one comma-separated row. Each field
 * is found by column name, so the column order in the data can change freely. Load also records
 * the lowest and highest ids, which GetAIBehaviourParam uses to clamp requests into the loaded
 * range.
 */
using XLua;

using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Dravinix
{
    [Hotfix]
	public class AiBehaviourParamCfgData : TextCfgData, IAiBehaviourParamCfgData
	{
		public AiBehaviourParamCfgData()
		{
		}

        private Dictionary<int, AIBehaviourParam> dataDic = new Dictionary<int, AIBehaviourParam>();
        private int minAiID;
        private int maxAiID;

        public override string ConfigFileName { get { return "aiBehaviourParamData"; } }

        protected override void Load(string cfgDataContent) {
            dataDic.Clear();

            var dataDicJson = MiniJSON.Json.Deserialize(cfgDataContent) as Dictionary<string, object>;
            var keyStr = "-1";
            // For example, a header of "behaviourLevel,fireMissileProb" maps behaviourLevel to
            // index 0 and fireMissileProb to index 1.
            List<string> keyList = DataUtil.ParseStringList(DataUtil.TryGetString(dataDicJson, keyStr, string.Empty), ',');
            Dictionary<string, int> keyIdxDic = new Dictionary<string, int>();
            for(int i = 0; i < keyList.Count; ++i) {
                keyIdxDic[keyList[i]] = i;
            }
            // The header is removed so the row loop does not try to parse it as an AI id.
            dataDicJson.Remove(keyStr);

            // These start at opposite extremes so the first row sets both. With no rows they stay
            // at int.MaxValue and int.MinValue.
            minAiID = int.MaxValue;
            maxAiID = int.MinValue;
            foreach (var pair in dataDicJson) {
                var id = int.Parse(pair.Key);
                var value = new AIBehaviourParam();
                var strArray = pair.Value.ToString().Split(',');
                // A column missing from the header throws KeyNotFoundException. Floats are parsed
                // with the invariant culture, so "0.5" reads the same whatever the device locale.
                value.behaviourLevel       = int.Parse(strArray[keyIdxDic["behaviourLevel"]]);
                value.searchTargetSucProb  = float.Parse(strArray[keyIdxDic["searchTargetSucProb"]], CultureInfo.InvariantCulture);
                value.releaseDecoyProb     = float.Parse(strArray[keyIdxDic["releaseDecoyProb"]], CultureInfo.InvariantCulture);
                value.dodgeMissileProb     = float.Parse(strArray[keyIdxDic["dodgeMissileProb"]], CultureInfo.InvariantCulture);
                value.doubleMissileProb    = float.Parse(strArray[keyIdxDic["doubleMissileProb"]], CultureInfo.InvariantCulture);
                value.fireMissileProb      = float.Parse(strArray[keyIdxDic["fireMissileProb"]], CultureInfo.InvariantCulture);

                dataDic[id] = value;

                if(id < minAiID) {
                    minAiID = id;
                }

                if(id > maxAiID) {
                    maxAiID = id;
                }
            }
		}

		public AIBehaviourParam GetAIBehaviourParam(int aiId)
		{
			// With ids 1 to 10 loaded, a request for 15 becomes 10 and a request for -3 becomes 1.
			if (aiId < minAiID) aiId = minAiID;
			else if (aiId > maxAiID) aiId = maxAiID;

			AIBehaviourParam param;
			if (dataDic.TryGetValue(aiId, out param))
				return param;
			
			// A failed lookup leaves param null, so an id that falls in a gap gets the lowest id's
			// entry. With ids 1, 2 and 5, a request for 3 returns entry 1.
			if (param == null)
			{
				dataDic.TryGetValue(minAiID, out param);
				return param;
			}
			
			return null;
		}
	}
}
