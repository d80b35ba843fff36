/*
 * Reads a JSON text asset in Awake into a map from icon name to Vector2 size, converting each
 * value through its string form. GetIconSize returns Vector2.zero when parsing produced no
 * dictionary or the name is absent.
 */
using System.Collections.Generic;
using UnityEngine;

public class IconSizeDataManager : MonoSingleton<IconSizeDataManager> {
	public TextAsset textAsset;

	private Dictionary<string, Vector2> iconSieData;

	private void Awake() {
		Dictionary<string, object> dictionary = MiniJSON.Json.Deserialize(textAsset.text) as Dictionary<string, object>;
		if (dictionary != null) {
			iconSieData = new Dictionary<string, Vector2>(dictionary.Count);
			foreach (KeyValuePair<string, object> item in dictionary) {
				iconSieData.Add(item.Key, item.Value.ToString().ToVector2());
			}
		}
	}

	public Vector2 GetIconSize(string name) {
		if (iconSieData != null && iconSieData.ContainsKey(name)) {
			return iconSieData[name];
		}
		return Vector2.zero;
	}

	public override void Release() {
	}
}
