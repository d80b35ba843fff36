/*
 * Gathers extension methods for the Unity side of the program: debug text for engine objects, and
 * parsing of comma-separated strings into vectors, colours and quaternions. It also holds
 * transform setters that return the transform so calls chain, and typed reads from loosely typed
 * dictionaries. ConvertToBaseType ties several of these together, routing a value by its target
 * type either to the string parsers or to Convert. The parsers and most dictionary readers fall
 * back to zero, white, identity or the caller's default instead of throwing. The Play coroutine
 * must be started by a MonoBehaviour to advance frame by frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using System.Security.Cryptography;
using System.Linq;
using System.Text.RegularExpressions;

/// <summary>
/// 扩展类
/// </summary>
public static class Extensions
{
    /// <summary>
    /// Runs the action eagerly on each item in order. A null sequence throws, and a List changed
    /// during the loop throws from its enumerator.
    /// </summary>
    public static void ForEach<T>(this IEnumerable<T> ie, Action<T> action)
    {
        foreach (var i in ie)
        {
            action(i);
        }
    }

    /// <summary>
    /// Copies each pair of the second dictionary into the first, in place. A key already present is
    /// logged as a warning and overwritten only when replaceDuplicatekey is true; with false, the
    /// first dictionary keeps its value. The second dictionary is never changed.
    /// </summary>
    public static void Merge<T, V>(this Dictionary<T, V> dictionary, Dictionary<T, V> dictionary2, bool replaceDuplicatekey = true)
    {
        foreach (var i in dictionary2)
        {
            if (dictionary.ContainsKey(i.Key))
            {
                Debug.LogWarning("duplicate key : " + i.Key);

                if (replaceDuplicatekey)
                {
                    dictionary[i.Key] = i.Value;
                }
            }
            else
            {
                dictionary[i.Key] = i.Value;
            }
        }
    }

    public static string ToStringExt(this object origin)
    {
        // Dispatches on the runtime type so that a dictionary or list held as object still gets
        // its collection format. A type implementing both IDictionary and IList takes the
        // dictionary path because that test comes first.
        if (origin is IDictionary) return ToStringExt(origin as IDictionary);
        if (origin is IList) return ToStringExt(origin as IList);

        return ExtensionsHelper.ObjectToString(origin, 1);
    }

    public static string ToStringExt(this IDictionary origin)
    {
        return ExtensionsHelper.DictionaryToString(origin, false);
    }

    public static string ToStringExt(this IList origin)
    {
        return ExtensionsHelper.ListToString(origin, false);
    }

    public static string ToStringExt(this Transform origin)
    {
        // The comparison uses Unity's overloaded null check, so a destroyed Transform also prints
        // "null". The same holds for the other engine-object overloads below.
        if (origin != null)
        {
            return string.Format("name:{0}({1}), position:{2}, eulerAngles:{3}, localPosition:{4}, localEulerAngles:{5}, localScale:{6}", origin.name, origin.GetType(), origin.position, origin.eulerAngles, origin.localPosition, origin.localEulerAngles, origin.localScale);
        }

        return "null";
    }

    public static string ToStringExt(this RectTransform origin)
    {
        if (origin != null)
        {
            return string.Format("name:{0}({1}), position:{2}, eulerAngles:{3}, localPosition:{4}, localEulerAngles:{5}, localScale:{6}, anchorMax:{7}, anchorMin:{8}, offsetMax:{9}, offsetMin:{10}, sizeDelta:{11}", origin.name, origin.GetType(), origin.position, origin.eulerAngles, origin.localPosition, origin.localEulerAngles, origin.localScale, origin.anchorMax, origin.anchorMin, origin.offsetMax, origin.offsetMin, origin.sizeDelta);
        }

        return "null";
    }

    public static string ToStringExt(this GameObject origin)
    {
        if (origin != null)
        {
            // The layer is printed by name through LayerMask.LayerToName rather than as its index.
            return string.Format("name:{0}({1}), activeInHierarchy:{2}, activeSelf:{3}, tag:{4}, layer:{5}, isStatic:{6}, hideFlags:{7}", origin.name, origin.GetType(), origin.activeInHierarchy, origin.activeSelf, origin.tag, LayerMask.LayerToName(origin.layer), origin.isStatic, origin.hideFlags);
        }

        return "null";
    }

    public static string ToStringExt(this Camera origin)
    {
        if (origin != null)
        {
            return string.Format("name:{0}({1}), fieldOfView:{2}, nearClipPlane:{3}, farClipPlane:{4}, aspect:{5}, orthographic:{6}, orthographicSize:{7}, rect:{8}, pixelRect:{9}, pixelHeight:{10}, pixelWidth:{11}, cullingMask:{12}, depth:{13}, clearFlags:{14}", origin.name, origin.GetType(), origin.fieldOfView, origin.nearClipPlane, origin.farClipPlane, origin.aspect, origin.orthographic, origin.orthographicSize, origin.rect, origin.pixelRect, origin.pixelHeight, origin.pixelWidth, origin.cullingMask, origin.depth, origin.clearFlags);
        }

        return "null";
    }

    public static string ToStringExt(this Rigidbody origin)
    {
        if (origin != null)
        {
            return string.Format("name:{0}({1}), position:{2}, rotation:{3} mass:{4}, drag:{5}, angularDrag:{6}, velocity:{7}, angularVelocity:{8}, centerOfMass:{9}, freezeRotation:{10}, isKinematic:{11}, interpolation:{12}, useGravity:{13}, worldCenterOfMass:{14}, constraints:{15}, detectCollisions:{16},collisionDetectionMode:{17}", origin.name, origin.GetType(), origin.position, origin.rotation, origin.mass, origin.drag, origin.angularDrag, origin.velocity, origin.angularVelocity, origin.centerOfMass, origin.freezeRotation, origin.isKinematic, origin.interpolation, origin.useGravity, origin.worldCenterOfMass, origin.constraints, origin.detectCollisions, origin.collisionDetectionMode);
        }

        return "null";
    }

    /// <summary>
    /// Builds a JSON array with one object per keyframe, holding time, value, outTangent and
    /// inTangent only. An empty curve gives "[]".
    /// </summary>
    public static string ToJson(this AnimationCurve curve)
    {
        var js = new StringBuilder("[");

        for (int i = 0; i < curve.length; i++)
        {
            var keyframe = curve[i];

            // Doubled braces in the format produce literal braces. InvariantCulture keeps the
            // decimal point a dot in every locale, so 0.5 is never written as 0,5, which would
            // break the JSON.
            js.Append(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{{\"time\":{0},\"value\":{1},\"outTangent\":{2},\"inTangent\":{3}}}", keyframe.time, keyframe.value, keyframe.outTangent, keyframe.inTangent));

            // The comma is added only between items, so there is none after the last keyframe.
            if (i < curve.length - 1)
            {
                js.Append(",");
            }
        }

        js.Append("]");

        return js.ToString();
    }

    /// <summary>
    /// Coroutine that plays clipName and calls onComplete once after the clip ends. With
    /// useTimeScale false, it advances the clip by hand from real time, so it keeps moving while
    /// Time.timeScale is 0. Otherwise it lets the Animation component play the clip and polls
    /// isPlaying.
    /// </summary>
    public static IEnumerator Play(this Animation animation, string clipName, bool useTimeScale, Action onComplete)
    {
        // 使用realtime
        if (!useTimeScale)
        {
            // The state for clipName must exist, since its length, wrapMode and normalizedTime
            // drive the whole loop.
            var currState = animation[clipName];
            var isPlaying = true;
            var progressTime = 0.0f;
            animation.Play(clipName);
            var timeAtLastFrame = Time.realtimeSinceStartup;

            while (isPlaying)
            {
                var currTime = Time.realtimeSinceStartup; //取得当帧开始时间
                // Each pass measures the real seconds since the previous pass and samples the clip
                // at the accumulated point. For example, a 2 second clip after 0.5 s of real time
                // gets normalizedTime 0.25.
                var deltaTime = currTime - timeAtLastFrame; //求出本帧和上一帧相差的时间
                timeAtLastFrame = currTime; //重置“上一帧时间”
                progressTime += deltaTime;
                currState.normalizedTime = progressTime / currState.length;
                animation.Sample();

                if (progressTime >= currState.length)
                {
                    // Only WrapMode.Loop restarts at zero and keeps the coroutine running with no
                    // end. Every other wrap mode, including PingPong, stops after one length and
                    // reaches onComplete.
                    if (WrapMode.Loop != currState.wrapMode)
                    {
                        isPlaying = false;
                    }
                    else
                    {
                        progressTime = 0.0f;
                    }
                }

                yield return Yielders.EndOfFrame;
            }

            // Lets one more frame pass before the callback runs.
            yield return null;

            if (onComplete != null)
            {
                onComplete();
            }
        }
        else
        {
            animation.Play(clipName);

            while (animation.isPlaying)
            {
                yield return Yielders.EndOfFrame;
            }

            yield return null;

            if (onComplete != null)
            {
                onComplete();
            }
        }
    }

    public static bool IsTrue(this byte i)
    {
        // Only exactly 1 counts as true and only 0 as false, so a value such as 2 is neither.
        return i == 1;
    }

    public static bool IsFalse(this byte i)
    {
        return i == 0;
    }

    public static bool IsTrue(this int i)
    {
        return i == 1;
    }

    public static bool IsFalse(this int i)
    {
        return i == 0;
    }

    public static Vector4 ToVector4(this Quaternion value)
    {
        // Copies the components in x, y, z, w order. ToQuaternion(Vector4) reverses this, so a
        // round trip gives back the same quaternion.
        return new Vector4(value.x, value.y, value.z, value.w);
    }

    public static Quaternion ToQuaternion(this Vector4 value)
    {
        return new Quaternion(value.x, value.y, value.z, value.w);
    }

    // 1,2
    // (1,2)
    public static Vector2 ToVector2(this string str)
    {
        var value = Vector2.zero;

        if (string.IsNullOrEmpty(str))
        {
            return value;
        }

        try
        {
            // Parentheses are stripped only when they appear as a pair at both ends, which accepts
            // Vector2.ToString output such as "(1.0, 2.0)".
            if (str[0] == '(' && str[str.Length - 1] == ')')
            {
                str = str.Trim(new char[] { '(', ')' });
            }

            var splits = str.Split(',');

            // A string that does not split into exactly two parts leaves the zero vector. Each
            // part is parsed on its own, and a failed parse writes 0, so "1,x" gives (1, 0).
            // NumberStyles.Float allows the space after each comma.
            if (splits.Length == 2)
            {
                float.TryParse(splits[0], NumberStyles.Float, CultureInfo.InvariantCulture, out value.x);
                float.TryParse(splits[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value.y);
            }
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }

        return value;
    }

    public static Threshold ToThreshold(this string str)
    {
        // Parses the string as a Vector2 and converts it with Threshold's cast from Vector2, so
        // the same two-number format applies.
        return (Threshold)ToVector2(str);
    }

    // 1,2,3
    // (1,2,3)
    public static Vector3 ToVector3(this string str)
    {
        var value = Vector3.zero;

        if (string.IsNullOrEmpty(str))
        {
            return value;
        }

        try
        {
            if (str[0] == '(' && str[str.Length - 1] == ')')
            {
                str = str.Trim(new char[] { '(', ')' });
            }

            var splits = str.Split(',');

            // Needs exactly three parts; any other count gives the zero vector, and a part that
            // fails to parse becomes 0.
            if (splits.Length == 3)
            {
                float.TryParse(splits[0], NumberStyles.Float, CultureInfo.InvariantCulture, out value.x);
                float.TryParse(splits[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value.y);
                float.TryParse(splits[2], NumberStyles.Float, CultureInfo.InvariantCulture, out value.z);
            }
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }

        return value;
    }

    public static Vector4 ToVector4(this string str)
    {
        // Accepts x,y,z,w with or without parentheses. It needs exactly four parts, otherwise it
        // returns the zero vector.
        var value = Vector4.zero;

        if (string.IsNullOrEmpty(str))
        {
            return value;
        }

        try
        {
            if (str[0] == '(' && str[str.Length - 1] == ')')
            {
                str = str.Trim(new char[] { '(', ')' });
            }

            var splits = str.Split(',');

            if (splits.Length == 4)
            {
                float.TryParse(splits[0], NumberStyles.Float, CultureInfo.InvariantCulture, out value.x);
                float.TryParse(splits[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value.y);
                float.TryParse(splits[2], NumberStyles.Float, CultureInfo.InvariantCulture, out value.z);
                float.TryParse(splits[3], NumberStyles.Float, CultureInfo.InvariantCulture, out value.w);
            }
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }

        return value;
    }

    // 0~1,0~1,0~1,0~1
    // (0~1,0~1,0~1,0~1)
    public static Color ToColor(this string str)
    {
        // Starts from white rather than zero, so an empty string or a wrong part count gives
        // opaque white. A part that fails to parse still becomes 0, so "1,x,1,1" gives magenta.
        // Values are not clamped to 0..1.
        var value = Color.white;

        if (string.IsNullOrEmpty(str))
        {
            return value;
        }

        try
        {
            if (str[0] == '(' && str[str.Length - 1] == ')')
            {
                str = str.Trim(new char[] { '(', ')' });
            }

            var splits = str.Split(',');

            if (splits.Length == 4)
            {
                float.TryParse(splits[0], NumberStyles.Float, CultureInfo.InvariantCulture, out value.r);
                float.TryParse(splits[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value.g);
                float.TryParse(splits[2], NumberStyles.Float, CultureInfo.InvariantCulture, out value.b);
                float.TryParse(splits[3], NumberStyles.Float, CultureInfo.InvariantCulture, out value.a);
            }
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }

        return value;
    }

    // 0~255,0~255,0~255,0~255
    // (0~255,0~255,0~255,0~255)
    public static Color32 ToColor32(this string str)
    {
        var value = new Color32(255, 255, 255, 255);

        if (string.IsNullOrEmpty(str))
        {
            return value;
        }

        try
        {
            if (str[0] == '(' && str[str.Length - 1] == ')')
            {
                str = str.Trim(new char[] { '(', ')' });
            }

            var splits = str.Split(',');

            if (splits.Length == 4)
            {
                // byte.TryParse takes integers in the current culture, so "128" works, while "1.5"
                // or "300" fails and that channel becomes 0, not 255.
                byte.TryParse(splits[0], out value.r);
                byte.TryParse(splits[1], out value.g);
                byte.TryParse(splits[2], out value.b);
                byte.TryParse(splits[3], out value.a);
            }
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }

        return value;
    }

    public static Quaternion ToQuaternion(this string str)
    {
        // Falls back to identity for an empty string or a wrong part count. Parsed components are
        // stored as given, with no normalisation, and a part that fails to parse becomes 0.
        Quaternion vector4 = Quaternion.identity;

        if (string.IsNullOrEmpty(str))
        {
            return vector4;
        }

        try
        {
            if (str[0] == '(' && str[str.Length - 1] == ')')
            {
                str = str.Trim(new char[] { '(', ')' });
            }

            var splits = str.Split(',');

            if (splits.Length == 4)
            {
                float.TryParse(splits[0], NumberStyles.Float, CultureInfo.InvariantCulture, out vector4.x);
                float.TryParse(splits[1], NumberStyles.Float, CultureInfo.InvariantCulture, out vector4.y);
                float.TryParse(splits[2], NumberStyles.Float, CultureInfo.InvariantCulture, out vector4.z);
                float.TryParse(splits[3], NumberStyles.Float, CultureInfo.InvariantCulture, out vector4.w);
            }
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }

        return vector4;
    }

    public static Vector3[] GetCorner(this Bounds bounds)
    {
        // Every corner is built from min or max by adding or subtracting whole size components, so
        // each coordinate equals either min or max on its axis. For example, min (0,0,0) and max
        // (1,2,3) give corners[2] = (1,0,0) and corners[7] = (0,2,0).
        var corners = new Vector3[8];

        var min = bounds.min;
        var max = bounds.max;

        corners[0] = max; //front_up_right;
        corners[1] = min; //back_down_left;
        corners[2] = min + new Vector3(bounds.size.x, 0, 0); //back_down_right;
        corners[3] = min + new Vector3(0, 0, bounds.size.z); //back_up_left;
        corners[4] = min + new Vector3(bounds.size.x, 0, bounds.size.z); //back_up_right;
        corners[5] = max - new Vector3(bounds.size.x, 0, 0); //front_down_left;
        corners[6] = max - new Vector3(0, 0, bounds.size.z); //front_up_left;
        corners[7] = max - new Vector3(bounds.size.x, 0, bounds.size.z); //front_down_right;

        return corners;
    }

    public static void GetCorner(this Bounds bounds, Vector3[] corners)
    {
        // Uses the same corner order as the overload that returns an array, but fills an array the
        // caller provides, so nothing is allocated. The array must hold at least eight elements,
        // or an IndexOutOfRangeException is thrown.
        var min = bounds.min;
        var max = bounds.max;

        corners[0] = max; //front_up_right;
        corners[1] = min; //back_down_left;
        corners[2] = min + new Vector3(bounds.size.x, 0, 0); //back_down_right;
        corners[3] = min + new Vector3(0, 0, bounds.size.z); //back_up_left;
        corners[4] = min + new Vector3(bounds.size.x, 0, bounds.size.z); //back_up_right;
        corners[5] = max - new Vector3(bounds.size.x, 0, 0); //front_down_left;
        corners[6] = max - new Vector3(0, 0, bounds.size.z); //front_up_left;
        corners[7] = max - new Vector3(bounds.size.x, 0, bounds.size.z); //front_down_right;
    }

    public static string ToHexString(this byte[] bytes)
    {
        string hexString = string.Empty;

        // Null or empty input gives an empty string; otherwise each byte adds two uppercase
        // digits, so {10, 255} gives "0AFF".
        if (bytes != null && bytes.Length > 0)
        {
            hexString = bytes.Aggregate(hexString, (current, item) => current + string.Format("{0:X2}", item));
        }

        return hexString;
    }

    public static List<Transform> Find(this Transform transform, Regex regex)
    {
        var transforms = new List<Transform>();

        // Checks only direct children, in child order, and never deeper descendants. IsMatch finds
        // a match anywhere in the name unless the pattern is anchored, so "Arm" also matches
        // "LeftArm". No match gives an empty list.
        for (int i = 0; i < transform.childCount; i++)
        {
            var child = transform.GetChild(i);

            if (regex.IsMatch(child.name))
            {
                transforms.Add(child);
            }
        }

        return transforms;
    }

    public static Transform FindFirst(this Transform transform, Regex regex)
    {
        // Returns the first direct child in child order whose name matches, or null when none
        // does.
        for (int i = 0; i < transform.childCount; i++)
        {
            var child = transform.GetChild(i);

            if (regex.IsMatch(child.name))
            {
                return child;
            }
        }

        return null;
    }

    public static Transform LocalIdentity(this Transform transform)
    {
        // Resets the local position, rotation and scale and returns the transform so calls can
        // chain.
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
        return transform;
    }

    public static Transform LocalPositionX(this Transform transform, float x)
    {
        // This setter and those below copy the vector, change one axis and write the whole vector
        // back. Transform properties return copies, so assigning an axis on the property itself
        // would not compile.
        var pos = transform.localPosition;
        pos.x = x;
        transform.localPosition = pos;
        return transform;
    }

    public static Transform LocalPositionY(this Transform transform, float y)
    {
        var pos = transform.localPosition;
        pos.y = y;
        transform.localPosition = pos;
        return transform;
    }

    public static Transform LocalPositionZ(this Transform transform, float z)
    {
        var pos = transform.localPosition;
        pos.z = z;
        transform.localPosition = pos;
        return transform;
    }

    public static Transform PositionX(this Transform transform, float x)
    {
        // Works in world space: the other axes are read from the current world position, so the
        // object keeps its world y and z while x changes.
        var pos = transform.position;
        pos.x = x;
        transform.position = pos;
        return transform;
    }

    public static Transform PositionY(this Transform transform, float y)
    {
        var pos = transform.position;
        pos.y = y;
        transform.position = pos;
        return transform;
    }

    public static Transform PositionZ(this Transform transform, float z)
    {
        var pos = transform.position;
        pos.z = z;
        transform.position = pos;
        return transform;
    }

    public static Transform EulerAnglesX(this Transform transform, float x)
    {
        // Unity reads Euler angles back from the stored rotation normalised to 0..360. The
        // untouched axes can therefore come back as equivalent but different values, such as -90
        // read as 270.
        var pos = transform.eulerAngles;
        pos.x = x;
        transform.eulerAngles = pos;
        return transform;
    }

    public static Transform EulerAnglesY(this Transform transform, float y)
    {
        var pos = transform.eulerAngles;
        pos.y = y;
        transform.eulerAngles = pos;
        return transform;
    }

    public static Transform EulerAnglesZ(this Transform transform, float z)
    {
        var pos = transform.eulerAngles;
        pos.z = z;
        transform.eulerAngles = pos;
        return transform;
    }

    public static Transform LocalEulerAnglesX(this Transform transform, float x)
    {
        var pos = transform.localEulerAngles;
        pos.x = x;
        transform.localEulerAngles = pos;
        return transform;
    }

    public static Transform LocalEulerAnglesY(this Transform transform, float y)
    {
        var pos = transform.localEulerAngles;
        pos.y = y;
        transform.localEulerAngles = pos;
        return transform;
    }

    public static Transform LocalEulerAnglesZ(this Transform transform, float z)
    {
        var pos = transform.localEulerAngles;
        pos.z = z;
        transform.localEulerAngles = pos;
        return transform;
    }

    public static Transform LocalScaleX(this Transform transform, float x)
    {
        var pos = transform.localScale;
        pos.x = x;
        transform.localScale = pos;
        return transform;
    }

    public static Transform LocalScaleY(this Transform transform, float y)
    {
        var pos = transform.localScale;
        pos.y = y;
        transform.localScale = pos;
        return transform;
    }

    public static Transform FindChildByPath(this Transform selfTrans, string path)
    {
        // Dots in the path become slashes, so "a.b.c" finds a/b/c below this transform. A child
        // whose own name contains a dot cannot be reached this way.
        return selfTrans.Find(path.Replace(".", "/"));
    }

    public static void CopyDataFromTrans(this Transform selfTrans, Transform fromTrans)
    {
        // Copies local values only, so the two transforms match in world space only when they
        // share the same parent.
        selfTrans.localPosition = fromTrans.localPosition;
        selfTrans.localRotation = fromTrans.localRotation;
        selfTrans.localScale = fromTrans.localScale;
    }

    public static string GetDisplayHierarchy(this Transform transform)
    {
        if (transform == null) return "null";
        // Recurses up to the root and joins the names with backslashes, root first, so a child B
        // under A gives "A\B".
        return (transform.parent != null ? GetDisplayHierarchy(transform.parent) + "\\" : string.Empty) + transform.name;
    }

    public static object ConvertToBaseType(this object obj, Type type)
    {
        // A null input returns null, even when the target is a value type.
        if (obj == null)
        {
            return null;
        }

        try
        {
            object ret = null;

            // Numeric and bool targets go through Convert. A floating-point value converted to an
            // integer is rounded to even, so 2.5 becomes 2, and a value out of range throws, which
            // leads to the catch below.
            if (type == typeof(float))
            {
                ret = Convert.ToSingle(obj);
            }
            else if (type == typeof(double))
            {
                ret = Convert.ToDouble(obj);
            }
            else if (type == typeof(int))
            {
                ret = Convert.ToInt32(obj);
            }
            else if (type == typeof(short))
            {
                ret = Convert.ToInt16(obj);
            }
            else if (type == typeof(long))
            {
                ret = Convert.ToInt64(obj);
            }
            else if (type == typeof(char))
            {
                ret = Convert.ToChar(obj);
            }
            else if (type == typeof(byte))
            {
                ret = Convert.ToByte(obj);
            }
            else if (type == typeof(string))
            {
                ret = obj.ToString();
            }
            else if (type == typeof(bool))
            {
                ret = Convert.ToBoolean(obj);
            }
            else if (type == typeof(Vector3))
            {
                // Unity vector types, Threshold and AnimationCurve are parsed from the value's
                // ToString text, so a value already of that type only round-trips if its text
                // format matches the parser.
                ret = obj.ToString().ToVector3();
            }
            else if (type == typeof(Vector2))
            {
                ret = obj.ToString().ToVector2();
            }
            else if (type == typeof(Vector4))
            {
                ret = obj.ToString().ToVector4();
            }
            else if (type == typeof(Quaternion))
            {
                ret = obj.ToString().ToQuaternion();
            }
            else if (type == typeof(Threshold))
            {
                ret = obj.ToString().ToThreshold();
            }
            else if (type == typeof(AnimationCurve))
            {
                ret = AnimationCurveUtility.FromJson(obj.ToString());
            }
            else if (type.IsEnum)
            {
                // Enum.Parse accepts a member name or a numeric string and is case-sensitive in
                // this form.
                ret = Enum.Parse(type, obj.ToString());
            }
            else
            {
                // An unsupported type returns null after the warning, whereas a conversion that
                // throws is logged and returns the original obj unchanged.
                Debug.LogWarning(type + " not support ");
            }

            return ret;
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }

        return obj;
    }

    //组件已经存在就返回已有的,否则添加一个组件并返回
    public static T GetOrAddComponent<T>(this GameObject obj) where T : Component
    {
        var t = obj.GetComponent<T>();

        if (t == null)
        {
            t = obj.AddComponent<T>();
        }

        return t;
    }

    public static bool IsNullOrWhiteSpace(this string value)
    {
        // Trim removes all Unicode white space, so a string of only spaces, tabs or newlines
        // counts as blank.
        return string.IsNullOrEmpty(value) || value.Trim().Length == 0;
    }

    #region Dictionary扩展

    public static T Get<T>(this IDictionary hashTable, object key, T defaultValue = default(T))
    {
        // A missing key gives defaultValue. A present value is cast directly, so its boxed type
        // must be exactly T: an int stored and read as long throws InvalidCastException, and a
        // null value read as a value type throws too.
        if (!hashTable.Contains(key))
        {
            return defaultValue;
        }
        else
        {
            return (T)hashTable[key];
        }
    }

    public static T Get<T>(this IDictionary<byte, object> hashTable, byte key, T defaultValue = default)
    {
        if (!hashTable.ContainsKey(key))
        {
            return defaultValue;
        }
        else
        {
            return (T)hashTable[key];
        }
    }

    public static T Get<T>(this IDictionary<string, object> hashTable, string key, T defaultValue = default)
    {
        if (!hashTable.ContainsKey(key))
        {
            return defaultValue;
        }
        else
        {
            return (T)hashTable[key];
        }
    }

    /// <summary>
    /// The values are already ints, so no cast is needed and a missing key gives defaultValue.
    /// </summary>
    public static int Get(this IDictionary<byte, int> hashTable, byte key, int defaultValue = 0)
    {
        if (!hashTable.ContainsKey(key))
        {
            return defaultValue;
        }
        else
        {
            return hashTable[key];
        }
    }

    public static T GetEnum<T>(this IDictionary<string, object> dic, string key, T defaultValue = default(T)) where T : struct
    {
        // A value that is already a T is returned directly; otherwise its text is parsed, so a
        // stored name such as "Red" or a number such as 2 both work. Any failure, including a null
        // value or an unknown name, returns defaultValue instead of throwing.
        try
        {
            if (dic.ContainsKey(key))
            {
                var value = dic[key];

                // 类型匹配
                if (value is T)
                {
                    var t = (T)value;
                    return t;
                }

                // 枚举，数字串转为枚举
                return (T)Enum.Parse(typeof(T), value.ToString());
            }

            return defaultValue;
        }
        catch (Exception)
        {
            return defaultValue;
        }
    }

    public static int GetInt(this IDictionary<string, object> dic, string key, int defaultValue = 0)
    {
        if (dic.ContainsKey(key))
        {
            var value = dic[key];

            // 类型匹配
            if (value is Int32)
            {
                var t = (int)value;
                return t;
            }

            // 有可能是int，去转换一下
            try
            {
                // Converts a long, a double or a numeric string, with doubles rounded to even, so
                // 2.5 gives 2. A value that fails to convert gives defaultValue, while a null
                // value gives 0 from Convert rather than defaultValue.
                return Convert.ToInt32(value);
            }
            catch (Exception)
            {
            }
        }

        return defaultValue;
    }

    public static float GetFloat(this IDictionary<string, object> dic, string key, float defaultValue = 0)
    {
        if (dic.ContainsKey(key))
        {
            var value = dic[key];

            // 类型匹配
            if (value is float)
            {
                var t = (float)value;
                return t;
            }

            // 有可能是float，去转换一下
            try
            {
                // Strings are parsed with the current culture here, unlike the invariant-culture
                // string parsers above.
                return Convert.ToSingle(value);
            }
            catch (Exception)
            {
            }
        }

        return defaultValue;
    }

    public static long GetLong(this IDictionary<string, object> dic, string key, long defaultValue = 0)
    {
        if (dic.ContainsKey(key))
        {
            var value = dic[key];

            // 类型匹配
            if (value is long)
            {
                var t = (long)value;
                return t;
            }

            // 有可能是long，去转换一下
            try
            {
                return Convert.ToInt64(value);
            }
            catch (Exception)
            {
            }
        }

        return defaultValue;
    }

    public static double GetDouble(this IDictionary<string, object> dic, string key, double defaultValue = 0)
    {
        if (dic.ContainsKey(key))
        {
            var value = dic[key];

            // 类型匹配
            if (value is double)
            {
                var t = (double)value;
                return t;
            }

            // 有可能是double，去转换一下
            try
            {
                return Convert.ToDouble(value);
            }
            catch (Exception)
            {
            }
        }

        return defaultValue;
    }

    public static T SafeGet<T>(this IDictionary hashTable, object key, T defaultValue = default(T))
    {
        if (hashTable.Contains(key))
        {
            var value = hashTable[key];

            // Unlike Get, a value of the wrong type yields defaultValue instead of throwing. The
            // is test also fails for a boxed int read as long and for a null value, so both give
            // the default.
            if (value is T)
            {
                var t = (T)value;
                return t;
            }

            return defaultValue;
        }

        return defaultValue;
    }

    public static T SafeGet<T>(this IDictionary<byte, object> hashTable, byte key, T defaultValue = default)
    {
        if (hashTable.ContainsKey(key))
        {
            var value = hashTable[key];

            // Same rule as the IDictionary form: only a value whose boxed type is T, or derives
            // from it, is returned.
            if (value is T)
            {
                var t = (T)value;
                return t;
            }

            return defaultValue;
        }

        return defaultValue;
    }

    public static T SafeGet<T>(this IDictionary<string, object> hashTable, string key, T defaultValue = default)
    {
        if (hashTable.ContainsKey(key))
        {
            var value = hashTable[key];

            // Same rule again for string keys: a value of the wrong type or a null value gives
            // defaultValue.
            if (value is T)
            {
                var t = (T)value;
                return t;
            }

            return defaultValue;
        }

        return defaultValue;
    }

    // The TryGet forms read a saved dictionary with Dravinix.DataUtil's fallbacks.
    public static int TryGetInt(this Dictionary<string, object> dic, string key, int defaultVal = 0)
    {
        // Each of these forms passes the dictionary, key and default straight to DataUtil and
        // returns its result unchanged.
        return Dravinix.DataUtil.TryGetInt(dic, key, defaultVal);
    }

    public static double TryGetDouble(this Dictionary<string, object> dic, string key, double defaultVal = 0)
    {
        return Dravinix.DataUtil.TryGetDouble(dic, key, defaultVal);
    }

    public static string TryGetString(this Dictionary<string, object> dic, string key, string defaultVal = "")
    {
        return Dravinix.DataUtil.TryGetString(dic, key, defaultVal);
    }

    public static Dictionary<string, object> TryGetDictionary(this Dictionary<string, object> dic, string key)
    {
        return Dravinix.DataUtil.TryGetDictionary(dic, key);
    }

    public static List<object> TryGetList(this Dictionary<string, object> dic, string key)
    {
        return Dravinix.DataUtil.TryGetList(dic, key);
    }

    #endregion
}
