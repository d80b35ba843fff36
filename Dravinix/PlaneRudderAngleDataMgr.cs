/*
 * Loads a global speedDownEffect flag from a JSON config, plus four sub-tables of rudder data for
 * each plane name, keyed QTail, Tail, VTail and Wing.
 */
using MiniJSON;
using System.Collections.Generic;
using UnityEngine.UI;

public class PlaneRudderAngleDataMgr : DataMgrSingleton<PlaneRudderAngleDataMgr>
{
    public bool speedDownEffect;
    public Dictionary<string, Dictionary<string, Dictionary<string, object>>> planeAngles = new Dictionary<string, Dictionary<string, Dictionary<string, object>>>();

    protected override void LoadConfig()
    {
        this.LoadRudderAngle();
    }

    private void LoadRudderAngle()
    {
        planeAngles.Clear();
        string jsonData = ConfigDataHelper.ReadFileContent("planeRudderAngle");
        var data = Json.Deserialize(jsonData) as Dictionary<string, object>;

        // The value must stringify to a bool; a missing key or non-bool text throws.
        speedDownEffect = bool.Parse(data["speedDownEffect"].ToString());

        var planeAngle = data["planeRudderAngle"] as Dictionary<string, object>;

        foreach (KeyValuePair<string, object> item in planeAngle)
        {
            var values = item.Value as Dictionary<string, object>;
            var QTail = values["QTail"] as Dictionary<string, object>;
            var Tail = values["Tail"] as Dictionary<string, object>;
            var VTail = values["VTail"] as Dictionary<string, object>;
            var Wing = values["Wing"] as Dictionary<string, object>;
            // Each plane entry must contain all four keys or the indexer throws. A value that
            // isn't an object becomes null through the as casts. The Clear at the start lets a
            // reload rebuild the table without duplicate keys.
            planeAngles.Add(item.Key, new Dictionary<string, Dictionary<string, object>>() { { "QTail", QTail }, { "Tail", Tail }, { "VTail", VTail }, { "Wing", Wing } });
        }
    }
}
