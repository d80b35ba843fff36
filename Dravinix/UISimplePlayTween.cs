using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Script used to play tweens on a target object or on this one.
/// </summary>
public class UISimplePlayTween : MonoBehaviour 
{
	public GameObject tweenTarget;
	/// <summary>
	/// Tween group. Setting it to something above zero lets you execute custom logic more easily.
	/// </summary>
	public int tweenGroup = 0;
	/// <summary>
	/// Whether the tweeners will be reset to the start when the play happens.
	/// </summary>
	public bool resetOnPlay = false;
	/// <summary>
	/// Whether the tweeners will be reset only if they're disabled.
	/// </summary>
	public bool resetIfDisabled = false;
	public AnimationOrTween.EnableCondition ifDisabledOnPlay = AnimationOrTween.EnableCondition.DoNothing;
	public AnimationOrTween.DisableCondition disableWhenFinished = AnimationOrTween.DisableCondition.DoNotDisable;
	public bool includeChildren = false;
	
	public AnimationOrTween.Direction playDirection = AnimationOrTween.Direction.Forward;


	// Callback triggered when all tweens finish playing
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	UITweener[] mTweens;
	int mActive = 0;

	void Start()
	{
		// The other methods fall back to this object on each call, so they also work before Start
		// runs.
		if(tweenTarget==null) tweenTarget = gameObject;
	}

	/// <summary>
	/// Manually activate the tweening process, reversing it if necessary.
	/// </summary>

	public void Play() { InternalPlay(true); }

	[ContextMenu("Play")]
	public void TestPlay()
	{
		// Inspector test hook that plays after a delay of 1 through RealTimeInvoker.
		RealTimeInvoker.InvokeDelay(Play, 1);
	}

	public void ResetToBeginning()
	{
        GameObject targetGo = tweenTarget == null ? gameObject : tweenTarget;
		var tweens = includeChildren ? targetGo.GetComponentsInChildren<UITweener>() : targetGo.GetComponents<UITweener>();
		
		if (tweens != null)
		{
			for (int i = 0; i < tweens.Length; ++i)
			{
				UITweener tw = tweens[i];
				
				if (tw != null && tw.tweenGroup == tweenGroup)
				{
					tw.ResetToBeginning();
				}
			}
		}
	}

	/// <summary>
	/// Manually set the 'value' to the end of the tweening sequence.
	/// </summary>

	public void SetCurrentValueToEnd()
	{
		GameObject targetGo = tweenTarget == null ? gameObject : tweenTarget;
		var tweens = includeChildren ? targetGo.GetComponentsInChildren<UITweener>() : targetGo.GetComponents<UITweener>();

		if (tweens != null)
		{
			for (int i = 0; i < tweens.Length; ++i)
			{
				UITweener tw = tweens[i];

				if (tw != null && tw.tweenGroup == tweenGroup)
				{
					tw.SetCurrentValueToEnd();
				}
			}
		}
	}

	/// <summary>
	/// Manually set the 'value' to the start of the tweening sequence.
	/// </summary>

	public void SetCurrentValueToStart()
	{
		GameObject targetGo = tweenTarget == null ? gameObject : tweenTarget;
		var tweens = includeChildren ? targetGo.GetComponentsInChildren<UITweener>() : targetGo.GetComponents<UITweener>();

		if (tweens != null)
		{
			for (int i = 0; i < tweens.Length; ++i)
			{
				UITweener tw = tweens[i];

				if (tw != null && tw.tweenGroup == tweenGroup)
				{
					tw.SetCurrentValueToStart();
				}
			}
		}
	}

	/// <summary>
	/// Manually enable or disable the listed tweeners.
	/// </summary>

	public void EnableTweens(bool enabled)
	{
		GameObject targetGo = tweenTarget == null ? gameObject : tweenTarget;
		var tweens = includeChildren ? targetGo.GetComponentsInChildren<UITweener>() : targetGo.GetComponents<UITweener>();

		if (tweens != null)
		{
			for (int i = 0; i < tweens.Length; ++i)
			{
				UITweener tw = tweens[i];

				if (tw != null && tw.tweenGroup == tweenGroup)
				{
					tw.enabled = enabled;
				}
			}
		}
	}

	/// <summary>
	/// Activate the tweening process.
	/// </summary>

	void InternalPlay (bool forward)
	{
		mActive = 0;

        GameObject targetGo = tweenTarget == null ? gameObject : tweenTarget;

		// An inactive target is played only with EnableThenPlay; otherwise the call returns and
		// nothing finishes.
		if (!NGUITools.GetActive(targetGo))
		{
			if (ifDisabledOnPlay != AnimationOrTween.EnableCondition.EnableThenPlay) return;
			NGUITools.SetActive(targetGo, true);
		}
		
		// The target is activated first because, with includeChildren, tweeners on inactive
		// objects are not returned.
		mTweens = includeChildren ? targetGo.GetComponentsInChildren<UITweener>() : targetGo.GetComponents<UITweener>();

		if (mTweens.Length == 0)
		{
			// No tweeners found -- should we disable the object?
			if (disableWhenFinished != AnimationOrTween.DisableCondition.DoNotDisable)
				NGUITools.SetActive(tweenTarget, false);
		}
		else
		{
			bool activated = false;
			// Reverse flips the requested direction, so Play() runs the tweeners backward.
			if (playDirection == AnimationOrTween.Direction.Reverse) forward = !forward;

			for (int i = 0, imax = mTweens.Length; i < imax; ++i)
			{
				UITweener tw = mTweens[i];

				// Only tweeners of this group are played and counted; others on the same objects
				// are left alone.
				if (tw.tweenGroup == tweenGroup)
				{
					// If this is the first activated tween, make the target active
					if (!activated && !NGUITools.GetActive(targetGo))
					{
						activated = true;
						NGUITools.SetActive(targetGo, true);
					}
					++mActive;

					// Ensure the tween style is appropriate
					if (playDirection == AnimationOrTween.Direction.Toggle)
					{
						// The callback is added as one-shot, so it is removed after it fires and
						// repeated plays do not stack it.
						EventDelegate.Add(tw.onFinished, new EventDelegate.Callback(OnFinished), true);
						tw.Toggle();
					}
					else
					{
						// With resetIfDisabled, only disabled tweeners restart from the beginning;
						// enabled ones continue from where they are.
						if (resetOnPlay || (resetIfDisabled && !tw.enabled))
						{
							tw.ResetToBeginning();
						}
						
						// Listen for tween finished messages
						EventDelegate.Add(tw.onFinished, new EventDelegate.Callback(OnFinished), true);
						tw.Play(forward);
					}
				}
			}
		}
	}

	void OnFinished ()
	{
		// onFinished runs once the last counted tweener ends; if no tweener matched the group it
		// never runs.
		if (--mActive == 0) {
			EventDelegate.Execute(onFinished);
		}
	}
}
