/*
 * Shows unlocked achievements one after another. When the page is brought in it reads a
 * Queue<UnlockAchievementInfo> from the "info" parameter. A coroutine then dequeues each entry,
 * binds its name to Achi and its toStar to starCount, and plays one star animation per star. The
 * page hides once the queue is empty.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

using Dravinix;
using System.Collections;

public class PopPage_Achieve : AbstractPage
{
	private readonly UIBinding.Property<string> _privateAchiProperty = new UIBinding.Property<string>();

	public string Achi
	{
		get { return _privateAchiProperty.GetValue(); }
		set { _privateAchiProperty.SetValue(value); }
	}

    private bool isPlayingStarTween = false;
    public float moveDuration = 0.4f;
	public RectTransform tweenTarget;
	public Animation[] starAnims;

	[Header("进出动画")]
	public AnimationCurve bringCurve = new AnimationCurve();
	public AnimationCurve dismissCurve = new AnimationCurve();
	
	public int starCount = 0;

    /// <summary>
    /// Replaced on every Refresh by the queue passed in Param, so entries are consumed from the
    /// caller's own queue object.
    /// </summary>
    private Queue<UnlockAchievementInfo> infoQueue = new Queue<UnlockAchievementInfo>();

    public override void OnCreate()
    {}

	public override void OnBringIn()
	{
		Refresh();
	}

    public override void OnDismiss()
    {
        // Stopping coroutines first halts a queue that is still playing. Clearing Param and the
        // queue means the next bring-in needs fresh "info" data.
        StopAllCoroutines();
        Param.Clear();
        infoQueue?.Clear();

        base.OnDismiss();
    }

	private void Refresh()
	{
        HideAllStar();
        // A missing "info" key gives null and hides the page at once; a value of another type
        // makes the cast throw.
        infoQueue = Param.ContainsKey("info") ? (Queue<UnlockAchievementInfo>)Param["info"] : null;
        if (infoQueue == null || !IsCurrentSceneCanPopAchievements())
        {
            Hide();
            return;
        }

        // Moving to the last sibling draws the popup above the other children of its parent.
        transform.SetAsLastSibling();
        StartCoroutine(PlayTweenInQueue());
    }

    private void GetAchieveData(UnlockAchievementInfo info)
    {
        starCount = info.toStar;
        Achi = info.name;
    }

    IEnumerator PlayTweenInQueue()
    {
        while(infoQueue.Count > 0)
        {
            var info = infoQueue.Dequeue();
            GetAchieveData(info);
            // Waiting on the nested coroutine keeps achievements strictly sequential: the next
            // entry is dequeued only after every star of the current one has played.
            yield return StartCoroutine(PlayStarTween());
        }

        Hide();
    }

	private bool IsCurrentSceneCanPopAchievements()
	{
		return true;
	}
    
    IEnumerator PlayStarTween()
    {
        // starCount indexes starAnims directly, so it must not exceed starAnims.Length.
        for (int i = 0; i < starCount; i++)
        {
            var animation = starAnims[i];
            var image = animation.GetComponent<Image>();
            image.enabled = false;
            // The single tweenTarget is reparented under the current star with worldPositionStays
            // false and its anchored position is reset, so every star reuses it.
            tweenTarget.transform.SetParent(animation.transform, false);
            tweenTarget.anchoredPosition = Vector2.zero;

            AudioFilter.PlayByKey("achievementStar");
            var tween = tweenTarget.DOAnchorPos(Vector2.zero, moveDuration);
            yield return tween.WaitForCompletion();

            // The star image appears only after the tween completes.
            image.enabled = true;
            animation.Play(PlayMode.StopAll);

            if (i >= starCount - 1)
            {
                isPlayingStarTween = false;
            }
        }
    }

    private void HideAllStar()
	{
		for (int i = 0; i < starAnims.Length; i++)
		{
			starAnims[i].GetComponent<Image>().enabled = false;
		}
	}
}
