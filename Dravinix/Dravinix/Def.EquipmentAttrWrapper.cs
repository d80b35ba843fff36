/*
 * Sums one parameter over the four equipment slots of a plane. Records are keyed by plane id and
 * equipment id joined with "@", and values come from EquipmentAttrCfgData by star and level.
 */
using System.Collections.Generic;
using GameFramework;

using XLua;
namespace Dravinix {
    /// <summary>
    /// 包装 装备属性
    /// </summary>
    [Hotfix]
    public class EquipmentAttrWrapper {
        readonly Dictionary<string, EquipmentRecordItem> _equipment;

        public EquipmentAttrWrapper (Dictionary<string, EquipmentRecordItem> equipment) {
            _equipment = equipment;
        }

        /// <summary>
        /// 获取一个战机所有装备的某属性值
        /// </summary>
        /// <param name="planeId"></param>
        /// <param name="pType"></param>
        /// <param name="equipmentAttrCfgData"></param>
        public float GetEquipmentAttrValue (int planeId, ParameterType pType, EquipmentAttrCfgData equipmentAttrCfgData) {
            float attr = 0;
            EquipmentType[] loopTypes = new EquipmentType[] {
                EquipmentType.Airfoil,
                EquipmentType.Armor,
                EquipmentType.Engine,
                EquipmentType.Radar
            };
            foreach (EquipmentType eType in loopTypes) {
                int equip = CfgDataUtils.EquipmentType2Id (eType);
                // Plane 7's armor is keyed "7@3" because Armor maps to 3; a slot without a record
                // adds nothing.
                string key = planeId + "@" + equip;
                if (_equipment.ContainsKey (key)) {
                    EquipmentRecordItem record = _equipment[key];
                    Dictionary<ParameterType, float> attrDict = equipmentAttrCfgData.GetEquipmentTotalAttr (equip, record.star, record.level);
                    // A parameter the equipment does not give also adds 0, so the result is 0 when
                    // nothing matches.
                    if (attrDict.ContainsKey (pType)) {
                        attr += attrDict[pType];
                    }
                }
            }
            return attr;
        }
    }
}
