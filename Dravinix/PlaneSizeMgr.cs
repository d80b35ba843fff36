/*
 * Looks up a plane's bounding size in the "planeSize" JSON, which maps prefab names to "x|y|z"
 * strings. GetSize first turns a plane code into a prefab name through PlayerPlanePrefabDataMgr,
 * then falls back to DefaultSize (10, 3, 18) when no entry exists.
 */
using System.Collections.Generic;
using System.Globalization;
using MyDebug;
using UnityEngine;
using Debug = MyDebug.Debug;
using Hashtable = System.Collections.Hashtable;

public class PlaneSizeMgr : DataMgrSingleton<PlaneSizeMgr>
{
    private Dictionary<string, Vector3> dataDic = new Dictionary<string, Vector3>();
    private static readonly Vector3 DefaultSize = new Vector3(10, 3, 18);

    protected override void LoadConfig()
    {
        dataDic.Clear();
        string jsonData = ConfigDataHelper.ReadFileContent("planeSize");
        Dictionary<string, object> dict = MiniJSON.Json.Deserialize(jsonData) as Dictionary<string, object>;
        foreach (var kv in dict)
        {
            string key = kv.Key;
            string valueString = kv.Value.ToString();
            string[] values = valueString.Split('|');
            // Example: "12|4|20" gives Vector3(12, 4, 20); fewer than three parts throws, and so
            // does a non-object root, since dict is then null.
            Vector3 value = new Vector3(float.Parse(values[0], CultureInfo.InvariantCulture), float.Parse(values[1], CultureInfo.InvariantCulture), float.Parse(values[2], CultureInfo.InvariantCulture));
            dataDic[key] = value;
        }
    }

    public Vector3 GetSize(string planeCode)
    {
        // Codes with no prefab mapping come back unchanged and are looked up directly.
        string planePrefabName = DataMgrSingleton<PlayerPlanePrefabDataMgr>.Inst.GetPlanePrefabName(planeCode);
        if (dataDic.ContainsKey(planePrefabName))
        {
            return dataDic[planePrefabName];
        }
        return DefaultSize;
    }

    public void TestData()
    {
        List<string> planeList = DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPlaneList();
        foreach (string planeName in planeList)
        {
            Debug.Log(planeName + "  :" + GetSize(planeName));
        }
    }
}
