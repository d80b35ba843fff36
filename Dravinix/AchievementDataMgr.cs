/*
 * Loads the achievementData config into lists of achievements grouped by unlock type, then answers
 * lookups by id by scanning every group. LoadConfig fills AchievementData and the two lookup
 * methods only read it, so a lookup made before loading sees an empty table.
 */
using System.Collections.Generic;
using MiniJSON;
public class AchievementDataMgr : DataMgrSingleton<AchievementDataMgr> {
	/// <summary>
	/// Each JSON entry goes into exactly one list, under its own type, and ids are unique because
	/// they come from the JSON object's keys.
	/// </summary>
	public Dictionary<AchievementUnlockType, List<Achievement>> AchievementData = new Dictionary<AchievementUnlockType, List<Achievement>>();

	protected override void LoadConfig ()
	{
		string text = ConfigDataHelper.ReadFileContent ("achievementData");
		Dictionary<string, object> dictionary = Json.Deserialize (text) as Dictionary<string, object>;
		// If the text does not parse to a JSON object, the previous table stays untouched, because
		// the table is cleared only after a successful parse.
		if (dictionary != null) {
			this.AchievementData.Clear ();
			using (Dictionary<string, object>.Enumerator enumerator = dictionary.GetEnumerator ()) {
				while (enumerator.MoveNext ()) {
					KeyValuePair<string, object> pair = enumerator.Current;
					Achievement achievement = new Achievement ();
					achievement.id = pair.Key;
					Dictionary<string, object> dictionary2 = pair.Value as Dictionary<string, object>;
					// A missing field throws KeyNotFoundException, an unknown type name throws
					// ArgumentException, and a non-numeric condition or reward throws
					// FormatException, so the load stops partway with the table half filled.
					achievement.type = (AchievementUnlockType)System.Enum.Parse (typeof(AchievementUnlockType), dictionary2 ["type"].ToString ());
					achievement.condition = int.Parse (dictionary2 ["condition"].ToString ());
					achievement.reward = int.Parse (dictionary2 ["reward"].ToString ());
					if (this.AchievementData.ContainsKey (achievement.type)) {
						this.AchievementData [achievement.type].Add (achievement);
					} else {
						this.AchievementData.Add (achievement.type, new List<Achievement> {
							achievement
						});
					}
				}
			}
		}
	}

	public Achievement GetAchievement (string id)
	{
		bool flag = false;
		// When no id matches, the caller gets this fresh default Achievement instead of null.
		Achievement result = new Achievement ();
		using (Dictionary<AchievementUnlockType, List<Achievement>>.Enumerator enumerator = this.AchievementData.GetEnumerator ()) {
			while (enumerator.MoveNext ()) {
				KeyValuePair<AchievementUnlockType, List<Achievement>> pair = enumerator.Current;
				foreach (Achievement current in pair.Value) {
					if (current.id == id) {
						result = current;
						flag = true;
						break;
					}
				}
				if (flag) {
					break;
				}
			}
		}
		return result;
	}

	public bool IsValidAchID (string id)
	{
		bool result = false;
		using (Dictionary<AchievementUnlockType, List<Achievement>>.Enumerator enumerator = this.AchievementData.GetEnumerator ()) {
			while (enumerator.MoveNext ()) {
				KeyValuePair<AchievementUnlockType, List<Achievement>> pair = enumerator.Current;
				foreach (Achievement current in pair.Value) {
					if (current.id == id) {
						result = true;
						break;
					}
				}
				if (result) {
					break;
				}
			}
		}
		return result;
	}
}
