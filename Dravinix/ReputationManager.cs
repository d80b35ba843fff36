/*
 * Holds a reputation score in an XInt and a delivery time loaded from a JSON record with the keys
 * time and value. The raw value is stored unclamped but is always read back within 0 to 100, so
 * setting 150 reads as 100.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReputationManager : Singleton<ReputationManager> {
    public int DeliverTime;

    private XInt __reputationValue = new XInt(0);
    public int ReputationValue
    {
        get {
            return Mathf.Clamp(__reputationValue.Value, 0, 100);
        }
        set {
           __reputationValue.Value = value; 
        }
    }

    /// <summary>
    /// JSON that does not parse to an object is ignored, while a missing key or non-integer text
    /// throws.
    /// </summary>
    public void LoadRecord(string json)
    {
        Dictionary<string, object> record = MiniJSON.Json.Deserialize(json) as Dictionary<string, object>;
        if (record != null)
        {
            DeliverTime = int.Parse(record["time"].ToString());
            ReputationValue = int.Parse(record["value"].ToString());
        }
    }
}
