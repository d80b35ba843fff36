/*
 * Holds per-plane display and asset settings read from the "planeMiscCfg" JSON: prefab, material,
 * texture, shadow and weapon names, missile prefab overrides, and position, rotation and scale
 * values for the hangar, airport and shadow views. LoadConfig fills every table in one pass. Each
 * section goes through a parser that clears its target table first, so a reload replaces the old
 * values rather than merging with them. After loading, the getters only read these tables, and
 * most position, rotation and scale getters fall back to the entry under key 0 and then to a fixed
 * default when a plane id is absent. Missile lookups pass through the plane's prefab name, so both
 * tables must use the same names.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Dravinix
{
	public class PlaneMiscCfgData : IPlaneMiscCfgData, ICfgData
	{
		/// <summary>
		/// Plane id to prefab name. It also supplies the names that key missilePrefabDic, and the
		/// fallback for shadow textures.
		/// </summary>
		private Dictionary<int, string> planePrefabDic;
		private Dictionary<int, string> planeMaterialDic;
		private Dictionary<int, string> planeTextureDic;
		/// <summary>
		/// The outer key is a plane prefab name, not an id. The inner map takes a missile name to
		/// the prefab name that replaces it for that plane.
		/// </summary>
		private Dictionary<string, Dictionary<string, string>> missilePrefabDic;
		private Dictionary<int, string> weaponNameDic;
		private Dictionary<int, string> planeShadowbDic;
		private Dictionary<int, Vector3> planeDisplayPositionDic;
		private Dictionary<int, Vector3> planeDisplayRotationDic;
		/// <summary>
		/// The entry under key 0 is a base offset that GetPlaneShadowDisplayPosition adds to each
		/// plane's own entry.
		/// </summary>
		private Dictionary<int, Vector3> planeShadowDisplayPositionDic;
		private Dictionary<int, Vector3> planeEngineFlamePositionDic;
		private Dictionary<int, Vector3> planeEngineFlameScaleDic;
		private Dictionary<int, float> planeShadowDisplayScaleDic;
		private Dictionary<int, float> airportPlaneScaleDic;
		private Dictionary<int, float> hangarPlaneScaleDic;

		private Dictionary<int, Vector3> planeShadowPositionDic_Hangar;
		private Dictionary<int, float> planeShadowScaleDic_Hangar;

		private Dictionary<int, Vector3> planeShadowPositionDic_Airport;
		private Dictionary<int, float> planeShadowScaleDic_Airport;
		private Dictionary<int, Vector3> planeDisplayPositionDic_Airport;
		/// <summary>
		/// Every table starts empty rather than null, so getters called before LoadConfig return
		/// their defaults instead of throwing.
		/// </summary>
		public PlaneMiscCfgData()
		{
			this.planePrefabDic = new Dictionary<int, string>();
			this.planeMaterialDic = new Dictionary<int, string>();
			this.planeTextureDic = new Dictionary<int, string>();
			this.missilePrefabDic = new Dictionary<string, Dictionary<string, string>>();
			this.weaponNameDic = new Dictionary<int, string>();
			this.planeShadowbDic = new Dictionary<int, string>();
			this.planeDisplayPositionDic = new Dictionary<int, Vector3>();
			this.planeDisplayRotationDic = new Dictionary<int, Vector3>();
			this.planeShadowDisplayPositionDic = new Dictionary<int, Vector3>();
			this.planeEngineFlamePositionDic = new Dictionary<int, Vector3>();
			this.planeEngineFlameScaleDic = new Dictionary<int, Vector3>();
			this.planeShadowDisplayScaleDic = new Dictionary<int, float>();
			this.airportPlaneScaleDic = new Dictionary<int, float>();
			this.hangarPlaneScaleDic = new Dictionary<int, float>();
			this.planeShadowPositionDic_Hangar = new Dictionary<int, Vector3>();
			this.planeShadowScaleDic_Hangar = new Dictionary<int, float>();
			this.planeShadowPositionDic_Airport = new Dictionary<int, Vector3>();
			this.planeShadowScaleDic_Airport = new Dictionary<int, float>();
			this.planeDisplayPositionDic_Airport = new Dictionary<int, Vector3>();
		}

		public void LoadConfig()
		{
			this.LoadPlaneMiscCfg();
		}

		private void LoadPlaneMiscCfg()
		{
			string text = ConfigDataHelper.ReadFileContent("planeMiscCfg");
			Dictionary<string, object> dictionary = MiniJSON.Json.Deserialize(text) as Dictionary<string, object>;
			// If the text doesn't deserialize to a JSON object, nothing is cleared or filled, so
			// the tables keep whatever an earlier load put in them.
			if (dictionary != null)
			{
				// Each helper clears its table and then enumerates the section directly, so every
				// section it is given must be a non-null dictionary.
				this.ParseIntStringDic(this.planePrefabDic, DataUtil.TryGetDictionary(dictionary, "planePrefab"));
				this.ParseIntStringDic(this.planeMaterialDic, DataUtil.TryGetDictionary(dictionary, "planeMaterial"));
				this.ParseIntStringDic(this.planeTextureDic, DataUtil.TryGetDictionary(dictionary, "planeTexture"));
				this.ParseIntStringDic(this.planeShadowbDic, DataUtil.TryGetDictionary(dictionary, "planeShadow"));
				this.ParseIntStringDic(this.weaponNameDic, DataUtil.TryGetDictionary(dictionary, "weaponName"));
				// Missile overrides keep string keys because they are looked up by prefab name
				// rather than by plane id.
				this.ParseMissilePrefab(DataUtil.TryGetDictionary(dictionary, "missilePrefab"));
				this.ParseIntFloatDic(this.planeShadowDisplayScaleDic, DataUtil.TryGetDictionary(dictionary, "planeShadowDisplayScale"));
				this.ParseIntFloatDic(this.airportPlaneScaleDic, DataUtil.TryGetDictionary(dictionary, "airportPlaneScale"));
				this.ParseIntFloatDic(this.hangarPlaneScaleDic, DataUtil.TryGetDictionary(dictionary, "hangarPlaneScale"));
				this.ParserIntVector3Dic(this.planeDisplayPositionDic, DataUtil.TryGetDictionary(dictionary, "planeDisplayPosition"));
				this.ParserIntVector3Dic(this.planeDisplayRotationDic, DataUtil.TryGetDictionary(dictionary, "planeDisplayRotation"));
				this.ParserIntVector3Dic(this.planeShadowDisplayPositionDic, DataUtil.TryGetDictionary(dictionary, "planeShadowDisplayPosition"));
				this.ParserIntVector3Dic(this.planeEngineFlamePositionDic, DataUtil.TryGetDictionary(dictionary, "planeEngineFlamePosition"));
				this.ParserIntVector3Dic(this.planeEngineFlameScaleDic, DataUtil.TryGetDictionary(dictionary, "planeEngineFlameScale"));

				// The hangar and airport shadow sections are read under keys that end in
				// "Dic_Hangar" and "Dic_Airport". The other sections use plain names.
				this.ParserIntVector3Dic(this.planeShadowPositionDic_Hangar, DataUtil.TryGetDictionary(dictionary, "planeShadowPositionDic_Hangar"));
				this.ParseIntFloatDic(this.planeShadowScaleDic_Hangar, DataUtil.TryGetDictionary(dictionary, "planeShadowScaleDic_Hangar"));

				this.ParserIntVector3Dic(this.planeShadowPositionDic_Airport, DataUtil.TryGetDictionary(dictionary, "planeShadowPositionDic_Airport"));
				this.ParseIntFloatDic(this.planeShadowScaleDic_Airport, DataUtil.TryGetDictionary(dictionary, "planeShadowScaleDic_Airport"));
				this.ParserIntVector3Dic(this.planeDisplayPositionDic_Airport, DataUtil.TryGetDictionary(dictionary, "planeDisplayPositionDic_Airport"));
			}
		}

		/// <summary>
		/// Keys that aren't integers are skipped without notice. Keys that parse to the same int,
		/// such as "1" and "01", overwrite each other, and the later one in enumeration order wins.
		/// Each value is turned into text with ToString before ParseVector3 reads it.
		/// </summary>
		private void ParserIntVector3Dic(Dictionary<int, Vector3> dataDic, Dictionary<string, object> rawDic)
		{
			dataDic.Clear();
			foreach (KeyValuePair<string, object> keyValuePair in rawDic)
			{
				int key = 0;
				if (int.TryParse(keyValuePair.Key, out key))
				{
					dataDic[key] = DataUtil.ParseVector3(keyValuePair.Value.ToString());
				}
			}
		}

		/// <summary>
		/// Uses the same key rules as ParserIntVector3Dic, and stores each value as its ToString
		/// text.
		/// </summary>
		private void ParseIntStringDic(Dictionary<int, string> dataDic, Dictionary<string, object> rawDic)
		{
			dataDic.Clear();
			foreach (KeyValuePair<string, object> keyValuePair in rawDic)
			{
				int key = 0;
				if (int.TryParse(keyValuePair.Key, out key))
				{
					dataDic[key] = keyValuePair.Value.ToString();
				}
			}
		}

		/// <summary>
		/// Uses the same key rules as ParserIntVector3Dic, and converts each value from its text
		/// with DataUtil.ParseFloat.
		/// </summary>
		private void ParseIntFloatDic(Dictionary<int, float> dataDic, Dictionary<string, object> rawDic)
		{
			dataDic.Clear();
			foreach (KeyValuePair<string, object> keyValuePair in rawDic)
			{
				int key = 0;
				if (int.TryParse(keyValuePair.Key, out key))
				{
					dataDic[key] = DataUtil.ParseFloat(keyValuePair.Value.ToString());
				}
			}
		}

		/// <summary>
		/// Entries whose value isn't a JSON object are skipped. Each nested object becomes a new
		/// string map, with its values stored as their ToString text.
		/// </summary>
		private void ParseMissilePrefab(Dictionary<string, object> dict)
		{
			this.missilePrefabDic.Clear();
			foreach (KeyValuePair<string, object> keyValuePair in dict)
			{
				if (keyValuePair.Value is Dictionary<string, object>)
				{
					Dictionary<string, object> dictionary = (Dictionary<string, object>)keyValuePair.Value;
					Dictionary<string, string> dictionary2 = new Dictionary<string, string>();
					foreach (KeyValuePair<string, object> keyValuePair2 in dictionary)
					{
						dictionary2[keyValuePair2.Key] = keyValuePair2.Value.ToString();
					}
					this.missilePrefabDic[keyValuePair.Key] = dictionary2;
				}
			}
		}

		/// <summary>
		/// Falls back to the prefab name, which itself falls back to "A10". A plane missing from
		/// both tables therefore gets "A10".
		/// </summary>
		public string GetPlaneShadowTexture(int planeId)
		{
			string text = string.Empty;
			if (this.planeShadowbDic.ContainsKey(planeId))
			{
				text = this.planeShadowbDic[planeId];
			}
			else
			{
				text = this.GetPlanePrefabName(planeId);
			}

			return text;
		}

		/// <summary>
		/// An unknown id gets the fixed name "A10" instead of null. The texture and material
		/// lookups below use the same fallback but are keyed by coat id.
		/// </summary>
		public string GetPlanePrefabName(int planeId)
		{
			string result;
			if (!this.planePrefabDic.TryGetValue(planeId, out result))
			{
				result = "A10";
			}
			return result;
		}

		public string GetPlaneTextureName(int coatId)
		{
			string result;
			if (!this.planeTextureDic.TryGetValue(coatId, out result))
			{
				result = "A10";
			}
			return result;
		}

		public string GetPlaneMaterialName(int coatId)
		{
			string result;
			if (!this.planeMaterialDic.TryGetValue(coatId, out result))
			{
				result = "A10";
			}
			return result;
		}

		/// <summary>
		/// Returns missileName unchanged when the prefab has no override table or its table lacks
		/// that missile, so a missing override just yields the input name.
		/// </summary>
		public string GetMissilePrefabNameWithPlanePrefabName(string planePrefabName, string missileName)
		{
			string text = missileName;
			Dictionary<string, string> dictionary = null;
			if (this.missilePrefabDic.TryGetValue(planePrefabName, out dictionary) && dictionary.ContainsKey(missileName))
			{
				text = dictionary[missileName];
			}
			return text;
		}

		/// <summary>
		/// Returns the same result as GetMissilePrefabNameWithPlanePrefabName. An unknown plane id
		/// resolves to the "A10" prefab name, so any overrides configured under "A10" apply to it.
		/// </summary>
		public string GetMissilePrefabPathWithPlaneName(int planeId, string missileName)
		{
			string planePrefabName = this.GetPlanePrefabName(planeId);
			string missilePrefabNameWithPlanePrefabName = this.GetMissilePrefabNameWithPlanePrefabName(planePrefabName, missileName);
			return missilePrefabNameWithPlanePrefabName;
		}

		/// <summary>
		/// Returns null when the weapon id isn't configured, because TryGetValue leaves the string
		/// at its default.
		/// </summary>
		public string GetWeaponId2Name(int weaponId)
		{
			string result;
			if (!this.weaponNameDic.TryGetValue(weaponId, out result))
			{
			}
			return result;
		}

		public Vector3 GetPlaneDisplayPosition(int planeId)
		{
			return this.GetValueFromIntVector3Dic(this.planeDisplayPositionDic, planeId, 0);
		}

		public Vector3 GetPlaneDisplayPosition_Airport(int planeId)
		{
			return this.GetValueFromIntVector3Dic(this.planeDisplayPositionDic_Airport, planeId, 0);
		}

		public Vector3 GetPlaneDisplayRotation(int planeId)
		{
			return this.GetValueFromIntVector3Dic(this.planeDisplayRotationDic, planeId, 0);
		}

		/// <summary>
		/// Adds the key-0 base offset to the plane's own offset. For example, a base of (0, 1, 0)
		/// and a plane entry of (2, 0, 0) give (2, 1, 0). A plane without an entry gets only the
		/// base, or Vector3.zero if there is no base either.
		/// </summary>
		public Vector3 GetPlaneShadowDisplayPosition(int planeId)
		{
			Vector3 a = Vector3.zero;
			if (!this.planeShadowDisplayPositionDic.TryGetValue(0, out a))
			{
				a = Vector3.zero;
			}

			Vector3 b = Vector3.zero;
			if (this.planeShadowDisplayPositionDic.TryGetValue(planeId, out b))
			{
				return a + b;
			}

			return a;
		}

		/// <summary>
		/// A configured value s gives the uniform scale (s, s, s), so 0.5 gives (0.5, 0.5, 0.5). A
		/// missing id gets Vector3.one rather than zero.
		/// </summary>
		public Vector3 GetPlaneShadowDisplayScale(int planeId)
		{
			float num = 0f;
			if (this.planeShadowDisplayScaleDic.TryGetValue(planeId, out num))
			{
				return Vector3.one * num;
			}
			return Vector3.one;
		}

		public Vector3 GetPlaneShadowPosition_Hangar(int planeId)
		{
			return this.GetValueFromIntVector3Dic(this.planeShadowPositionDic_Hangar, planeId, 0);
		}

		public float GetPlaneShadowScale_Hangar(int planeId)
		{
			return this.GetValueFromIntFloatDic(this.planeShadowScaleDic_Hangar, planeId, 0);
		}

		public Vector3 GetPlaneShadowPosition_Airport(int planeId)
		{
			return this.GetValueFromIntVector3Dic(this.planeShadowPositionDic_Airport, planeId, 0);
		}

		public float GetPlaneShadowScale_Airport(int planeId)
		{
			return this.GetValueFromIntFloatDic(this.planeShadowScaleDic_Airport, planeId, 0);
		}

		/// <summary>
		/// When neither this plane nor key 0 has an entry, the result is Vector3.one, even though
		/// this value is a position.
		/// </summary>
		public Vector3 GetPlaneEngineFlamePosition(int planeId)
		{
			return this.GetValueFromIntVector3Dic(this.planeEngineFlamePositionDic, planeId, 0);
		}

		public Vector3 GetPlaneEngineFlameScale(int planeId)
		{
			return this.GetValueFromIntVector3Dic(this.planeEngineFlameScaleDic, planeId, 0);
		}

		public float GetHangarPlaneScale(int planeId)
		{
			return this.GetValueFromIntFloatDic(this.hangarPlaneScaleDic, planeId, 0);
		}

		public float GetAirportPlaneScale(int planeId)
		{
			return this.GetValueFromIntFloatDic(this.airportPlaneScaleDic, planeId, 0);
		}

		/// <summary>
		/// Tries key, then defaultKey, then returns Vector3.one. For example, with entries only for
		/// 0 and 3: key 3 returns its own value, and key 7 returns entry 0. Without entry 0, key 7
		/// returns (1, 1, 1). The key != defaultKey check only skips a second lookup that would
		/// miss again.
		/// </summary>
		private Vector3 GetValueFromIntVector3Dic(Dictionary<int, Vector3> dataDic, int key, int defaultKey)
		{
			Vector3 result = Vector3.one;
			if (dataDic.ContainsKey(key))
			{
				result = dataDic[key];
			}
			else if (key != defaultKey && dataDic.ContainsKey(defaultKey))
			{
				result = dataDic[defaultKey];
			}
			return result;
		}

		/// <summary>
		/// Uses the same lookup order as the Vector3 version, but the last fallback is 0. A scale
		/// getter for an unknown plane with no key-0 entry therefore returns 0.
		/// </summary>
		private float GetValueFromIntFloatDic(Dictionary<int, float> dataDic, int key, int defaultKey)
		{
			float result = 0f;
			if (dataDic.ContainsKey(key))
			{
				result = dataDic[key];
			}
			else if (key != defaultKey && dataDic.ContainsKey(defaultKey))
			{
				result = dataDic[defaultKey];
			}
			return result;
		}
	}
}
