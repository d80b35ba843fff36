// Stand-in for NGUI's UIPlayTween: plays the tweeners of one group on a target and calls onFinished when all of them end.
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
    public GameObject tweenTarget;
    public int tweenGroup;
    public bool includeChildren;
    public bool resetOnPlay;
    public bool resetIfDisabled;
    public Direction playDirection = Direction.Forward;
    public EnableCondition ifDisabledOnPlay = EnableCondition.DoNothing;
    public DisableCondition disableWhenFinished = DisableCondition.DoNotDisable;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    int mActive;
    bool mForward;

    public void Play(bool forward)
    {
        mActive = 0;
        GameObject go = tweenTarget == null ? gameObject : tweenTarget;
        if (!NGUITools.GetActive(go))
        {
            if (ifDisabledOnPlay != EnableCondition.EnableThenPlay) return;
            NGUITools.SetActive(go, true);
        }
        if (playDirection == Direction.Reverse) forward = !forward;
        mForward = forward;
        UITweener[] tweens = includeChildren ? go.GetComponentsInChildren<UITweener>() : go.GetComponents<UITweener>();
        foreach (UITweener tw in tweens)
        {
            if (tw.tweenGroup != tweenGroup) continue;
            ++mActive;
            EventDelegate.Add(tw.onFinished, OnFinished, true);
            if (playDirection == Direction.Toggle) { tw.Toggle(); continue; }
            if (resetOnPlay || resetIfDisabled && !tw.enabled) tw.ResetToBeginning();
            tw.Play(forward);
        }
        // NGUI switches the target off here only when it has no tweeners at all; this stub also
        // does so when tweeners exist but none is in the chosen group.
        if (mActive == 0 && disableWhenFinished != DisableCondition.DoNotDisable) NGUITools.SetActive(go, false);
    }

    void OnFinished() { if (--mActive == 0) Finish(); }

    void Finish()
    {
        if ((int)disableWhenFinished == (mForward ? 1 : -1)) NGUITools.SetActive(tweenTarget == null ? gameObject : tweenTarget, false);
        EventDelegate.Execute(onFinished);
    }
}
