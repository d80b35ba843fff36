/*
 * Scales a page through the DoTweenPageTweener base, which passes each value to UpdateValue. Awake
 * takes the timing and ease from animation config, and Reset sets a 1.1-to-1 scale over 0.2
 * seconds.
 */
using DG.Tweening;
using UnityEngine;

public class PageScaleTweener : DoTweenPageTweener
{
    void Awake()
    {
        Delay = Dravinix.CfgDataCollection.GetAnimationCfgData().PageScaleTweenDelay;
        Duration = Dravinix.CfgDataCollection.GetAnimationCfgData().PageScaleTweenDuration;
        Ease = Dravinix.CfgDataCollection.GetAnimationCfgData().PageScaleTweenEase;
    }

    override protected void UpdateValue(Vector3 newValue)
    {
        transform.localScale = newValue;
    }

    public void Reset()
    {
        From = new Vector3(1.1f, 1.1f, 1.1f);
        To = new Vector3(1f, 1f, 1f);
        Delay = 0;
        Duration = 0.2f;
    }
}
