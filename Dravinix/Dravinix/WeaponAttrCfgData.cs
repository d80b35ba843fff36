/*
 * Loads the "weaponAttr" config, keyed by weapon id, in one pass. Each id is sorted by its weapon
 * type into a public list of missile, cannon, MissileGr or decoy ids, and its attribute object
 * becomes a WeaponAttr that maps ParameterType to float. Queries then find a WeaponAttr by id,
 * read a missile's maximum trace angle, or test whether a parameter is hidden on the UI. The id
 * lists are created once in the constructor and are only cleared and refilled by Load, so list
 * references held by callers stay valid across reloads.
 */
using System;
using System.Collections.Generic;
using MiniJSON;
using System.Linq;

namespace Dravinix
{
    public class WeaponAttrCfgData : TextCfgData
    {
        private List<WeaponAttr> attrList = new List<WeaponAttr>();

        /// <summary>
        /// The lists must exist before Load runs, because Load clears them rather than creating new
        /// ones.
        /// </summary>
        public WeaponAttrCfgData()
        {
            DecoyList = new List<int>();
            MissileGrList = new List<int>();
            MissileList = new List<int>();
            CannonList = new List<int>();
        }

        public override string ConfigFileName
        {
            get
            {
                return "weaponAttr";
            }
        }

        private List<int> missileList;

        public List<int> MissileList
        {
            get
            {
                return this.missileList;
            }
            private set
            {
                this.missileList = value;
            }
        }

        private List<int> cannonList;

        public List<int> CannonList
        {
            get
            {
                return this.cannonList;
            }
            private set
            {
                this.cannonList = value;
            }
        }

        private List<int> missileGrList;

        public List<int> MissileGrList
        {
            get
            {
                return this.missileGrList;
            }
            private set
            {
                this.missileGrList = value;
            }
        }

        private List<int> decoyList;

        public List<int> DecoyList
        {
            get
            {
                return this.decoyList;
            }
            private set
            {
                this.decoyList = value;
            }
        }

        /// <summary>
        /// Parameters for which IsIgnoreOnUI returns true.
        /// </summary>
        ParameterType[] ignoreKeyArr = new ParameterType[]
        {
             ParameterType.missileSpeed,
             ParameterType.maxTraceAngle,
             ParameterType.cannonSpeed,
             ParameterType.missileSpeedUp,
        };
        protected override void Load(string cfgDataContent)
        {
            // attrList is emptied even if the content then fails to parse, while the four id lists
            // are only cleared after a successful parse.
            attrList.Clear();
            Dictionary<string, object> dic = Json.Deserialize(cfgDataContent) as Dictionary<string, object>;
            if (dic != null)
            {
                MissileList.Clear();
                CannonList.Clear();
                MissileGrList.Clear();
                DecoyList.Clear();
                foreach (var kvPair in dic)
                {
                    int weaponId = int.Parse(kvPair.Key);
                    WeaponType wType = CfgDataUtils.GetWeaponType(weaponId);
                    // A type other than these four is placed in no id list but still gets a
                    // WeaponAttr below.
                    switch(wType)
                    {
                        case WeaponType.Missile:
                            MissileList.Add(weaponId);
                            break;
                        case WeaponType.Cannon:
                            CannonList.Add(weaponId);
                            break;
                        case WeaponType.MissileGr:
                            MissileGrList.Add(weaponId);
                            break;
                        case WeaponType.Decoy:
                            DecoyList.Add(weaponId);
                            break;
                    }

                    // An id whose value is not an object is still listed by its type but gets no
                    // WeaponAttr, so GetWeaponAttr returns null for it.
                    Dictionary<string, object> weaponAttrDic = kvPair.Value as Dictionary<string, object>;
                    if (weaponAttrDic != null)
                    {
                        Dictionary<ParameterType, float> attrDic = new Dictionary<ParameterType, float>(new ParameterTypeComparer());
                        foreach (var attrPair in weaponAttrDic)
                        {
                            // Attribute keys are numeric parameter ids mapped to ParameterType. If
                            // two ids map to the same type, the later value wins. Convert.ToSingle
                            // accepts both integer and floating-point JSON numbers.
                            int param = int.Parse(attrPair.Key);
                            ParameterType key = CfgDataUtils.ParamId2Type(param);
                            float value = Convert.ToSingle(attrPair.Value);
                            attrDic[key] = value;
                        }
                        WeaponAttr weaponAttr = new WeaponAttr(wType, weaponId, attrDic);
                        attrList.Add(weaponAttr);
                    }
                }
            }
        }

        public float GetMissileMaxTraceAngle(int weaponId)
        {
            float traceAngle = 0f;
            WeaponAttr wA = GetWeaponAttr(weaponId);
            // When there is no WeaponAttr for the id, the fixed fallback 70 is returned. Otherwise
            // the entry's own lookup-or-default supplies the value.
            traceAngle = wA != null ? wA.GetAttrValueOrDefault(ParameterType.maxTraceAngle) : 70f;
            return traceAngle;
        }

        public WeaponAttr GetWeaponAttr(int weaponId)
        {
            // Scans the list in order and returns the first entry with the id, or null when none
            // matches.
            return attrList.FirstOrDefault(item=>item.Id == weaponId);
        }

        public bool IsIgnoreOnUI(ParameterType key)
        {
            return ignoreKeyArr.Contains(key);
        }
    }
}
