// Stand-in for the iTween animation library: moves, rotates, shakes, punches and interpolates values over frame time; callbacks go out as messages.
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeInOutQuad, easeOutQuad, linear }

    public enum LoopType { none, loop, pingPong }

    static readonly List<iTween> s_All = new List<iTween>();

    string type, tweenName;
    Hashtable args;
    float time, delay, elapsed;
    bool started, reverse, isLocal, realTime;
    Ease ease;
    LoopType loopType;
    Space space;
    Vector3 from, to, last;
    float fromFloat, toFloat;

    public static Hashtable Hash(params object[] args)
    {
        if (args.Length % 2 != 0)
        {
            Debug.LogError("Tween Error: Hash requires an even number of arguments!");
            return null;
        }
        Hashtable h = new Hashtable(args.Length / 2);
        for (int i = 0; i < args.Length; i += 2) h.Add(args[i], args[i + 1]);
        return h;
    }

    /// <summary>
    /// Arguments this stub never reads, such as path, orienttopath or looktarget, are ignored here;
    /// iTween's MoveTo follows a path when one is given.
    /// </summary>
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "moveto"); }
    public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, "moveby"); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotateto"); }
    public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, "rotateby"); }
    public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, "shakeposition"); }
    public static void PunchPosition(GameObject target, Hashtable args) { Launch(target, args, "punchposition"); }
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "valueto"); }

    // Stops every tween on the object.
    public static void Stop(GameObject target)
    {
        foreach (iTween t in target.GetComponents<iTween>()) t.Dispose();
    }

    // Stops every tween launched with this "name".
    public static void StopByName(string name)
    {
        foreach (iTween t in s_All.ToArray()) if (t.tweenName == name) t.Dispose();
    }

    // Point at percent (0..1) along a Catmull-Rom curve through the path's points.
    public static Vector3 PointOnPath(Vector3[] path, float percent)
    {
        int n = path.Length;
        if (n < 2) return n == 1 ? path[0] : Vector3.zero;
        Vector3[] v = new Vector3[n + 2];
        Array.Copy(path, 0, v, 1, n);
        // The end control points are always mirrored outward here. iTween instead closes the curve
        // into a loop when the second and second-to-last control points match.
        v[0] = path[0] + (path[0] - path[1]);
        v[n + 1] = path[n - 1] + (path[n - 1] - path[n - 2]);
        int sections = n - 1;
        int i = Mathf.Min(Mathf.FloorToInt(percent * sections), sections - 1);
        float u = percent * sections - i;
        Vector3 a = v[i], b = v[i + 1], c = v[i + 2], d = v[i + 3];
        return 0.5f * ((-a + 3f * b - 3f * c + d) * (u * u * u) + (2f * a - 5f * b + 4f * c - d) * (u * u) + (-a + c) * u + 2f * b);
    }

    public static void DrawPath(Vector3[] path, Color color)
    {
        if (path.Length < 2) return;
        Gizmos.color = color;
        int steps = path.Length * 20;
        Vector3 prev = PointOnPath(path, 0f);
        for (int i = 1; i <= steps; i++)
        {
            Vector3 p = PointOnPath(path, (float)i / steps);
            Gizmos.DrawLine(prev, p);
            prev = p;
        }
    }

    static void Launch(GameObject target, Hashtable args, string type)
    {
        Hashtable a = new Hashtable();
        foreach (DictionaryEntry e in args) a[e.Key.ToString().ToLowerInvariant()] = e.Value;
        iTween t = target.AddComponent<iTween>();
        t.type = type;
        t.args = a;
        t.tweenName = a["name"] as string;
        t.time = a.Contains("time") ? Convert.ToSingle(a["time"]) : 1f;
        t.delay = a.Contains("delay") ? Convert.ToSingle(a["delay"]) : 0f;
        t.isLocal = a["islocal"] is bool l && l;
        t.realTime = a["ignoretimescale"] is bool r && r;
        t.space = a["space"] is Space s ? s : Space.Self;
        // Only "linear" and names that leave a DOTween Ease name once their first four characters
        // are dropped parse here. iTween's other types, such as spring or punch, make Enum.Parse
        // throw ArgumentException.
        t.ease = a.Contains("easetype") ? (Ease)Enum.Parse(typeof(Ease), a["easetype"].ToString() == "linear" ? "Linear" : a["easetype"].ToString().Substring(4)) : Ease.OutExpo;
        t.loopType = a.Contains("looptype") ? (LoopType)Enum.Parse(typeof(LoopType), a["looptype"].ToString()) : LoopType.none;
        s_All.Add(t);
    }

    void Dispose()
    {
        enabled = false;
        s_All.Remove(this);
        Destroy(this);
    }

    void OnDestroy() { s_All.Remove(this); }

    Vector3 Position { get { return isLocal ? transform.localPosition : transform.position; } set { if (isLocal) transform.localPosition = value; else transform.position = value; } }

    // A Vector3 from the "key" argument (or a Transform's position) with "x", "y", "z" overriding single axes.
    Vector3 Vec(string key, Vector3 basis, float scale = 1f)
    {
        Vector3 v = args[key] is Vector3 p ? p : args[key] is Transform tr ? (key == "rotation" ? tr.eulerAngles : tr.position) : basis;
        if (args.Contains("x")) v.x = Convert.ToSingle(args["x"]) * scale;
        if (args.Contains("y")) v.y = Convert.ToSingle(args["y"]) * scale;
        if (args.Contains("z")) v.z = Convert.ToSingle(args["z"]) * scale;
        return v;
    }

    // Takes the start and end values once the delay is over.
    void Begin()
    {
        switch (type)
        {
            case "moveto":
                from = Position;
                to = Vec("position", from);
                if (args.Contains("speed")) time = Vector3.Distance(from, to) / Convert.ToSingle(args["speed"]);
                break;
            case "moveby": to = Vec("amount", Vector3.zero); break;
            case "rotateby": to = Vec("amount", Vector3.zero, 360f); if (args["amount"] is Vector3 am) to = am * 360f; break;
            case "rotateto":
                from = isLocal ? transform.localEulerAngles : transform.eulerAngles;
                Vector3 r = Vec("rotation", from);
                to = from + new Vector3(Mathf.DeltaAngle(from.x, r.x), Mathf.DeltaAngle(from.y, r.y), Mathf.DeltaAngle(from.z, r.z));
                break;
            case "shakeposition":
            case "punchposition": from = Position; to = Vec("amount", Vector3.zero); break;
            case "valueto":
                // Only a Vector3 or a number convertible to float is handled here. A Vector2,
                // Color or Rect, which iTween's ValueTo accepts, reaches Convert.ToSingle and
                // throws.
                if (args["from"] is Vector3 f) { from = f; to = (Vector3)args["to"]; }
                else { fromFloat = Convert.ToSingle(args["from"]); toFloat = Convert.ToSingle(args["to"]); }
                break;
        }
        last = Vector3.zero;
    }

    void Update()
    {
        float dt = realTime ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!started)
        {
            delay -= dt;
            if (delay > 0f) return;
            started = true;
            Begin();
            Call("onstart", null);
            dt = 0f;
        }
        elapsed += dt;
        bool done = elapsed >= time;
        float p = done ? 1f : elapsed / time;
        if (reverse) p = 1f - p;
        Apply(p, done && loopType == LoopType.none);
        if (!done) return;
        if (loopType == LoopType.none)
        {
            Call("oncomplete", args["oncompleteparams"]);
            Dispose();
            return;
        }
        elapsed = 0f;
        if (loopType == LoopType.pingPong) reverse = !reverse;
        else if (type == "shakeposition" || type == "punchposition") Position = from;
    }

    void Apply(float p, bool finished)
    {
        float e = EaseCurves.Evaluate(ease, null, p);
        switch (type)
        {
            case "moveto": Position = Vector3.LerpUnclamped(from, to, e); break;
            case "rotateto":
                Vector3 angles = Vector3.LerpUnclamped(from, to, e);
                if (isLocal) transform.localEulerAngles = angles; else transform.eulerAngles = angles;
                break;
            case "moveby":
            case "rotateby":
                Vector3 now = to * e, delta = now - last;
                last = now;
                if (type == "moveby") transform.Translate(delta, space); else transform.Rotate(delta, space);
                break;
            case "shakeposition":
                Vector3 amount = to * (1f - p);
                Position = finished ? from : from + new Vector3(UnityEngine.Random.Range(-amount.x, amount.x), UnityEngine.Random.Range(-amount.y, amount.y), UnityEngine.Random.Range(-amount.z, amount.z));
                break;
            case "punchposition": Position = from + new Vector3(Punch(to.x, p), Punch(to.y, p), Punch(to.z, p)); break;
            case "valueto":
                if (args["from"] is Vector3) { Call("onupdate", Vector3.LerpUnclamped(from, to, e)); return; }
                Call("onupdate", fromFloat + (toFloat - fromFloat) * e);
                return;
        }
        Call("onupdate", args["onupdateparams"]);
    }

    // A swing of this amplitude that dies away as t goes from 0 to 1.
    static float Punch(float amplitude, float t)
    {
        if (t <= 0f || t >= 1f) return 0f;
        return amplitude * Mathf.Pow(2f, -10f * t) * Mathf.Sin(t * 2f * Mathf.PI / 0.3f);
    }

    // Sends the message named by args[key] to args[key + "target"] (this object if none).
    void Call(string key, object param)
    {
        if (!(args[key] is string method)) return;
        GameObject target = args[key + "target"] as GameObject ?? gameObject;
        target.SendMessage(method, param, SendMessageOptions.DontRequireReceiver);
    }
}
