// Stand-in for DOTween's plugin types (ABSTweenPlugin, option structs, SpiralPlugin of DOTween Pro): how a tween computes its value.
using System;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Plugins.Core
{
    public abstract class ABSTweenPlugin<T1, T2, TPlugOptions> where TPlugOptions : struct
    {
        // The value at eased fraction e (0..1) of the tween.
        public abstract T1 Evaluate(TweenerCore<T1, T2, TPlugOptions> t, float e);
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct NoOptions { }
    public struct FloatOptions { }
    public struct VectorOptions { }

    public struct SpiralOptions
    {
        public SpiralMode mode;
        public float speed, frequency, depth;
        public bool snapping;
    }
}

namespace DG.Tweening
{
    public enum SpiralMode { Expand, ExpandThenContract }
}

namespace DG.Tweening.Plugins
{
    using DG.Tweening.Plugins.Core;
    using DG.Tweening.Plugins.Options;

    // Straight interpolation between start and end.
    internal sealed class LerpPlugin<T, TOptions> : ABSTweenPlugin<T, T, TOptions> where TOptions : struct
    {
        readonly Func<T, T, float, T> lerp;
        internal LerpPlugin(Func<T, T, float, T> lerp) { this.lerp = lerp; }
        public override T Evaluate(TweenerCore<T, T, TOptions> t, float e) { return lerp(t.startValue, t.endValue, e); }
    }

    // Moves a position in a spiral around the axis given as end value.
    public class SpiralPlugin : ABSTweenPlugin<Vector3, Vector3, SpiralOptions>
    {
        static SpiralPlugin s_Instance;
        public static SpiralPlugin Get() { return s_Instance ?? (s_Instance = new SpiralPlugin()); }

        public override Vector3 Evaluate(TweenerCore<Vector3, Vector3, SpiralOptions> t, float e)
        {
            SpiralOptions o = t.plugOptions;
            float time = e * t.duration;
            float radius = o.speed * (o.mode == SpiralMode.ExpandThenContract && e > 0.5f ? t.duration - time : time);
            float angle = time * o.frequency * 2 * Mathf.PI;
            Vector3 local = new Vector3(Mathf.Cos(angle) * radius, Mathf.Sin(angle) * radius, o.depth * time);
            Vector3 p = t.startValue + Quaternion.FromToRotation(Vector3.forward, t.endValue.normalized) * local;
            return o.snapping ? new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), Mathf.Round(p.z)) : p;
        }
    }
}
