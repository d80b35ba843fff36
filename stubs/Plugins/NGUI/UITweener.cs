// Stand-in for NGUI's UITweener: base of the Tween* components; moves a factor 0..1 over real frame time and calls onFinished at the end.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }

    public Method method = Method.Linear;
    public AnimationCurve animationCurve;
    public float delay;
    public float duration = 1f;
    public int tweenGroup;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    public float tweenFactor;

    bool mStarted;
    float mStartTime, mDirection = 1f;

    protected virtual void Start() { Update(); }

    void Update()
    {
        float time = RealTime.time;
        if (!mStarted) { mStarted = true; mStartTime = time + delay; }
        if (time < mStartTime) return;
        // This always advances by RealTime.deltaTime, while NGUI's UITweener uses game time when
        // ignoreTimeScale is off. There is no Loop or PingPong style here, so every tween stops at
        // either end.
        tweenFactor += (duration > 0f ? mDirection / duration : mDirection * 1000f) * RealTime.deltaTime;
        if (duration == 0f || tweenFactor > 1f || tweenFactor < 0f)
        {
            tweenFactor = Mathf.Clamp01(tweenFactor);
            Sample(tweenFactor, true);
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
        else Sample(tweenFactor, false);
    }

    // Sets the tweened value at this factor, eased by method and the animation curve.
    public void Sample(float factor, bool isFinished)
    {
        float v = Mathf.Clamp01(factor);
        switch (method)
        {
            case Method.EaseIn: v = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - v)); break;
            case Method.EaseOut: v = Mathf.Sin(0.5f * Mathf.PI * v); break;
            case Method.EaseInOut: v = v - Mathf.Sin(2f * Mathf.PI * v) / (2f * Mathf.PI); break;
            case Method.BounceIn: v = 1f - DG.Tweening.EaseCurves.OutBounce(1f - v); break;
            case Method.BounceOut: v = DG.Tweening.EaseCurves.OutBounce(v); break;
        }
        OnUpdate(animationCurve != null ? animationCurve.Evaluate(v) : v, isFinished);
    }

    public void Play(bool forward = true)
    {
        // NGUI restarts the delay when it plays a disabled tweener. This stub keeps mStarted, so
        // the delay runs again only after Begin or ResetToBeginning.
        mDirection = forward ? 1f : -1f;
        enabled = true;
        Update();
    }

    public void PlayForward() { Play(true); }

    // Plays towards the end it is not at.
    public void Toggle()
    {
        mDirection = tweenFactor > 0f ? -1f : 1f;
        enabled = true;
    }

    public void ResetToBeginning()
    {
        mStarted = false;
        tweenFactor = mDirection < 0f ? 1f : 0f;
        Sample(tweenFactor, false);
    }

    public abstract void SetCurrentValueToStart();
    public abstract void SetCurrentValueToEnd();

    protected abstract void OnUpdate(float factor, bool isFinished);

    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.mStarted = false;
        comp.duration = duration;
        comp.tweenFactor = 0f;
        comp.mDirection = 1f;
        comp.enabled = true;
        return comp;
    }
}
