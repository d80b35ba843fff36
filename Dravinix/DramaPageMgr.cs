/*
 * Shows a timed message overlay. ShowMsg stores the text, the skip flag and two callbacks. Update
 * then drives a state machine from Fadein through Sustain to Fadeout and back to none. Each phase
 * is timed against Time.realtimeSinceStartup and writes eased alpha and scale through
 * ApplyStateValue, with visibility and alpha exposed as EZData properties. A tap on the background
 * can cut the message short and fires the skip callback, and the fade-out callback runs when the
 * fade-out completes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DramaPageMgr
	: EZData.MonoBehaviourContext
{
	public enum State
	{
		none,
		Fadein,
		Sustain,
		Fadeout
	}
	
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so Inst is null before the component wakes and after
	/// it is destroyed.
	/// </summary>
	static DramaPageMgr _inst = null;
	private readonly EZData.Property<bool> _privateIsVisibleProperty = new EZData.Property<bool>();
	public EZData.Property<bool> IsVisibleProperty { get { return _privateIsVisibleProperty; } }
	public bool IsVisible { get { return IsVisibleProperty.GetValue(); } set { IsVisibleProperty.SetValue(value); } }
	private readonly EZData.Property<float> _privateAlphaProperty = new EZData.Property<float>();
	public EZData.Property<float> AlphaProperty { get { return _privateAlphaProperty; } }
	public float Alpha { get { return AlphaProperty.GetValue(); } set { AlphaProperty.SetValue(value); } }
	private readonly EZData.Property<string> _privateMsgProperty = new EZData.Property<string>();
	public EZData.Property<string> MsgProperty { get { return _privateMsgProperty; } }
	public string Msg { get { return MsgProperty.GetValue(); } set { MsgProperty.SetValue(value); } }
	private readonly EZData.Property<bool> _privateAllowSkipProperty = new EZData.Property<bool>();
	public EZData.Property<bool> AllowSkipProperty { get { return _privateAllowSkipProperty; } }
	public bool AllowSkip { get { return AllowSkipProperty.GetValue(); } set { AllowSkipProperty.SetValue(value); } }

	/// <summary>
	/// ApplyStateValue scales this transform at every animation step, so it must be assigned before
	/// ShowMsg is called.
	/// </summary>
	public Transform itemTrans;

	public static DramaPageMgr Inst { get { return _inst; } }

	protected void Awake()
	{
		_inst = this;
	}

	protected void Start()
	{
		IsVisible = false;
	}

#region state machine
	/// <summary>
	/// none means idle, so Update does nothing and IsPlaying is false.
	/// </summary>
	State state = State.none;
	float enterStateTime = 0;
	float SCALE_FADEIN { get { return 0.7f; } }
	float SCALE_FADEOUT { get { return 1.0f; } }
	float currentScale = 0;
	float currentAlpha = 0;

	public EasingCurvesUtil.EaseType easeTypeFadein = EasingCurvesUtil.EaseType.easeOutSine;
	public EasingCurvesUtil.EaseType easeTypeFadeout = EasingCurvesUtil.EaseType.easeOutSine;
	
	public bool IsPlaying { get { return state != State.none; } }

	float fadeInTime { get { return 0.25f; } }
	float fadeOutTime { get { return 0.25f; } }
	float sustainsTime { get { return 3.5f; } }
	
	protected void Update()
	{
		switch (state)
		{
		case State.Fadein:
			UpdateFadeinState();
			    break;
		case State.Sustain:
			UpdateSustainState();
			break;
		case State.Fadeout:
			UpdateFadeoutState();
			break;
		}
	}

	void ApplyStateValue()
	{
		itemTrans.localScale = Vector3.one * currentScale;
		Alpha = currentAlpha;
	}

	void EnterFadeinState()
	{
		state = State.Fadein;
		// Real time is used so the phase timings do not follow Time.timeScale.
		enterStateTime = Time.realtimeSinceStartup;
		IsVisible = true;
		currentAlpha = 0;
		currentScale = SCALE_FADEIN;
		ApplyStateValue();
	}

	void UpdateFadeinState()
	{
		// Example: 0.125 s into the fade-in, t is 0.5, so alpha is eased halfway from 0 to 1 and
		// scale halfway from 0.7 to 1.
		var elapsed = Time.realtimeSinceStartup - enterStateTime;
		if (elapsed < fadeInTime)
		{
			float t = Mathf.Clamp01(elapsed / fadeInTime);
			currentAlpha = EasingCurvesUtil.Easing(0, 1, t, easeTypeFadein);
			currentScale = EasingCurvesUtil.Easing(SCALE_FADEIN, 1, t, easeTypeFadein);
			ApplyStateValue();
		}
		else
		{
			// On the first frame past 0.25 s the values are set to their end values so no partial
			// value remains when Sustain begins.
			currentAlpha = 1f;
			currentScale = 1f;
			ApplyStateValue();
			EnterSustainState();
		}
	}
	
	void EnterFadeoutState()
	{
		state = State.Fadeout;
		enterStateTime = Time.realtimeSinceStartup;
	}
	
	void UpdateFadeoutState()
	{
		var elapsed = Time.realtimeSinceStartup - enterStateTime;
		if (elapsed < fadeOutTime)
		{
			float t = elapsed / fadeOutTime;
			currentAlpha = EasingCurvesUtil.Easing(1, 0, t, easeTypeFadeout);
			currentScale = EasingCurvesUtil.Easing(1, SCALE_FADEOUT, t, easeTypeFadeout);
			ApplyStateValue();
		}
		else
		{
			currentAlpha = 0f;
			IsVisible = false;
			ApplyStateValue();
			state = State.none;
			if (onFinishFadeout != null)
			{
				// The field is cleared before the call, so a callback that calls ShowMsg again
				// keeps the callback it just stored.
				var temp = onFinishFadeout;
				onFinishFadeout = null;
				temp();
			}
		}
	}
	
	void EnterSustainState()
	{
		state = State.Sustain;
		enterStateTime = Time.realtimeSinceStartup;
	}

	void UpdateSustainState()
	{
		var elapsed = Time.realtimeSinceStartup - enterStateTime;
		// Without a tap the message stays fully shown for 3.5 s, giving about 4 s from ShowMsg to
		// the end of the fade-out.
		if (elapsed >= sustainsTime)
		{
			EnterFadeoutState();	
		}
	}
#endregion

	Action onFinishFadeout, onTapSkip;

	public void ShowMsg(string msg, System.Action onFinishFadeout, System.Action onTapSkip, bool allowSkip = true)
	{
		Msg = msg;
		AllowSkip = allowSkip;
		this.onFinishFadeout = onFinishFadeout;
		this.onTapSkip = onTapSkip;
		EnterFadeinState();
	}

	void HideMsg(System.Action onFinishFadeout)
	{
		this.onFinishFadeout = onFinishFadeout;
		EnterFadeoutState();
	}

	public void OnTapBackground()
	{
		MyDebug.Debug.Log("OnTapBackground : " + Time.time);
		if (AllowSkip)
		{
			// A tap during Fadeout or while idle does not start the fade-out again.
			if (state == State.Fadein || state == State.Sustain)
				HideMsg(onFinishFadeout);
		}
		// The skip callback runs on a tap whether or not skipping is allowed, and at most once per
		// ShowMsg because the field is cleared first.
		if (onTapSkip != null)
		{
			var temp = onTapSkip;
			onTapSkip = null;
			temp();
		}
	}
	
	protected void OnDestroy()
	{
		_inst = null;
	}
}
