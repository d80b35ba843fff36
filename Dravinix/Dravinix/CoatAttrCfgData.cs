/*
 * Loads coat attributes from JSON that maps a coat id to a string of parameter id and value pairs,
 * converts each id to a ParameterType, and returns an attribute dictionary per coat.
 * GetDisplayCoatAttr formats a single value for display, either as a plain number or as a
 * percentage, depending on the parameter type.
 */
using System.Collections.Generic;
using System.Globalization;

namespace Dravinix
{
    public class CoatAttrCfgData : TextCfgData, ICoatAttrCfgData
    {
        public override string ConfigFileName
        {
            get
            {
                return "coatAttr";
            }
        }

        /// <summary>
        /// Maps coat id to parameter values; each inner dictionary is built with a
        /// ParameterTypeComparer.
        /// </summary>
        private Dictionary<int, Dictionary<ParameterType, float>> attrDic = new Dictionary<int, Dictionary<ParameterType, float>>();

        protected override void Load(string cfgDataContent)
        {
            attrDic.Clear();

            Dictionary<string, object> data = MiniJSON.Json.Deserialize(cfgDataContent) as Dictionary<string, object>;
            foreach (KeyValuePair<string, object> pair in data)
            {
                int coatId = int.Parse(pair.Key);
                // The value holds pairs separated by commas, each an id and a value joined by ':',
                // for example "3:0.15,7:20".
                string[] attrPair = pair.Value.ToString().Split(',');
                if (attrPair.Length > 0)
                {
                    Dictionary<ParameterType, float> valDict = new Dictionary<ParameterType, float>(new ParameterTypeComparer());
                    for (int i = 0; i < attrPair.Length; i++)
                    {
                        string[] attr = attrPair[i].Split(':');
                        // Pieces that do not split into exactly two parts are skipped without
                        // error; a malformed number inside a two-part piece still throws.
                        if (attr.Length == 2)
                        {
                            int paramId = int.Parse(attr[0]);
                            // float.Parse uses the invariant culture, so the decimal separator
                            // is always a period regardless of the device locale.
                            float paramVal = float.Parse(attr[1], CultureInfo.InvariantCulture);
                            // A repeated parameter id within one coat overwrites the earlier
                            // value.
                            valDict[CfgDataUtils.ParamId2Type(paramId)] = paramVal;
                        }
                    }
                    attrDic[coatId] = valDict;
                }
            }
        }

        /// <summary>
        /// 得到指定涂装id的属性列表
        /// </summary>
        public Dictionary<ParameterType, float> GetCoatAttr(int coatId)
        {
            Dictionary<ParameterType, float> attrDict = null;
            // Returns the stored dictionary, or null for an unknown coat id.
            attrDic.TryGetValue(coatId, out attrDict);
            return attrDict;
        }

        /// <summary>
        /// 得到属性值渲染给玩家看的文本
        /// </summary>
        public string GetDisplayCoatAttr(ParameterType pType, float val)
        {
            switch(pType)
            {
                case ParameterType.armor:
                case ParameterType.agility:
                case ParameterType.totalEnergy:
                case ParameterType.reducedDamage:
                case ParameterType.missileDamage:
                case ParameterType.cannonDamage:
                    // These types show the raw value, so armor 20 gives "20".
                    return val + "";

                case ParameterType.planeSpeed:
                case ParameterType.criticalStrike:
                case ParameterType.energyRegeneration:
                case ParameterType.motionConsumption:
                case ParameterType.missileLockSpeed:
                case ParameterType.missileLockRange:
                case ParameterType.missileTraceAngle:
                case ParameterType.reloadMissileTime:
                case ParameterType.cannonCoolingTime:
                case ParameterType.cannonPrecision:
                case ParameterType.cannonOverheatThreshold:
                case ParameterType.o_missileLockSpeed:
                case ParameterType.o_missileLockRange:
                case ParameterType.o_missileTraceAngle:
                case ParameterType.o_DZGR:
                {
                    // These types hold fractions: 0.15 becomes "15%", and F0 rounds away any
                    // fraction of a percent.
                    float outVal = val * 100f;
                    return outVal.ToString("F0") + "%";
                }                    
            }
            // Types outside both lists produce an empty string.
            return string.Empty;
        }
    }

}
