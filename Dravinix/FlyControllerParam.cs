using System;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

/// <summary>
/// Flight control tuning from the "flycontrolparam" file, in the form UpdateParam writes it:
/// curves as lists of keys (time, value, inTangent, outTangent), vectors as "(x, y, z)" text,
/// numbers as numbers. The helpers copy one entry into a field when the table has it.
/// </summary>
public class FlyControllerParam : DataMgrSingleton<FlyControllerParam>
{
    private Dictionary<string, object> table;

    protected override void LoadConfig()
    {
        table = Json.Deserialize(ConfigDataHelper.ReadFileContent("flycontrolparam")) as Dictionary<string, object>;
    }

    /// <summary>
    /// Sets every curve, number and vector field of the controller that the table names.
    /// </summary>
    public void UpdateParams(PlayerControl5 control, float rotateSpeed)
    {
        if (table == null)
            return;
        foreach (var field in typeof(PlayerControl5).GetFields())
        {
            if (!table.ContainsKey(field.Name))
                continue;
            object value = field.GetValue(control);
            if (field.FieldType == typeof(AnimationCurve))
            {
                var curve = (AnimationCurve)value;
                UpdateCurveFromDic(table, field.Name, ref curve);
                value = curve;
            }
            else if (field.FieldType == typeof(float))
                value = Convert.ToSingle(table[field.Name]);
            else if (field.FieldType == typeof(int))
                value = Convert.ToInt32(table[field.Name]);
            else if (field.FieldType == typeof(Vector3))
                value = Utils.StringToVector3(table[field.Name].ToString());
            field.SetValue(control, value);
        }
    }

    public static void UpdateCurveFromDic(Dictionary<string, object> dic, string key, ref AnimationCurve curve)
    {
        var keys = dic != null && dic.ContainsKey(key) ? dic[key] as List<object> : null;
        if (keys == null)
            return;
        var frames = new Keyframe[keys.Count];
        for (int i = 0; i < keys.Count; i++)
        {
            var point = (Dictionary<string, object>)keys[i];
            frames[i] = new Keyframe(Convert.ToSingle(point["time"]), Convert.ToSingle(point["value"]),
                Convert.ToSingle(point["inTangent"]), Convert.ToSingle(point["outTangent"]));
        }
        curve = new AnimationCurve(frames);
    }

    public static void UpdateFloatFromDic(Dictionary<string, object> dic, string key, ref float value)
    {
        if (dic != null && dic.ContainsKey(key))
            value = Convert.ToSingle(dic[key]);
    }

    public static void UpdateIntFromDic(Dictionary<string, object> dic, string key, ref int value)
    {
        if (dic != null && dic.ContainsKey(key))
            value = Convert.ToInt32(dic[key]);
    }

    public static void UpdateVector3FromDic(Dictionary<string, object> dic, string key, ref Vector3 value)
    {
        if (dic != null && dic.ContainsKey(key))
            value = Utils.StringToVector3(dic[key].ToString());
    }
}
