/*
 * Loads the "weaponPrice" config into one WeaponWares per weapon id and records, for each weapon
 * type, which weapon is free. Lookups return the wares for an id, say whether an id is the
 * recorded free weapon, and give the free weapon of a type.
 */
using System.Collections.Generic;
using MiniJSON;

namespace Dravinix
{
    public class WeaponPriceCfgData : TextCfgData
    {
        Dictionary<int, WeaponWares> weaponWaresDic = new Dictionary<int, WeaponWares>();
        Dictionary<WeaponType, int> freeWeaponDic = new Dictionary<WeaponType, int>(new WeaponTypeComparer());
        public Dictionary<WeaponType, int> FreeWeaponDic { get { return freeWeaponDic; } }

        public override string ConfigFileName
        {
            get
            {
                return "weaponPrice";
            }
        }

        /// <summary>
        /// Keyed by weapon id; each entry gives "Amount" and "Price" ("type:amount"). A weapon
        /// priced 0 is the free weapon of its type.
        /// </summary>
        protected override void Load(string cfgDataContent)
        {
            weaponWaresDic.Clear();
            freeWeaponDic.Clear();
            var json = Json.Deserialize(cfgDataContent) as Dictionary<string, object>;
            foreach (var pair in json)
            {
                var data = pair.Value as Dictionary<string, object>;
                int weaponId = int.Parse(pair.Key);
                var wares = new WeaponWares(DataUtil.TryGetInt(data, "Amount"), new ResCost(DataUtil.TryGetString(data, "Price")));
                weaponWaresDic[weaponId] = wares;
                // When one type has several free weapons, the last one enumerated replaces the
                // others.
                if (wares.IsFree)
                    freeWeaponDic[CfgDataUtils.GetWeaponType(weaponId)] = weaponId;
            }
        }

        /// <summary>
        /// Returns null for an id that is not in the config.
        /// </summary>
        public WeaponWares GetWeaponWares(int weaponId)
        {
            WeaponWares weaponWares = null;
            weaponWaresDic.TryGetValue(weaponId, out weaponWares);
            return weaponWares;
        }

        /// <summary>
        /// Only the single id recorded per type counts, so a free weapon that was replaced by
        /// another of its type reports false.
        /// </summary>
        public bool IsFreeWeapon(int weaponId)
        {
            foreach (var item in FreeWeaponDic)
            {
                if (item.Value == weaponId)
                {
                    return true;
                }
            }

            return false;
        }

        public int GetFreeWeapon(WeaponType wType)
        {
            int weaponId = 0;
            // A type with no recorded free weapon falls back to id 11.
            if (!FreeWeaponDic.TryGetValue(wType, out weaponId))
            {
                weaponId = 11;
            }
            return weaponId;
        }
    }
}
