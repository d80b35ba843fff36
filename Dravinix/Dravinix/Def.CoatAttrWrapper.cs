using System;
using System.Collections.Generic;
using GameFramework;

using XLua;
using MiniJSON;
namespace Dravinix
{
    /// <summary>
    /// 包装 皮肤属性
    /// </summary>
    [Hotfix]
    public class CoatAttrWrapper
    {
        readonly Dictionary<ParameterType,float> attrDic;//技术属性

        /// <summary>
        /// The attributes of the coat; a coat without any gives none.
        /// </summary>
        public CoatAttrWrapper(int coatId, ICoatAttrCfgData coatAttrCfgData){
            attrDic = coatAttrCfgData.GetCoatAttr(coatId) ?? new Dictionary<ParameterType, float>();
        }

        /// <summary>
        /// Missing keys read as 0, so an absent skin attribute adds nothing to a stat.
        /// </summary>
        public float GetAttrOrDefault(ParameterType techParaType){
            float value = 0;
            if(attrDic.TryGetValue(techParaType,out value)){
                return value;
            }else{
                return 0;
            }
        }

        /// <summary>
        /// ToStringTest
        /// </summary>
        /// <returns>The <see cref="System.String"/>.</returns>
        public override string ToString()
        {
            return string.Format("[CoatAttrWrapper: attrDic={0}]", Json.Serialize(attrDic));
        }
    }
}
