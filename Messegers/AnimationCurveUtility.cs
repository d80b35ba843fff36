/*
 * Turns a JSON list of keyframes into a Unity AnimationCurve: each element of the keys array
 * becomes one Keyframe, in array order, and Get reads its four fields.
 */
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

public static class AnimationCurveUtility
{
    /// <summary>
    /// A curve from {"keys":[{"time":0,"value":0,"inTangent":0,"outTangent":0}, ...]}; a missing
    /// tangent is 0.
    /// </summary>
    public static AnimationCurve FromJson(string json)
    {
        var keys = new List<Keyframe>();
        using (var doc = JsonDocument.Parse(json))
        {
            foreach (var key in doc.RootElement.GetProperty("keys").EnumerateArray())
            {
                keys.Add(new Keyframe(Get(key, "time"), Get(key, "value"), Get(key, "inTangent"), Get(key, "outTangent")));
            }
        }
        return new AnimationCurve(keys.ToArray());
    }

    static float Get(JsonElement key, string name)
    {
        JsonElement value;
        // An absent field gives 0, while a field that is present but not a number makes GetSingle
        // throw.
        return key.TryGetProperty(name, out value) ? value.GetSingle() : 0f;
    }
}
