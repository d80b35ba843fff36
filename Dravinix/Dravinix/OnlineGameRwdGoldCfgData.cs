/*
 * Holds a gold parameter table parsed from a JSON object and returns integer values by area and
 * parameter name. The "-1" entry lists parameter names in column order, and every other key is an
 * area id whose value is a comma-separated row of integers. GetParamValue first maps the name to a
 * column and then reads that position in the area's row.
 */
using System.Collections.Generic;
using System;
using MiniJSON;

namespace Dravinix
{
    public class OnlineGameRwdGoldCfgData : TextCfgData, IOnlineGameRwdGoldCfgData
    {
        #region 配置数据
		Dictionary<string, int> paramNameIdxDic = new Dictionary<string, int>();
        Dictionary<int, List<int>> paramValueDic = new Dictionary<int, List<int>>();
        #endregion

        public override string ConfigFileName
        {
            get
            {
                return "onlineGameRwdGold";
            }
        }

        protected override void Load(string cfgDataContent)
        {
            this.paramNameIdxDic.Clear();
            this.paramValueDic.Clear();
            // The key "-1" marks the header row of names, not an area.
            string paramNameHeaderKey = "-1";
            var jsonData = Json.Deserialize(cfgDataContent) as Dictionary<string, System.Object>;
            var paramNames = DataUtil.ParseStringList(DataUtil.TryGetString(jsonData, paramNameHeaderKey), ',');
            for (int i = 0; i < paramNames.Count; i++)
                this.paramNameIdxDic[paramNames[i]] = i;
            foreach (var kvp in jsonData)
            {
                if (kvp.Key == paramNameHeaderKey)
                    continue;
                // Keys other than the header must be integer strings; the value's text form is
                // parsed into the row.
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
            int paramIdx = this.GetParamIdx(paramName);
            // Example: header "x,y" and area "7" set to "5,9" make GetParamValue(7, "y") return 9,
            // while GetParamValue(8, "y") returns 0 because area 8 is missing.
            if (paramIdx < 0)
                return 0;
            List<int> list = null;
            if (this.paramValueDic.TryGetValue(area, out list))
            {
                if (paramIdx < list.Count)
                    return list[paramIdx];
            }
            return 0;
        }
    }
}
