/*
 * Saves and restores the public fields of a BaseParams subclass as a flat JSON object keyed by
 * field name, using reflection and MiniJSON. ToJson and FromJson walk the same field list and
 * handle the same set of types, so a value written by one is read back by the other. Ints and
 * floats, plain or obscured, travel as strings, vectors as their "(x, y, z)" text, and
 * AnimationCurves as lists of keyframe objects. Obscured values are cast to their plain type on
 * write and cast back on read.
 */
using System;
using MiniJSON;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using ObscuredTypes;
using UnityEngine;

public abstract class BaseParams
{
    protected BaseParams() { }

    /// <summary>
    /// Builds one entry per public field of the runtime type, so fields declared in the subclass
    /// are included. Type checks compare exactly, so a field of any other type logs an error and is
    /// still added, with a null value.
    /// </summary>
    public string ToJson()
    {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        FieldInfo[] fields = this.GetType().GetFields();
        foreach (FieldInfo field in fields)
        {
            string key = field.Name;
            object value = null;
            if(field.FieldType == typeof(AnimationCurve))
            {
                value = CurveToList((AnimationCurve)field.GetValue(this));
            }
            else if(field.FieldType == typeof(Vector3))
            {
                // F7 keeps seven decimals per component, e.g. (1, 2, 3) becomes "(1.0000000,
                // 2.0000000, 3.0000000)", the form StringToVector3 splits back apart.
                value = ((Vector3)field.GetValue(this)).ToString("F7");
            }
            else if (field.FieldType == typeof(Vector2))
            {
                value = ((Vector2)field.GetValue(this)).ToString("F7");
            }
            else if(field.FieldType == typeof(int))
            {
                // Ints are stored as JSON strings, not numbers.
                value = field.GetValue(this).ToString();
            }
            else if(field.FieldType == typeof(float))
            {
                // Invariant culture keeps the decimal separator a dot, matching the invariant
                // parse in FromJson.
                value = ((float)field.GetValue(this)).ToString(CultureInfo.InvariantCulture);
            }
            else if (field.FieldType == typeof(ObscuredFloat))
            {
                value = ((float)(ObscuredFloat)field.GetValue(this)).ToString(CultureInfo.InvariantCulture);
            }
            else if (field.FieldType == typeof(ObscuredInt))
            {
                value = ((int)(ObscuredInt)field.GetValue(this)).ToString();
            }
            else if (field.FieldType == typeof(ObscuredVector2))
            {
                value = ((Vector2)(ObscuredVector2)field.GetValue(this)).ToString("F7");
            }
            else if (field.FieldType == typeof(ObscuredVector3))
            {
                value = ((Vector3)(ObscuredVector3)field.GetValue(this)).ToString("F7");
            }
            else
            {
                Debug.LogError("not support type [" + key + "] : " + field.FieldType);
            }
            dict.Add(key, value);
        }

        string json = Json.Serialize(dict);
        return json;
    }

    /// <summary>
    /// Only fields whose names appear as keys are overwritten; other fields keep their current
    /// values. Input that does not deserialize to a JSON object leaves every field unchanged.
    /// </summary>
    public void FromJson(string json) {
        Dictionary<string, object> dict = Json.Deserialize(json) as Dictionary<string, object>;
        if(dict != null)
        {
            FieldInfo[] fields = this.GetType().GetFields();
            foreach (FieldInfo field in fields)
            {
                string key = field.Name;
                if (dict.ContainsKey(key))
                {
                    if (field.FieldType == typeof(AnimationCurve))
                    {
                        field.SetValue(this, CurveFromList(dict[key]));
                    }
                    else if (field.FieldType == typeof(Vector3))
                    {
                        field.SetValue(this, StringToVector3(dict[key].ToString()));
                    }
                    else if (field.FieldType == typeof(Vector2))
                    {
                        field.SetValue(this, StringToVector2(dict[key].ToString()));
                    }
                    else if (field.FieldType == typeof(int))
                    {
                        field.SetValue(this, int.Parse(dict[key].ToString()));
                    }
                    else if (field.FieldType == typeof(float))
                    {
                        field.SetValue(this, float.Parse(dict[key].ToString(), CultureInfo.InvariantCulture));
                    }
                    else if (field.FieldType == typeof(ObscuredInt))
                    {
                        field.SetValue(this,(ObscuredInt)int.Parse(dict[key].ToString()));
                    }
                    else if (field.FieldType == typeof(ObscuredFloat))
                    {
                        field.SetValue(this, (ObscuredFloat)float.Parse(dict[key].ToString(), CultureInfo.InvariantCulture));
                    }
                    else if (field.FieldType == typeof(ObscuredVector2))
                    {
                        field.SetValue(this, (ObscuredVector2)StringToVector2(dict[key].ToString()));
                    }
                    else if (field.FieldType == typeof(ObscuredVector3))
                    {
                        field.SetValue(this, (ObscuredVector3)StringToVector3(dict[key].ToString()));
                    }
                    else
                    {
                        Debug.LogError("not support type [" + key + "] : " + field.FieldType);
                    }
                }
                
            }
        }
    }

