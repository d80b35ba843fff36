/*
 * Parses a JSON object whose keys name ParameterType values into one PropertyStc per parameter,
 * then serves lookups and stat calculations from that table. Load must run first; an entry whose
 * key or any field fails to parse is dropped whole. The range getters and the display and format
 * helpers fall back to defaults for a type missing from the table. CalcAttrVal indexes the table
 * directly, so it needs the type to be present; it adds all percentage modifiers into one
 * multiplier before it applies the flat ones.
 */
using System.Collections.Generic;
using System.Linq;

using MiniJSON;

using UnityEngine;

namespace Dravinix {
    /// <summary>
    /// 飞机出厂基础属性配置
    /// </summary>
    public class PlaneBasePropertyCfgData : TextCfgData {
        /// <summary>
        /// Holds one parameter's record; Load fills every field by position from that entry's JSON
        /// values.
        /// </summary>
        public struct PropertyStc {
            public string name;
            public float value;
            public float start;
            public float end;
            public float frequency;
            public AdditionType planeAdd;
            public AdditionType coatAdd;
            public AdditionType techAdd;
            public AdditionType equipAdd;
            public AdditionType weaponAdd;
            public AdditionType propAdd;
            public AddtionShowType coatShow; // 涂装显示类型
            public AddtionShowType normalShow; // 普通显示类型
        }

        /// <summary>
        /// Maps each parsed parameter type to its record using ParameterTypeComparer; Add throws on
        /// a repeated key, which the catch in Load absorbs, so the first entry for a type wins.
        /// </summary>
        private Dictionary<ParameterType, PropertyStc> _baseStcDic = new Dictionary<ParameterType, PropertyStc>(new ParameterTypeComparer());

        public override string ConfigFileName {
            get { return "planeBaseProperty"; }
        }

        protected override void Load(string cfgDataContent) {
            var json = Json.Deserialize(cfgDataContent) as Dictionary<string, object>;
            foreach (var kv in json) {
                try {
                    var pType = (ParameterType)System.Enum.Parse(typeof(ParameterType), kv.Key);
                    var kv_dic = kv.Value as Dictionary<string, object>;
                    // Values are read by position, not by key, so each entry must list name,
                    // value, start, end, frequency, six addition types, then the coat and normal
                    // show types; fewer than 13 values throws and the entry is skipped.
                    var param = kv_dic.Values.ToArray();

                    var stc = new PropertyStc();
                    // The first value must already be a string; the numeric fields go through
                    // ToString then float.Parse, so both JSON numbers and numeric strings are
                    // accepted.
                    stc.name = (string)param[0];
                    stc.value = float.Parse(param[1].ToString());
                    stc.start = float.Parse(param[2].ToString());
                    stc.end = float.Parse(param[3].ToString());
                    stc.frequency = float.Parse(param[4].ToString());
                    stc.planeAdd = (AdditionType)System.Enum.Parse(typeof(AdditionType), param[5].ToString());
                    stc.coatAdd = (AdditionType)System.Enum.Parse(typeof(AdditionType), param[6].ToString());
                    stc.techAdd = (AdditionType)System.Enum.Parse(typeof(AdditionType), param[7].ToString());
                    stc.equipAdd = (AdditionType)System.Enum.Parse(typeof(AdditionType), param[8].ToString());
                    stc.weaponAdd = (AdditionType)System.Enum.Parse(typeof(AdditionType), param[9].ToString());
                    stc.propAdd = (AdditionType)System.Enum.Parse(typeof(AdditionType), param[10].ToString());
                    stc.coatShow = (AddtionShowType)System.Enum.Parse(typeof(AddtionShowType), param[11].ToString());
                    stc.normalShow = (AddtionShowType)System.Enum.Parse(typeof(AddtionShowType), param[12].ToString());

                    // Add is the last step, so an exception anywhere above leaves nothing partial
                    // in the table.
                    _baseStcDic.Add(pType, stc);
                }
                catch (System.Exception) {
                    continue; // 错误无法解析
                }
            }
        }

        /// <summary>
        /// 获取涂装配件图鉴的显示类型
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public AddtionShowType GetCoatAddDisplay(ParameterType type) {
            if (_baseStcDic.ContainsKey(type)) {
                var stc = _baseStcDic[type];
                return stc.coatShow;
            }
            // A type not in the table is shown as a plain value.
            return AddtionShowType.ShowVal;
        }

        public string FormatCoatAddStr(ParameterType type, float val) {
            string str = string.Empty;
            var showType = GetCoatAddDisplay(type);
            // The sign is taken from val and the digits from its absolute value, so zero gets "+";
            // for example, -0.15 under ShowPer becomes "-" followed by Float2Percentage(0.15).
            str += val >= 0 ? "+" : "-";
            if (showType == AddtionShowType.ShowPer) {
                return str + UIDataUtils.Float2Percentage(Mathf.Abs(val));
            }
            else {
                // The coat plain value uses float.ToString, while FormatNormalAddStr formats the
                // same case with FormatFloat_D1.
                return str + Mathf.Abs(val).ToString();
            }
        }

