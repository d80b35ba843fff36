// Stand-in for DOTween's TweenSettingsExtensions and TweenExtensions: chained settings, callbacks and control of a tween.
using System.Collections;
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; t.easeCurve = null; return t; }
        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween { t.easeCurve = animCurve; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.independent = isIndependentUpdate; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            // The new loop settings are applied even if the tween has already started, whereas
            // DOTween ignores SetLoops on a started tween.
            t.loops = loops < -1 ? -1 : loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T From<T>(this T t) where T : Tweener { t.SetFrom(); return t; }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T OnPlay<T>(this T t, TweenCallback action) where T : Tween { t.onPlay = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { t.onStepComplete = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnRewind<T>(this T t, TweenCallback action) where T : Tween { t.onRewind = action; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { t.onKill = action; return t; }
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween { t.SetPlaying(true, t.backwards); return t; }
        public static T Pause<T>(this T t) where T : Tween { t.playing = false; return t; }
        public static void Kill(this Tween t, bool complete = false) { t.DoKill(complete); }
        public static void Complete(this Tween t) { t.DoComplete(); }

        public static void Rewind(this Tween t, bool includeDelay = true)
        {
            if (!t.active) return;
            t.Reset(includeDelay);
            if (t.onRewind != null) t.onRewind();
        }

        public static void Restart(this Tween t, bool includeDelay = true, float changeDelayTo = -1)
        {
            if (!t.active) return;
            if (changeDelayTo >= 0) t.delay = changeDelayTo;
            t.Reset(includeDelay);
            t.SetPlaying(true, false);
        }

        public static bool IsActive(this Tween t) { return t != null && t.active; }
        public static bool IsPlaying(this Tween t) { return t.active && t.playing; }
        /// <summary>
        /// This stub returns the flag even after the tween was killed, so an auto-killed tween that
        /// finished reads true. DOTween returns false for any inactive tween.
        /// </summary>
        public static bool IsComplete(this Tween t) { return t.complete; }
        public static bool IsInitialized(this Tween t) { return t.started; }

        // Yielded by a coroutine: waits until the tween is complete or killed.
        public static IEnumerator WaitForCompletion(this Tween t)
        {
            while (t.active && !t.complete) yield return null;
        }
    }
}
