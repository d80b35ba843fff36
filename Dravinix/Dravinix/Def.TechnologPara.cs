/*
 * Holds one technology parameter with its list of per-level values and looks up the value for a
 * given level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameFramework;

using XLua;
using MiniJSON;
namespace Dravinix
{
    [Hotfix]
    public class TechnologyPara
    {
        ParameterType techParaType;
        List<float> attrList;

        public TechnologyPara(ParameterType techParaType, List<float> attrList){
            this.techParaType = techParaType;
            this.attrList = attrList;
        }
        public ParameterType TechParaType {
            get { return techParaType; }
        }
        public List<float> AttrList {
            get { return attrList; }
        }

        /// <summary>
        /// ToString Test
        /// </summary>
        /// <returns>The <see cref="System.String"/>.</returns>
        public override string ToString()
        {
            return string.Format("[TechnologyPara: techParaType={0}, attrList={1}]", techParaType,Json.Serialize(attrList));
        }

        public float GetAttr(int level)
        {
            float value = 0;
            // Level 0 or below gives 0, and levels past the list clamp to its last entry. With [1,
            // 2, 3], level 2 gives 2 and level 5 gives 3. An empty list with a positive level
            // throws ArgumentOutOfRangeException.
            if (level > 0)
            {
                if (level <= attrList.Count)
                {
                    value = attrList[level - 1];

                }
                else
                {
                    value = attrList[attrList.Count - 1];
                }
            }
            return value;
        }

    }
}
