// Stand-in for DOTween's DG.Tweening.DOTween: creates tweens, steps them each frame and controls them by target or id.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Tweens sit in one static list that a hidden persistent driver object steps only from Update.
    /// The real DOTween also steps tweens in LateUpdate and FixedUpdate, and this stub offers no
    /// way to choose those.
    /// </summary>
    public static class DOTween
    {
        static readonly List<Tween> s_Tweens = new List<Tween>();
        static GameObject s_Driver;
        static readonly LerpPlugin<float, FloatOptions> s_Float = new LerpPlugin<float, FloatOptions>((a, b, e) => a + (b - a) * e);
        static readonly LerpPlugin<int, NoOptions> s_Int = new LerpPlugin<int, NoOptions>((a, b, e) => (int)Math.Round(a + (b - a) * (double)e));
        static readonly LerpPlugin<Vector3, VectorOptions> s_Vector3 = new LerpPlugin<Vector3, VectorOptions>((a, b, e) => a + (b - a) * e);

        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) { return To(s_Float, getter, setter, endValue, duration); }
        public static TweenerCore<int, int, NoOptions> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration) { return To(s_Int, getter, setter, endValue, duration); }
        public static TweenerCore<Vector3, Vector3, VectorOptions> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) { return To(s_Vector3, getter, setter, endValue, duration); }

        public static TweenerCore<T1, T2, TPlugOptions> To<T1, T2, TPlugOptions>(ABSTweenPlugin<T1, T2, TPlugOptions> plugin, DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration) where TPlugOptions : struct
        {
            return Add(new TweenerCore<T1, T2, TPlugOptions>(plugin, getter, setter, endValue, duration));
        }

        public static Sequence Sequence() { return Add(new Sequence()); }

        static T Add<T>(T t) where T : Tween
        {
            if (s_Driver == null)
            {
                s_Driver = new GameObject("[DOTween]");
                s_Driver.AddComponent<DOTweenComponent>();
                UnityEngine.Object.DontDestroyOnLoad(s_Driver);
            }
            s_Tweens.Add(t);
            return t;
        }

        // A tween nested in a sequence is driven by the sequence only.
        internal static void Detach(Tween t) { s_Tweens.Remove(t); }

        internal static void Update(float deltaTime, float unscaledDeltaTime)
        {
            foreach (Tween t in s_Tweens.ToArray()) t.Step(t.independent ? unscaledDeltaTime : deltaTime);
            s_Tweens.RemoveAll(t => !t.active);
        }

        // Runs the action on every live tween with that target or id (or, given both, with that target and id).
        static int Each(object targetOrId, object id, Action<Tween> action)
        {
            int n = 0;
            foreach (Tween t in s_Tweens.ToArray())
                if (t.active && (id == null ? Equals(t.target, targetOrId) || Equals(t.id, targetOrId) : Equals(t.target, targetOrId) && Equals(t.id, id)))
                {
                    action(t);
                    n++;
                }
            return n;
        }

        public static int Play(object targetOrId) { return Each(targetOrId, null, t => t.SetPlaying(true, t.backwards)); }
        public static int Play(object target, object id) { return Each(target, id, t => t.SetPlaying(true, t.backwards)); }
        public static int PlayForward(object targetOrId) { return Each(targetOrId, null, t => t.SetPlaying(true, false)); }
        public static int PlayForward(object target, object id) { return Each(target, id, t => t.SetPlaying(true, false)); }
        public static int PlayBackwards(object targetOrId) { return Each(targetOrId, null, t => t.SetPlaying(true, true)); }
        public static int PlayBackwards(object target, object id) { return Each(target, id, t => t.SetPlaying(true, true)); }
        public static int Pause(object targetOrId) { return Each(targetOrId, null, t => t.playing = false); }
        public static int TogglePause(object targetOrId) { return Each(targetOrId, null, t => t.SetPlaying(!t.playing, t.backwards)); }
        public static int Restart(object targetOrId) { return Each(targetOrId, null, t => t.Restart()); }
        public static int Restart(object target, object id) { return Each(target, id, t => t.Restart()); }
        public static int Rewind(object targetOrId) { return Each(targetOrId, null, t => t.Rewind()); }
        public static int Complete(object targetOrId) { return Each(targetOrId, null, t => t.DoComplete()); }
        public static int Kill(object targetOrId, bool complete = false) { return Each(targetOrId, null, t => t.DoKill(complete)); }
        public static bool IsTweening(object targetOrId) { return Each(targetOrId, null, t => { }) > 0; }

        // Drops every tween without running its callbacks.
        public static void Clear(bool destroy = false)
        {
            // The destroy argument is ignored here. In DOTween, passing true also destroys the
            // DOTween object and resets its settings to their defaults.
            foreach (Tween t in s_Tweens) t.active = t.playing = false;
            s_Tweens.Clear();
        }
    }

    // Steps the tweens once a frame.
    internal sealed class DOTweenComponent : MonoBehaviour
    {
        void Update() { DOTween.Update(Time.deltaTime, Time.unscaledDeltaTime); }
    }
}
