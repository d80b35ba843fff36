// Stand-in for DOTween Pro's DG.Tweening.Core.ABSAnimationComponent and DOTween's Debugger: base of animation components.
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

    public static class Debugger
    {
        public static int logPriority;

        public static void LogNullTween(Tween t) { Debug.LogWarning("DOTween: this Tween is NULL."); }
    }
}
