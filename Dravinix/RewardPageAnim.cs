/*
 * Runs the staggered entrance of reward rows: each grid child that carries both a TweenScale and a
 * TweenAlpha gets its tweens set up, waits its turn, plays a sound and then grows and fades in.
 * Play starts the sequence as a coroutine. CancelPlay stops it and snaps every row to its final
 * look. Waits use real time, so a paused or slowed time scale does not stall the sequence. The
 * context menu entries let the same steps be run from the editor.
 */
using UnityEngine;
using Dravinix;
using System.Collections;

public class RewardPageAnim : MonoBehaviour {

	public UIGridExtend grid;
	/// <summary>
	/// Gap in seconds between one row starting and the next.
	/// </summary>
	public float animDuration = 1.0f;
	
	public float scaleFromValue;
	public float alphaFromValue;
	
	public float scaleDuration;
	public float alphaDuration;
	
	public AnimationCurve scaleCurve;

	[ContextMenu("SetToInit")]
	public void SetToInit()
	{
		// These editor helpers call GetComponent on every child and expect both tweens to be
		// present on each.
		BetterList<Transform> gridList = grid.GetChildList();
		for(int i = 0; i < gridList.size; ++ i)
		{
			TweenAlpha tweenAlpha = gridList[i].GetComponent<TweenAlpha>();
			TweenScale tweenScale = gridList[i].GetComponent<TweenScale>();
			tweenAlpha.SetCurrentValueToStart();
			tweenScale.SetCurrentValueToStart();
		}
		
	}
	
	[ContextMenu("SetToEnd")]
	public void SetToEnd()
	{
		BetterList<Transform> gridList = grid.GetChildList();
		for(int i = 0; i < gridList.size; ++ i)
		{
			TweenAlpha tweenAlpha = gridList[i].GetComponent<TweenAlpha>();
			TweenScale tweenScale = gridList[i].GetComponent<TweenScale>();
			tweenAlpha.SetCurrentValueToEnd();
			tweenScale.SetCurrentValueToEnd();
		}
	}
	
	[ContextMenu("Play")]
	public void Play()
	{
		StartCoroutine(Play_Coroutine());
	}
	
	IEnumerator Play_Coroutine()
	{
		// The child list is read once at the start, so rows added or shown later are not animated.
		BetterList<Transform> gridList = grid.GetChildList();
		yield return StartCoroutine(YieldTime(0.1f));
		
		for(int i = 0; i < gridList.size; ++ i)
		{
			TweenScale tweenScale = gridList[i].GetComponent<TweenScale>();
			TweenAlpha tweenAlpha = gridList[i].GetComponent<TweenAlpha>();
			// Children lacking either tween are skipped without any wait.
			if(tweenScale != null && tweenAlpha != null)
			{
				tweenScale.from = Vector3.one * scaleFromValue;
				tweenScale.to = Vector3.one;
				tweenScale.duration = scaleDuration;
				
				tweenAlpha.from = alphaFromValue;
				tweenAlpha.to = 1f;
				tweenAlpha.duration = alphaDuration;
				
				tweenScale.delay = 0f;
				tweenAlpha.delay = 0f;
				
				tweenScale.animationCurve = scaleCurve;
				
				// Setting the start value before waiting keeps the row at its small, faded state
				// until its turn comes.
				tweenScale.SetCurrentValueToStart();
				tweenAlpha.SetCurrentValueToStart();
				
				tweenScale.ResetToBeginning();
				tweenAlpha.ResetToBeginning();
				
				// The wait sits before each row, so rows start 0.1 + animDuration, 0.1 +
				// 2·animDuration, and so on; with 1 s and five rows the last starts at 5.1 s.
				yield return StartCoroutine(YieldTime(animDuration));
	            UnitsAudioHelper.PlayeUIClip("RewardAnim");
				
				tweenScale.PlayForward();
				tweenAlpha.PlayForward();
			}
		}
	}
	
	[ContextMenu("CancelPlay")]
	public void CancelPlay()
	{
		// Stopping coroutines first prevents a pending row from replaying its tween after the snap
		// below.
		StopAllCoroutines();
		
		BetterList<Transform> gridList = grid.GetChildList();
		for(int i = 0; i < gridList.size; ++ i)
		{
			TweenScale tweenScale = gridList[i].GetComponent<TweenScale>();
			TweenAlpha tweenAlpha = gridList[i].GetComponent<TweenAlpha>();
			if(tweenScale != null && tweenAlpha != null)
			{
				tweenScale.enabled = false;
				tweenAlpha.enabled = false;
				tweenScale.SetCurrentValueToEnd();
				tweenAlpha.SetCurrentValueToEnd();
			}
		}
		
		// Broadcast so listeners know the animation was ended early.
		Messenger.Broadcast("RewardPageAnimCancelPlay");
	}
	
	IEnumerator YieldTime(float needTime)
	{
		// Measured with realtimeSinceStartup rather than scaled time, so it keeps counting while
		// Time.timeScale is zero.
		float beginTime = Time.realtimeSinceStartup;
		while(Time.realtimeSinceStartup - beginTime < needTime)
		{
			yield return null;
		}
	}
}
