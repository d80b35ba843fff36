/*
 * Reads a JSON object keyed by AI id, where each value is an object of numeric parameter ids to
 * numbers, into per-AI maps of ParameterType to float. It then hands out the map for one AI id.
 * Load rebuilds everything, so a reload drops ids that are no longer in the file.
 */
using System;
using System.Collections.Generic;
using MiniJSON;

namespace Dravinix
{
    /// <summary>
    /// Values of the base defence battle's buildings and batteries, from the
    /// "baseGuardBattleUnitAttr" file: per AI id, parameter ids mapped to values.
    /// </summary>
    public class BaseGuardBattleUnitAttrCfgData : TextCfgData
    {
        private readonly Dictionary<int, Dictionary<ParameterType, float>> attrDic = new Dictionary<int, Dictionary<ParameterType, float>>();

        public override string ConfigFileName { get { return "baseGuardBattleUnitAttr"; } }

        protected override void Load(string cfgDataContent)
        {
            attrDic.Clear();
            var json = Json.Deserialize(cfgDataContent) as Dictionary<string, object>;
            foreach (var pair in json)
            {
                var attr = new Dictionary<ParameterType, float>(new ParameterTypeComparer());
                foreach (var attrPair in (Dictionary<string, object>)pair.Value)
                    attr[CfgDataUtils.ParamId2Type(int.Parse(attrPair.Key))] = Convert.ToSingle(attrPair.Value);
                attrDic[int.Parse(pair.Key)] = attr;
            }
        }

        public Dictionary<ParameterType, float> GetAttrDic(int aiId)
        {
            Dictionary<ParameterType, float> attr;
            // An AI id with no entry leaves attr null, so callers get null rather than an empty
            // map.
            attrDic.TryGetValue(aiId, out attr);
            return attr;
        }
    }
}
