/*
 * Stores an experience parameter table read from a JSON object and returns one integer per area
 * and parameter name. Load turns the header under key "-1" into a name-to-column map and every
 * other key into an area id with a row of integers. GetParamValue joins the two, looking up the
 * column for the name and then reading that column from the area's row.
 */
using System.Collections.Generic;
using System;
using MiniJSON;

namespace Dravinix
{
    public class OnlineGameRwdExpCfgData : TextCfgData, IOnlineGameRwdExpCfgData
    {
        #region 配置数据
		Dictionary<string, int> paramNameIdxDic = new Dictionary<string, int>();
        Dictionary<int, List<int>> paramValueDic = new Dictionary<int, List<int>>();
        #endregion

        public override string ConfigFileName
        {
            get
            {
                return "onlineGameRwdExp";
            }
        }

        protected override void Load(string cfgDataContent)
        {
            // Both maps are cleared so that a reload drops the old names and areas.
            this.paramNameIdxDic.Clear();
            this.paramValueDic.Clear();
            string paramNameHeaderKey = "-1";
            var jsonData = Json.Deserialize(cfgDataContent) as Dictionary<string, System.Object>;
            var paramNames = DataUtil.ParseStringList(DataUtil.TryGetString(jsonData, paramNameHeaderKey), ',');
            for (int i = 0; i < paramNames.Count; i++)
                this.paramNameIdxDic[paramNames[i]] = i;
            foreach (var kvp in jsonData)
            {
                // The header entry is skipped; every other key must parse as an integer, or
                // int.Parse throws.
                if (kvp.Key == paramNameHeaderKey)
                    continue;
                int areaId = int.Parse(kvp.Key);
                var list = DataUtil.ParseIntList(kvp.Value.ToString(), ',');
                this.paramValueDic[areaId] = list;
            }
        }

        private int GetParamIdx(string paramName)
        {
            int paramIdx = 0;
            if (this.paramNameIdxDic.TryGetValue(paramName, out paramIdx))
                return paramIdx;
            return -1;
        }

        public int GetParamValue(int area, string paramName)
        {
            // Example: with header "a,b,c" and area "3" set to "10,20,30", GetParamValue(3, "b")
            // finds column 1 and returns 20.
            int paramIdx = this.GetParamIdx(paramName);
            if (paramIdx < 0)
                return 0;
            List<int> list = null;
            if (this.paramValueDic.TryGetValue(area, out list))
            {
                // An unknown name, an unknown area, or a row too short for the column all give 0.
                if (paramIdx < list.Count)
                    return list[paramIdx];
            }
            return 0;
        }
    }
}
