/*
 * Converts between configuration ids and game enums, and parses reward strings into Reward lists.
 * Each mapping method stands alone and returns a fixed fallback value for input it does not know.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using XLua;

namespace Dravinix{
    /// <summary>
    /// 配置数据转换的工具
    /// </summary>
    [Hotfix]
    public static class CfgDataUtils {

        public static int EquipmentType2Id (EquipmentType equipType) {
            // Engine 1, Airfoil 2, Armor 3, Radar 4. Any other type gives 0, which
            // Id2EquipmentType turns into Engine.
            int equipId = 0;
            switch (equipType) {
                case EquipmentType.Engine:
                    equipId = 1;
                    break;
                case EquipmentType.Airfoil:
                    equipId = 2;
                    break;
                case EquipmentType.Armor:
                    equipId = 3;
                    break;
                case EquipmentType.Radar:
                    equipId = 4;
                    break;
            }
            return equipId;
        }

        public static EquipmentType Id2EquipmentType (int equipId) {
            // Ids outside 1 to 4 fall back to Engine, the same result as id 1.
            EquipmentType equipType = EquipmentType.Engine;
            switch (equipId) {
                case 1:
                    equipType = EquipmentType.Engine;
                    break;
                case 2:
                    equipType = EquipmentType.Airfoil;
                    break;
                case 3:
                    equipType = EquipmentType.Armor;
                    break;
                case 4:
                    equipType = EquipmentType.Radar;
                    break;
            }
            return equipType;
        }
        public static WeaponType GetWeaponType (int weaponId) {
            WeaponType weaponType = WeaponType.Cannon;
            // Ranges go by tens: below 20 (negatives too) is Missile, 20–29 Cannon, 30–39
            // MissileGr and 40–49 Decoy. Ids of 50 and above keep the Cannon default.
            if (weaponId < 20) {
                weaponType = WeaponType.Missile;
            } else if (weaponId < 30) {
                weaponType = WeaponType.Cannon;
            } else if(weaponId < 40) {
                weaponType = WeaponType.MissileGr;
            } else if(weaponId < 50) {
                weaponType = WeaponType.Decoy;
            }
            return weaponType;
        }

        /// <summary>
        /// 参数Id转换成ParameterType
        /// </summary>
        /// <param name="paramId"></param>
        public static ParameterType ParamId2Type(int paramId) {
            // Only ids that are declared enum values pass; any other number is logged and becomes
            // none.
            if(Enum.IsDefined(typeof(ParameterType), paramId)) {
                return (ParameterType)paramId;
            } else {
                Debugger.LogError("ParamId2Type 转换错误, paramId :" + paramId);
                return ParameterType.none;
            }
        }

        public static int ParamType2Id(ParameterType paramType) {
            return (int)paramType;
        }

        /// <summary>
        /// 解析Reward字符串
        /// "heart:1,credits:1234,gold:1" ==> itemType,[itemNum]
        /// </summary>
        /// <param name="rwd"></param>
        public static List<Reward> ParseReward (string rwd) {
            // Null or empty input gives null, not an empty list, so callers must check for null.
            if (string.IsNullOrEmpty (rwd))
                return null;

            List<Reward> lstReward = new List<Reward>();
            string[] headItemArr = rwd.Split(',');
            for(int i=0,imax=headItemArr.Length;i<imax;i++) {
                string item = headItemArr[i];
                // Entries without a colon, or whose amount is not an integer, are dropped, and
                // parts after a second colon are ignored. For example,
                // "heart:1,credits:x,gold,s:2:9" yields heart 1 and s 2.
                string[] itemArr = item.Split(':');
                if(itemArr.Length > 1) {
                    Reward reward = new Reward();
                    reward.id = itemArr[0];
                    if(int.TryParse(itemArr[1], out reward.amt)) {
                        lstReward.Add(reward);
                    }
                }
            }
            return lstReward;
        }

        /// <summary>
        /// 用于判断是否是“赛季卡道具id的前缀”  默认格式为: Sn (n为数字)
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool IsSeasonCardPrefix(string str) {
            // The pattern is anchored only at the end, so "S12" and "XS12" match while "S12a" does
            // not. A null string makes IsMatch throw.
            string pattern = "S\\d+$";
            Regex regex = new Regex(pattern);
            return regex.IsMatch(str);
        }
    }
}
