/*
 * Loads per-level AI grade parameters from a JSON object. Entry "-1" holds the comma-separated
 * column names. Every other entry maps an integer AI level to a comma-separated row of floats, and
 * each value is found by its column name. Load tracks the lowest and highest levels seen.
 * GetAiGradeParam first clamps a requested level into that range, then falls back to the lowest
 * level's entry when the clamped level has no row.
 */
using XLua;

using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Dravinix
{
    [Hotfix]
	public class AiGradeParamCfgData : TextCfgData, IAiGradeParamCfgData
	{
		public AiGradeParamCfgData()
		{
		}

	    private Dictionary<int, AiGradeParam> dataDic = new Dictionary<int, AiGradeParam>();
        private int minAiLevel;
        private int maxAiLevel;

        public override string ConfigFileName { get { return "aiGradeParam"; } }

        protected override void Load(string cfgDataContent) {
            dataDic.Clear();

            var dataDicJson = MiniJSON.Json.Deserialize(cfgDataContent) as Dictionary<string, object>;
            var keyStr = "-1";
            // The header string is split on commas, and each name's position becomes the index
            // used to read that field from every row.
            List<string> keyList = DataUtil.ParseStringList(DataUtil.TryGetString(dataDicJson, keyStr, string.Empty), ',');
            Dictionary<string, int> keyIdxDic = new Dictionary<string, int>();
            for(int i = 0; i < keyList.Count; ++i) {
                keyIdxDic[keyList[i]] = i;
            }
            // The header entry is dropped before the row loop, because "-1" would otherwise parse
            // as level -1.
            dataDicJson.Remove(keyStr);

            // These are sentinels that the first row replaces. If there are no rows, minAiLevel
            // stays above maxAiLevel.
            minAiLevel = int.MaxValue;
            maxAiLevel = int.MinValue;
            foreach (var pair in dataDicJson) {
                var id = int.Parse(pair.Key);
                var value = new AiGradeParam();
                // Each row is split on commas, and each field is then read at the index of its
                // header column.
                var strArray = pair.Value.ToString().Split(',');
                // A column name missing from the header throws KeyNotFoundException. A row shorter
                // than the header throws IndexOutOfRangeException. Invariant culture keeps the
                // decimal point fixed as '.' on every locale.
                value.flipFlopProb              = float.Parse(strArray[keyIdxDic["flipFlopProb"]], CultureInfo.InvariantCulture);
                value.climboutProb              = float.Parse(strArray[keyIdxDic["climboutProb"]], CultureInfo.InvariantCulture);
                value.nearDisACRTProb           = float.Parse(strArray[keyIdxDic["nearDisACRTProb"]], CultureInfo.InvariantCulture);
                value.nearDisAeroProb           = float.Parse(strArray[keyIdxDic["nearDisAeroProb"]], CultureInfo.InvariantCulture);
                value.attackAiWeight            = float.Parse(strArray[keyIdxDic["attackAiWeight"]], CultureInfo.InvariantCulture);
                value.moveAwayFlipFlopProb      = float.Parse(strArray[keyIdxDic["moveAwayFlipFlopProb"]], CultureInfo.InvariantCulture);
                value.groudTargetWeightAdjsut   = float.Parse(strArray[keyIdxDic["groudTargetWeightAdjsut"]], CultureInfo.InvariantCulture);
                value.attackPlayerWeight        = float.Parse(strArray[keyIdxDic["attackPlayerWeight"]], CultureInfo.InvariantCulture);
                value.gt2MissileProb            = float.Parse(strArray[keyIdxDic["gt2MissileProb"]], CultureInfo.InvariantCulture);
                value.gt4MissileProb            = float.Parse(strArray[keyIdxDic["gt4MissileProb"]], CultureInfo.InvariantCulture);

                // A repeated level key overwrites the earlier row.
                dataDic[id] = value;

                if(id < minAiLevel) {
                    minAiLevel = id;
                }

                if(id > maxAiLevel) {
                    maxAiLevel = id;
                }
            }
        }

        public AiGradeParam GetAiGradeParam(int aiLevel)
		{
			// For example, with levels 1 to 5 loaded, level 0 reads level 1 and level 9 reads
			// level 5.
			if (aiLevel < minAiLevel) aiLevel = minAiLevel;
			else if (aiLevel > maxAiLevel) aiLevel = maxAiLevel;

			AiGradeParam param;
			if (dataDic.TryGetValue(aiLevel, out param))
				return param;

			// param is null whenever the lookup fails. So a level missing inside the range, such
			// as 3 when only 1, 2 and 4 exist, returns level 1's data.
			if (param == null)
			{
				dataDic.TryGetValue(minAiLevel, out param);
				return param;
			}

			return null;
		}
	}
}
