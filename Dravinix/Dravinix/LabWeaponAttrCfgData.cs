/*
 * Loads the labWeaponAttr XML into three stores: a list of cannon battery entries, a list of
 * missile battery entries (each tagged with a level), and two maps from warship name to its cannon
 * and missile counts. LoadConfig must run before the getters, which otherwise find nothing and
 * return null or 0. Level lookups are linear scans that return the first match, so a level listed
 * twice resolves to its earlier entry.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Dravinix
{
    /// <summary>
    /// 装备研发数据类
    /// </summary>
    [CustomLuaClass]
    public class LabWeaponAttrCfgData : ILabWeaponAttrCfgData, ICfgData
    {
        /// <summary>
        /// The constructor creates every store, so getters called before LoadConfig see empty
        /// collections rather than null.
        /// </summary>
        public LabWeaponAttrCfgData()
        {
            cannonBatteryList = new List<CannonBatteryData>();
            missileBatteryList = new List<MissileBatteryData>();
            cannonAmount = new Dictionary<string, int>();
            missileAmount = new Dictionary<string, int>();
        }

        private List<CannonBatteryData> cannonBatteryList;
        private List<MissileBatteryData> missileBatteryList;

        /// <summary>
        /// Both maps are written together from each warship element, so after a full load they hold
        /// the same names.
        /// </summary>
        private Dictionary<string, int> cannonAmount;
        private Dictionary<string, int> missileAmount;

        public void LoadConfig()
        {
            cannonBatteryList.Clear();
            missileBatteryList.Clear();
            cannonAmount.Clear();
            missileAmount.Clear();
            // Every list and map is cleared first, so a reload fully replaces the earlier data.
            string content = ConfigDataHelper.ReadFileContent("labWeaponAttr");
            // XDocument.Parse throws on malformed XML. Because the stores are already cleared by
            // then, a failed load leaves them empty or partly filled.
            XDocument doc = XDocument.Parse(content);
            // Root children are grouped as cannon, missile or warship; any other tag is skipped
            // without notice.
            foreach (XElement child in doc.Root.Elements())
            {
                var category = child.Name.ToString();
                // Tag names are compared exactly, so a differently cased tag such as Cannon is
                // skipped.
                switch (category)
                {
                    case "cannon":
                        foreach (XElement element in child.Elements())
                        {
                            CannonBatteryData data = new CannonBatteryData();
                            // Every attribute is required, and a missing one throws a
                            // NullReferenceException on .Value.
                            data.Level  = int.Parse(element.Attribute("lev").Value);
                            // mdl becomes the cannon id, and lev is the level that
                            // GetCannonBattery matches.
                            data.CannonId = int.Parse(element.Attribute("mdl").Value);

                            data.Hp = int.Parse(element.Attribute("hp").Value);
                            // Decimal values are parsed with the invariant culture, so a dot is
                            // the separator whatever the device locale. The integer attributes use
                            // int.Parse without a culture.
                            data.Damage = float.Parse(element.Attribute("dmg").Value, CultureInfo.InvariantCulture);
                            data.Range = float.Parse(element.Attribute("rng").Value, CultureInfo.InvariantCulture);
                            data.Duration = float.Parse(element.Attribute("dur").Value, CultureInfo.InvariantCulture);
                            data.Frequency = int.Parse(element.Attribute("frq").Value);
                            data.MinInterval = float.Parse(element.Attribute("mItv").Value, CultureInfo.InvariantCulture);
                            data.MaxInterval = float.Parse(element.Attribute("xItv").Value, CultureInfo.InvariantCulture);
                            cannonBatteryList.Add(data);
                        }
                        break;
                    case "missile":
                        foreach (XElement element in child.Elements())
                        {
                            MissileBatteryData data = new MissileBatteryData();
                            // Missile entries carry TraceAngle (ta) where cannon entries carry
                            // Duration and Frequency. The other attributes, and the rule that
                            // every attribute is required, are the same.
                            data.Level  =int.Parse( element.Attribute("lev").Value);
                            data.MissileId  =int.Parse(element.Attribute("mdl").Value);

                            data.Hp = int.Parse(element.Attribute("hp").Value);
                            data.Damage = float.Parse(element.Attribute("dmg").Value, CultureInfo.InvariantCulture);
                            data.Range = float.Parse(element.Attribute("rng").Value, CultureInfo.InvariantCulture);
                            data.TraceAngle = float.Parse(element.Attribute("ta").Value, CultureInfo.InvariantCulture);
                            data.MinInterval = float.Parse(element.Attribute("mItv").Value, CultureInfo.InvariantCulture);
                            data.MaxInterval = float.Parse(element.Attribute("xItv").Value, CultureInfo.InvariantCulture);
                            missileBatteryList.Add(data);
                        }
                        break;
                    case "warship":
                        foreach (XElement element in child.Elements())
                        {
                            // This name is the key later passed as warshipCode to the amount
                            // getters, and it is matched case-sensitively.
                            string name = element.Attribute("name").Value;
                            // A repeated warship name overwrites the earlier counts instead of
                            // throwing.
                            cannonAmount[name] = int.Parse(element.Attribute("cannon").Value);
                            missileAmount[name] = int.Parse(element.Attribute("missile").Value);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Returns the first entry at that level, or null if the level is not configured.
        /// </summary>
        public CannonBatteryData GetCannonBattery(int level)
        {
            return cannonBatteryList.Where((item) =>
            {
                return item.Level == level;
            }).FirstOrDefault();
        }

        public MissileBatteryData GetMissileBattery(int level)
        {
            // Same first-match rule as GetCannonBattery: null when no missile entry has that
            // level.
            return missileBatteryList.Where((item) =>
            {
                return item.Level == level;
            }).FirstOrDefault();
        }

        /// <summary>
        /// An unknown warship code gives 0 cannons rather than an error.
        /// </summary>
        public int GetCannonAmount(string warshipCode)
        {
            int amount = 0;
            // TryGetValue already sets amount to 0 on a miss, and the branch makes that default
            // explicit.
            if (!this.cannonAmount.TryGetValue(warshipCode, out amount))
            {
                amount = 0;
            }
            return amount;
        }

        public int GetMissileAmount(string warshipCode)
        {
            int amount = 0;
            // An unknown code gives 0, the same as a warship configured with no missile batteries.
            if (!this.missileAmount.TryGetValue(warshipCode, out amount))
            {
                amount = 0;
            }
            return amount;
        }
    }
}