    private List<object> CurveToList(AnimationCurve curve)
    {
        List<object> list = new List<object>();
        for(int i = 0; i < curve.keys.Length; i++)
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("time", curve[i].time);
            dict.Add("value", curve[i].value);
            // JSON has no literal for infinity, so an infinite tangent is written as a string
            // instead of a number.
            if (float.IsInfinity(curve[i].inTangent))
            {
                dict.Add("inTangent", "Infinity");
            }
            else
            {
                dict.Add("inTangent", curve[i].inTangent);
            }
            if (float.IsInfinity(curve[i].outTangent))
            {
                dict.Add("outTangent", "Infinity");
            }
            else
            {
                dict.Add("outTangent", curve[i].outTangent);
            }

            list.Add(dict);
        }
        return list;
    }

    /// <summary>
    /// Rebuilds a curve from the list CurveToList produces; an argument that is not a list gives an
    /// empty curve. Each field goes through TryParse, and a keyframe with any field that fails to
    /// parse is skipped with continue, while the remaining keyframes are still added.
    /// </summary>
    public AnimationCurve CurveFromList(object obj)
    {
        List<object> list = obj as List<object>;
        AnimationCurve curve = new AnimationCurve();
        if(list != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                Dictionary<string, object> dict = list[i] as Dictionary<string, object>;
                float time;
                if (!float.TryParse(dict["time"].ToString(), out time))
                {
                    continue;
                }
                float value;
                if (!float.TryParse(dict["value"].ToString(), out value))
                {
                    continue;
                }
                float outTangent;
                if (!float.TryParse(dict["outTangent"].ToString(), out outTangent))
                {
                    continue;
                }

                float inTangent;
                if (!float.TryParse(dict["inTangent"].ToString(), out inTangent))
                {
                    continue;
                }

                // Keyframe takes inTangent before outTangent, whatever order they were parsed in.
                Keyframe key = new Keyframe(time, value, inTangent, outTangent);
                curve.AddKey(key);
            }
        }
        return curve;
    }

    /// <summary>
    /// Strips parentheses only when the text starts with one, then splits on commas; float.Parse
    /// accepts the space left after each comma. Example: "(1.5, 2, 3)" becomes "1.5, 2, 3" and then
    /// 1.5, 2 and 3. Text without parentheses, such as "1,2,3", parses the same way.
    /// </summary>
    private Vector3 StringToVector3(string valStr)
    {
        if(valStr[0] == '(')
        {
            valStr = valStr.Trim(new char[] { '(', ')' });
        }
        string[] valStrs = valStr.Split(',');
        return new Vector3(float.Parse(valStrs[0], CultureInfo.InvariantCulture), float.Parse(valStrs[1], CultureInfo.InvariantCulture), float.Parse(valStrs[2], CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Same parsing as StringToVector3 with two components; anything after the second comma is
    /// ignored.
    /// </summary>
    private Vector2 StringToVector2(string valStr)
    {
        if (valStr[0] == '(')
        {
            valStr = valStr.Trim(new char[] { '(', ')' });
        }
        string[] valStrs = valStr.Split(',');
        return new Vector2(float.Parse(valStrs[0], CultureInfo.InvariantCulture), float.Parse(valStrs[1], CultureInfo.InvariantCulture));
    }
}

/// <summary>
/// Each default curve has keys at (0, 0) and (1, 1) with tangent 1 on the inner side of both keys,
/// which makes it a straight line from 0 to 1.
/// </summary>
[Serializable]
public class ClimboutArgs : BaseParams
{
    public float totalTime = 4.52f;

    public float rootAngleX = 70;
    public AnimationCurve rootAngleX_Curve = new AnimationCurve(new Keyframe(0, 0, 0f, 1f), new Keyframe(1, 1, 1f, 0f));

    public float cameraAngleX = 10;
    public AnimationCurve cameraAngleX_Curve = new AnimationCurve(new Keyframe(0, 0, 0f, 1f), new Keyframe(1, 1, 1f, 0f));

    public float aeroCameraOffsetZ = -10;
    public AnimationCurve aeroCameraOffsetZ_Curve = new AnimationCurve(new Keyframe(0, 0, 0f, 1f), new Keyframe(1, 1, 1f, 0f));

    public float aeroCameraOffsetY = -2;
    public AnimationCurve aeroCameraOffsetY_Curve = new AnimationCurve(new Keyframe(0, 0, 0f, 1f), new Keyframe(1, 1, 1f, 0f));

    public float aeroCameraPosFollowSpeed = 2;
    public float aeroCameraRotFollowSpeed = 2;
 
    [Header("无效")]
    public AnimationCurve cameraAeroRatation_Curve = new AnimationCurve(new Keyframe(0, 0, 0f, 1f), new Keyframe(1, 1, 1f, 0f));

    /// <summary>
    /// Replaces totalTime, including its 4.52 default, with a value that falls linearly from 1 as
    /// agility rises. Agility 36 gives 1, 46 gives 1 - 0.5 x 0.23 = 0.885, and 56 gives 0.77, which
    /// covers the 36 to 56 range of FlyController.agility. Values outside that range extend the
    /// line, e.g. 76 gives 0.54.
    /// </summary>
    public void ResetArgsByAgility(float agility)
    {
        this.totalTime = 1f - ((agility -36) / (20)) * 0.23f;
    }
}
