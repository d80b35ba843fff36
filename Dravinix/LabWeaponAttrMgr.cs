/*
 * Parses the "labWeaponAttr" XML table into two battery lists searched by level and two
 * warship-count dictionaries keyed by name, then answers read-only lookups from them. LoadConfig
 * empties all four collections before parsing, so a reload replaces the earlier data instead of
 * adding to it. Level lookups scan the lists in file order, and count lookups go through the
 * dictionaries.
 */
using UnityEngine;
using Dravinix;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

/// <summary>
/// Lab weapon battery stats by level, and per-warship cannon and missile counts keyed by the
/// warship's name attribute.
/// </summary>
public class LabWeaponAttrMgr : DataMgrSingleton<LabWeaponAttrMgr> {

	private List<CannonBatteryData> cannonBatteryList = new List<CannonBatteryData>();
	private List<MissileBatteryData> missileBatteryList = new List<MissileBatteryData>();
	/// <summary>
	/// The cannon and missile counts come from the same warship row, so the two dictionaries hold
	/// the same names after a load that completes.
	/// </summary>
	private Dictionary<string, int> cannonAmount = new Dictionary<string, int>();
	private Dictionary<string, int> missileAmount = new Dictionary<string, int>();

	public LabWeaponAttrMgr() {
	}

	protected override void LoadConfig() {
		cannonBatteryList.Clear();
		missileBatteryList.Clear();
		cannonAmount.Clear();
		missileAmount.Clear();
		string content = ConfigDataHelper.ReadFileContent("labWeaponAttr");
		XDocument doc = XDocument.Parse(content);

		// Children other than "cannon", "missile" and "warship" are skipped, and repeated groups
		// append to the same lists.
		foreach (var elem in doc.Root.Elements()) {
			string type = elem.Name.ToString();
			if (type == "cannon") {
				foreach (var subelem in elem.Elements()) {
					CannonBatteryData data = new CannonBatteryData();
                    // Every attribute is required: a missing one makes Attribute return null and
                    // .Value throw, which stops the load with the lists only partly filled.
                    data.Level = int.Parse(subelem.Attribute("lev").Value);
					data.Model = int.Parse(subelem.Attribute("mdl").Value);
					data.Hp = int.Parse(subelem.Attribute("hp").Value);
					// Floats are parsed with the invariant culture, so a value such as "1.5" reads
					// the same under any device locale.
					data.Damage = float.Parse(subelem.Attribute("dmg").Value, CultureInfo.InvariantCulture);
					data.Range = float.Parse(subelem.Attribute("rng").Value, CultureInfo.InvariantCulture);
					data.Duration = float.Parse(subelem.Attribute("dur").Value, CultureInfo.InvariantCulture);
					data.Frequency = int.Parse(subelem.Attribute("frq").Value);
					data.MinInterval = float.Parse(subelem.Attribute("mItv").Value, CultureInfo.InvariantCulture);
					data.MaxInterval = float.Parse(subelem.Attribute("xItv").Value, CultureInfo.InvariantCulture);
					cannonBatteryList.Add(data);
				}
			} else if (type == "missile") {
				foreach (var subelem in elem.Elements()) {
					MissileBatteryData data = new MissileBatteryData();
					data.Level = int.Parse(subelem.Attribute("lev").Value);
					data.Model = int.Parse(subelem.Attribute("mdl").Value);
					data.Hp = int.Parse(subelem.Attribute("hp").Value);
					data.Damage = float.Parse(subelem.Attribute("dmg").Value, CultureInfo.InvariantCulture);
					data.Range = float.Parse(subelem.Attribute("rng").Value, CultureInfo.InvariantCulture);
					// Missile rows read a "ta" attribute where cannon rows read "dur" and "frq",
					// so the two groups need different attribute sets.
					data.TraceAngle = float.Parse(subelem.Attribute("ta").Value, CultureInfo.InvariantCulture);
					data.MinInterval = float.Parse(subelem.Attribute("mItv").Value, CultureInfo.InvariantCulture);
					data.MaxInterval = float.Parse(subelem.Attribute("xItv").Value, CultureInfo.InvariantCulture);
					missileBatteryList.Add(data);
				}
			} else if (type == "warship") {
				foreach (var subelem in elem.Elements()) {
					// The name becomes an exact, case-sensitive key, and the getters match
					// warshipCode against it in that form.
					string code = subelem.Attribute("name").Value;
					// A repeated warship name overwrites the earlier counts.
					cannonAmount[code] = int.Parse(subelem.Attribute("cannon").Value);
					missileAmount[code] = int.Parse(subelem.Attribute("missile").Value);
				}
			}
		}
	}

	public CannonBatteryData GetCannonBattery(int level) {
		// Returns null for an unknown level; the first row wins if levels repeat.
		return cannonBatteryList.Where(item => item.Level == level).FirstOrDefault();
	}

	public MissileBatteryData GetMissileBattery(int level) {
		// Returns null for an unknown level, as GetCannonBattery does, so callers must check the
		// result before using it.
		return missileBatteryList.Where(item => item.Level == level).FirstOrDefault();
	}

	/// <summary>
	/// Unknown warship codes report zero batteries instead of throwing.
	/// </summary>
	public int GetCannonAmount(string warshipCode) {
		int amount = 0;
		// A null warshipCode makes the dictionary throw. On a miss, TryGetValue already leaves
		// amount at 0, and the branch sets that result explicitly.
		if (!cannonAmount.TryGetValue(warshipCode, out amount)) {
			amount = 0;
		}
		return amount;
	}

	public int GetMissileAmount(string warshipCode) {
		int amount = 0;
		if (!missileAmount.TryGetValue(warshipCode, out amount)) {
			amount = 0;
		}
		return amount;
	}
}
