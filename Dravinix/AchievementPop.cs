/*
 * Plays the achievement unlock popup as a coroutine. Play picks a slot of 1 to 3 from the numeric
 * id and shows that many minus one stars, then sets the group name and slides the panel in. Each
 * finished tween starts the next through one-shot callbacks: panel, then star, then scale up, then
 * scale back. The last step reverses the panel and ends the coroutine. After 2 real seconds it
 * ends anyway.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Dravinix;

public class AchievementPop : MonoSingleton<AchievementPop>
{
    /// <summary>
    /// Slot of the star that animates, 1 to 3 during Play; targets[index - 1] is its object.
    /// </summary>
    public int index = -1;

    public UILabel achievementName;

    public UIPlayTween panelTween;

    public UIPlayTween starTween;

    public UnityEngine.GameObject[] targets;

    private bool finished = false;

    private bool forward = true;

    private float duration = 0.2f;

    public TweenPosition tweenPosition;

    /// <summary>
    /// Set in Start so Play waits until the popup has been initialised.
    /// </summary>
    private bool ready = false;

    private float animStartTime;

    private Vector3 mScale = new Vector3(1.3f, 1.3f, 1.3f);

    void Start()
    {
        ready = true;
    }

    public IEnumerator Play(string achievementId)
    {
        while (!ready)
        {
            yield return null;
        }

        finished = false;

        forward = true;

        // Ids that are multiples of 3 map to slot 3, so ids run 1, 2, 3 within each group.
        index = int.Parse(achievementId) % 3;

        if (index == 0)
        {
            index = 3;
        }

        int i = 0;
        // For id 5: index is 2, so only targets[0] stays active and targets[1] plays the star
        // tween.
        while ( i < targets.Length)
        {
            if (i < index - 1)
            {
                NGUITools.SetActive(targets[i], true);
            }
            else
            {
                NGUITools.SetActive(targets[i], false);
            }
            i++;
        }

        // Group number from the id. For id 5: (5 - 2) / 3 + 1 = 2. For id 6: (6 - 3) / 3 + 1 = 2.
        int groupId = ((int.Parse(achievementId) - index) / 3) + 1;
        achievementName.text = LocalizeUtils.GetAchievementName(groupId);

        EventDelegate.Add(panelTween.onFinished, PanelTweenFinish, true);
        tweenPosition.delay = 0f;
        panelTween.Play(forward);
        PlayAudioClip();

        // Real time is used so the timeout still runs when time scale is zero.
        animStartTime = Time.realtimeSinceStartup;

        while (!finished)
        {
            float interval = Time.realtimeSinceStartup - animStartTime;
            // Forces the closing step if the tween chain has not finished within 2 seconds.
            if (interval > 2)
            {
                ScaleTweenFinish2();
            }
            yield return null;
        }
    }

    public void PanelTweenFinish()
    {
        EventDelegate.Add(starTween.onFinished, StarTweenFinish, true);
        starTween.tweenTarget = targets[index-1];
        starTween.tweenGroup = 1;
        starTween.Play(forward);
    }

    public void StarTweenFinish()
    {
        TweenScale ts = TweenScale.Begin(targets[index-1], duration, mScale);
        ts.method = UITweener.Method.EaseInOut;
        ts.tweenGroup = 2;
        EventDelegate.Add(ts.onFinished, ScaleTweenFinish1, true);
    }

    public void ScaleTweenFinish1()
    {
        TweenScale ts = TweenScale.Begin(targets[index-1], duration, Vector3.one);
        ts.method = UITweener.Method.EaseInOut;
        ts.tweenGroup = 2;
        EventDelegate.Add(ts.onFinished, ScaleTweenFinish2, true);
    }

    public void ScaleTweenFinish2()
    {
        forward = false;
        finished = true;
        // The delay holds the popup on screen for a moment before the panel slides back out.
        tweenPosition.delay = 1.5f;
        panelTween.Play(forward);
    }

    private void PlayAudioClip()
    {
        UnitsAudioHelper.PlayeUIClip("Achievement");
    }

    public override void Release()
    {
        
    }
}
