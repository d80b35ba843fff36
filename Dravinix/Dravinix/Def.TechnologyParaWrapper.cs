using System;
using System.Collections.Generic;
using GameFramework;

using XLua;
namespace Dravinix
{
    /// <summary>
    /// 包装 科技属性的类，用来包装一个战机的科技属性
    /// </summary>
    [Hotfix]
    public class TechnologyParaWrapper
    {
        readonly Dictionary<ParameterType,float> _attrDic = new Dictionary<ParameterType, float>();

        /// <summary>
        /// Sums, per parameter, the values of each technology at its level (tech id to level);
        /// technologies at level 0 add nothing, and no record gives no values.
        /// </summary>
        public TechnologyParaWrapper(Dictionary<int, int> techRecordDic, TechAttrCfgData techAttrCfgData){
            if(techRecordDic == null){
                return;
            }
            foreach(var record in techRecordDic){
                if(record.Value <= 0){
                    continue;
                }
                foreach(var techPara in techAttrCfgData.GetTechnologyAttr(record.Key).DataList){
                    float attr;
                    _attrDic.TryGetValue(techPara.TechParaType, out attr);
                    _attrDic[techPara.TechParaType] = attr + techPara.GetAttr(record.Value);
                }
            }
        }
        /// <summary>
        /// Missing technology attributes read as 0, so they add nothing when summed.
        /// </summary>
        public float GetAttrOrDefault(ParameterType techParaType){
            if(_attrDic.ContainsKey(techParaType)){
                return _attrDic[techParaType];
            }else{
                return 0;
            }
        }

        /// <summary>
        /// ToString Test
        /// </summary>
        /// <returns>The <see cref="System.String"/>.</returns>
        public override string ToString()
        {
            return string.Format("[TechnologyParaWrapper: attrDic={0}]", MiniJSON.Json.Serialize(_attrDic));
        }
    }
}