        /// <summary>
        /// 获取配件图鉴的显示类型
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public AddtionShowType GetNormalAddDisplay(ParameterType type) {
            if (_baseStcDic.ContainsKey(type)) {
                var stc = _baseStcDic[type];
                return stc.normalShow;
            }
            return AddtionShowType.ShowVal;
        }

        public string FormatNormalAddStr(ParameterType type, float val) {
            string str = string.Empty;
            var showType = GetNormalAddDisplay(type);
            str += val >= 0 ? "+" : "-";
            if (showType == AddtionShowType.ShowPer) {
                return str + UIDataUtils.Float2Percentage(Mathf.Abs(val));
            }
            else {
                // Uses the normal show type rather than the coat one; otherwise it matches
                // FormatCoatAddStr.
                return str + UIDataUtils.FormatFloat_D1(Mathf.Abs(val));
            }
        }

        /// <summary>
        /// 获取固定值属性项
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public PropertyStc GetPlaneBaseProperty(ParameterType type) {
            if (_baseStcDic == null || !_baseStcDic.ContainsKey(type)) {
                // For an unknown type the default struct has a null name, zero numbers, and each
                // enum field at its zero value.
                return default (PropertyStc);
            }
            return _baseStcDic[type];
        }

        /// <summary>
        /// 获取属性上限
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public float GetUpperValue(ParameterType type) {
            var property = GetPlaneBaseProperty(type);
            // Returns 0 when the type is not configured, because of the default record.
            return property.end;
        }

        /// <summary>
        /// 获取属性下限
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public float GetUnderValue(ParameterType type) {
            var property = GetPlaneBaseProperty(type);
            return property.start;
        }

        /// <summary>
        /// 计算属性值
        /// </summary>
        /// <param name="type">属性类型</param>
        /// <param name="combineAdd">组合系统影响属性值</param>
        /// <param name="planeOffset">飞机系统影响属性值</param>
        /// <param name="equipAdd">武器装备影响属性值</param>
        /// <param name="techAdd">科技系统影响属性值</param>
        /// <param name="coatAdd">涂装影响属性值</param>
        /// <returns></returns>
        public float CalcAttrVal(ParameterType type, float combineAdd, float planeOffset = 0f, float equipAdd = 0f, float techAdd = 0f, float coatAdd = 0f) {
            // Example: combineAdd 100, plane PerAdd with planeOffset 0.1, equip PerRedu with
            // equipAdd 0.05, tech Add with techAdd 20. Then per = 1 + 0.1 - 0.05 = 1.05, val =
            // 105, and after the flat add val = 125. An addition type other than PerAdd, PerRedu
            // or Add has no effect.
            var per = 1f;
            var val = combineAdd;
            // The indexer throws KeyNotFoundException for a type not loaded; the four lookups all
            // fetch the same record.
            var planeCfg = this._baseStcDic[type];
            var planeAdd = planeCfg.planeAdd;
            if (planeAdd == AdditionType.PerAdd || planeAdd == AdditionType.PerRedu) {
                per += CalPer(planeAdd, planeOffset);
            }
            var equipCfg = this._baseStcDic[type];
            var equipAddType = equipCfg.equipAdd;
            if (equipAddType == AdditionType.PerAdd || equipAddType == AdditionType.PerRedu) {
                per += CalPer(equipAddType, equipAdd);
            }
            var techCfg = this._baseStcDic[type];
            var techType = techCfg.techAdd;
            if (techType == AdditionType.PerAdd || techType == AdditionType.PerRedu) {
                per += CalPer(techType, techAdd);
            }
            var coatCfg = this._baseStcDic[type];
            var coatType = coatCfg.coatAdd;
            if (coatType == AdditionType.PerAdd || coatType == AdditionType.PerRedu) {
                per += CalPer(coatType, coatAdd);
            }
            // The multiplier is applied before the flat additions, so flat bonuses are never
            // scaled by the percentage modifiers.
            val *= per;
            if (planeAdd == AdditionType.Add) {
                val += planeOffset;
            }
            if (equipAddType == AdditionType.Add) {
                val += equipAdd;
            }
            if (techType == AdditionType.Add) {
                val += techAdd;
            }
            if (coatType == AdditionType.Add) {
                val += coatAdd;
            }
            return val;
        }

        private float CalPer(AdditionType type, float value) {
            // A reduction subtracts the given fraction from the multiplier; PerAdd passes it
            // through unchanged.
            if (type == AdditionType.PerRedu) {
                return -(value);
            }
            else {
                return value;
            }
        }
    }
}
