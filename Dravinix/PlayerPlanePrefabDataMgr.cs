/*
 * Loads the "playerPlanePrefab" JSON into three lookup tables: plane code to prefab name, plane
 * prefab name to a missile-name map, and plane code to shadow texture. Each section is optional
 * and is skipped when it is missing or is not an object. Every getter returns its input name
 * unchanged when no mapping exists, so unmapped planes and missiles use their own names. Missile
 * lookups run in two steps: plane code to prefab name, then that prefab's missile map, and the
 * last step adds the resource folder prefix.
 */
using System.Collections.Generic;

public class PlayerPlanePrefabDataMgr : DataMgrSingleton<PlayerPlanePrefabDataMgr>
{
    private Dictionary<string, string> planePrefabDic = new Dictionary<string, string>();
    private Dictionary<string, Dictionary<string, string>> missilePrefabDic = new Dictionary<string, Dictionary<string, string>>();
    private Dictionary<string, string> planeShadowbDic = new Dictionary<string, string>();

    /// <summary>
    /// The three tables are cleared first so that a reload drops entries removed from the file; if
    /// the root is not an object, they stay empty.
    /// </summary>
    protected override void LoadConfig()
    {
        planePrefabDic.Clear();
        missilePrefabDic.Clear();
        planeShadowbDic.Clear();
        string jsonData = ConfigDataHelper.ReadFileContent("playerPlanePrefab");
        Dictionary<string, object> dict = MiniJSON.Json.Deserialize(jsonData) as Dictionary<string, object>;
        if (dict != null)
        {
            object planePrefab = null;
            if (dict.TryGetValue("planePrefab", out planePrefab))
            {
                if (planePrefab is Dictionary<string, object>)
                {
                    ParsePlanePrefab(planePrefab as Dictionary<string, object>);
                }
            }
            object missilePrefab = null;
            if (dict.TryGetValue("missilePrefab", out missilePrefab))
            {
                if (missilePrefab is Dictionary<string, object>)
                {
                    ParseMissilePrefab(missilePrefab as Dictionary<string, object>);
                }
            }
            object planeShadow = null;
            if (dict.TryGetValue("planeShadow", out planeShadow))
            {
                if (planeShadow is Dictionary<string, object>)
                {
                    ParsePlaneShadow(planeShadow as Dictionary<string, object>);
                }
            }
        }
    }

    private void ParsePlaneShadow(Dictionary<string, object> dict)
    {
        foreach (var kv in dict)
        {
            // Values are stored as their ToString text, so a JSON null here throws.
            planeShadowbDic[kv.Key] = kv.Value.ToString();
        }
    }

    private void ParsePlanePrefab(Dictionary<string, object> dict)
    {
        foreach (var kv in dict)
        {
            planePrefabDic[kv.Key] = kv.Value.ToString();
        }
    }

    private void ParseMissilePrefab(Dictionary<string, object> dict)
    {
        foreach (var kv in dict)
        {
            // Entries whose value is not an object are skipped, leaving that prefab with no
            // missile overrides.
            if (kv.Value is Dictionary<string, object>)
            {
                var value = kv.Value as Dictionary<string, object>;
                var temp = new Dictionary<string, string>();
                foreach (var sub in value)
                {
                    temp[sub.Key] = sub.Value.ToString();
                }
                missilePrefabDic[kv.Key] = temp;
            }
        }
    }

    public string GetPlaneShadowTexture(string planeCode)
    {
        string result = planeCode;
        if (planeShadowbDic.ContainsKey(planeCode))
        {
            result = planeShadowbDic[planeCode];
        }
        return result;
    }

    public string GetPlanePrefabName(string _planeName)
    {
        string result = _planeName;
        if (planePrefabDic.ContainsKey(_planeName))
        {
            result = planePrefabDic[_planeName];
        }
        return result;
    }

    /// <summary>
    /// Example: with {"P": {"M1": "M1b"}}, ("P", "M1") gives "M1b", while ("P", "M2") or an unknown
    /// prefab gives the missile name itself.
    /// </summary>
    public string GetMissilePrefabNameWithPlanePrefabName(string planePrefabName, string missileName)
    {
        string result = missileName;
        Dictionary<string, string> curPlaneProfabDic = null;
        if (missilePrefabDic.TryGetValue(planePrefabName, out curPlaneProfabDic))
        {
            if (curPlaneProfabDic.ContainsKey(missileName))
            {
                result = curPlaneProfabDic[missileName];
            }
        }
        return result;
    }

    public string GetMissilePrefabNameWithPlaneName(string planeName, string missileName)
    {
        string planePrefabName = GetPlanePrefabName(planeName);
        return GetMissilePrefabNameWithPlanePrefabName(planePrefabName, missileName);
    }

    public string GetMissilPrefabPathWithPlaneName(string planeName, string missileName)
    {
        string missilePerfabName = GetMissilePrefabNameWithPlaneName(planeName, missileName);

        // Example: a resolved name "M1b" gives "Prefabs/MissilePrefabs_LOD/M1b".
        return "Prefabs/MissilePrefabs_LOD/" + missilePerfabName;
    }
}
