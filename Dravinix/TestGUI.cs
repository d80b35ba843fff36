/*
 * Debug IMGUI panel. When it is toggled open, two selection grids pick a terrain and a plane, and
 * a change writes debug mode, the plane name and the terrain index into BeforeGameInfo. The
 * fixed-position buttons start a SmoothDamp sampling run, log the collected samples as JSON, and
 * send an AddVSPoint request through Client. A context menu logs the MD5 of s and the userID
 * parsed from a fixed JSON sample.
 */
using UnityEngine;
using MyDebug;
using MiniJSON;
using System.Collections.Generic;
using Debug = MyDebug.Debug;

public class TestGUI : MonoBehaviour
{
    int terrainIndex = 0;
    string[] terrainNames = new string[] { "HD", "HM", "HL", "XS", "HG", "HY" };
    int planeIndex = 0;
    string[] planeNames = new string[]  {"A10","F2","J10"};

    void Start()
    {
        // Replaces the built-in plane list with the names from PlaneEtcInfoMgr, so planeIndex
        // indexes that list.
        planeNames = DataMgrSingleton<PlaneEtcInfoMgr>.Inst.PlaneNames;
    }

    bool open;
    void OnGUI()
    {
        GUILayout.Space(200);
        open = GUILayout.Toggle(open, "Choose Plane");
        if (open)
        {
            terrainIndex = GUILayout.SelectionGrid(terrainIndex, terrainNames, 2, GUILayout.Width(1000f), GUILayout.Height(100f));
            planeIndex = GUILayout.SelectionGrid(planeIndex, planeNames, 6, GUILayout.Width(1000f), GUILayout.Height(100f));
            // GUI.changed also becomes true when the toggle above is clicked, so opening the panel
            // writes the current selection as well.
            if (GUI.changed)
            {
                MonoSingleton<BeforeGameInfo>.inst.isDebug = true;
                MonoSingleton<BeforeGameInfo>.inst.TestPlaneName = planeNames[planeIndex];
                // The grid index is cast straight to the enum, so the order of terrainNames must
                // match the order of TerrainNames.
                MonoSingleton<BeforeGameInfo>.inst.TerrainName = (TerrainNames)terrainIndex;
            }
        }

        //SmoothDaming测试
        if (GUI.Button(new Rect(100, 100, 100, 50), "calculate"))
        {
            calculate = true;
            values.Clear();
            time = 0;
            // The starting value sets the stop threshold that Update uses.
            initvalue = y;
        }

        if (GUI.Button(new Rect(100, 200, 100, 50), "calculate"))
        {
            Debug.Log(Json.Serialize(values));
        }

        if (GUI.Button(new Rect(100, 500, 100, 50), "AddVSPoint"))
        {
            Client.inst.Request("AddVSPoint");
        }
    }

    public string s = "100000000000000001";
    [ContextMenu("MD5")]
    public void MD5()
    {
        Debug.Log(Utils.Md5Sum(s));
        string str = "{\"status\":\"ok\",\"data\":{\"gender\":-1,\"languageCode\":\"zh\",\"userID\":\"100000000000000001\",\"userName\":\"player**@mail.example\",\"userState\":1,\"userTypeFlags\":\"0\",\"userValidStatus\":1},\"common\":{\"channel\":\"000054\",\"user_sdk\":\"huawei\",\"uid\":\"100000000000000001\",\"server_id\":\"1\"},\"ext\":\"\"}";
        Dictionary<string, object> dic = Json.Deserialize(str) as Dictionary<string, object>;
        Dictionary<string, object> _data = dic["data"] as Dictionary<string, object>;
        string userId = _data["userID"].ToString();
        Debug.Log(userId);
    }

    public float target = 1f;
    public float y;
    public float velocity;
    public float smoothTime = 1f;
    public bool calculate;
    public float percent = 0.1f;
    public float time;
    public float initvalue;
    Dictionary<float, float> values = new Dictionary<float, float>();

    void Update()
    {


        if (calculate)
        {
            // Sampling stops once y is within percent of the starting distance. Example: with
            // initvalue 0, target 1 and percent 0.1, it stops when |1 - y| ≤ 0.1.
            if (Mathf.Abs(target - y) > (target - initvalue) * percent)
            {
                y = Mathf.SmoothDamp(y, target, ref velocity, smoothTime);
                // Velocity is keyed by elapsed time; time advances after each sample, so the first
                // key is 0.
                values.Add(time, velocity);
                time += Time.deltaTime;
            }
            else
            {
                calculate = false;
            }
        }
    }
}
