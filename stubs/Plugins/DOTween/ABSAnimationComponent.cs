// Stand-in for DOTween Pro's DG.Tweening.Core.ABSAnimationComponent (base of animation components) and DOTween's Debugger.
using UnityEngine;
using UnityEngine.Events;

namespace DG.Tweening.Core
{
    public abstract class ABSAnimationComponent : MonoBehaviour
    {
        public bool hasOnStart, hasOnPlay, hasOnUpdate, hasOnStepComplete, hasOnComplete, hasOnTweenCreated, hasOnRewind;
        public UnityEvent onStart, onPlay, onUpdate, onStepComplete, onComplete, onTweenCreated, onRewind;
        public Tween tween;

        public abstract void DOPlay();
        public abstract void DOPlayBackwards();
        public abstract void DOPlayForward();
        public abstract void DOPause();
        public abstract void DOTogglePause();
        public abstract void DORewind();
        public abstract void DORestart(bool fromHere = false);
        public abstract void DOComplete();
        public abstract void DOKill();
    }
}

namespace DG.Tweening
{
    // In DG.Tweening (not .Core) so that code in DG.Tweening finds it before the game's own global Debugger.
    public static class Debugger
    {
        public static int logPriority;

        public static void LogNullTween(Tween t) { Debug.LogWarning("DOTween: this Tween is NULL."); }
    }
}
