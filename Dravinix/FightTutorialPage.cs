/*
 * Shows the fight tutorial's hint text, reacting to "FTEnterState" broadcasts and to the current
 * state at Start. Each state maps to a localized hint, and the two roll states also set a
 * roll-direction hint. When the new text differs from the shown message, a named coroutine runs
 * through the bound TxtAlpha property. It fades the old text out, swaps in the new one, waits,
 * then fades the new text in.
 */
using UnityEngine;
using Dravinix;
using System.Collections;
using EZData;

/// <summary>
/// 戦場チュートリアル
/// </summary>
public class FightTutorialPage : BasePage {
    private readonly Property<string> _privateMessageProperty = new Property<string>();
    private readonly Property<string> _privateRollHintProperty = new Property<string>();
    private readonly Property<float> _privateTxtAlphaProperty = new Property<float>();

    public Property<string> MessageProperty
    {
        get { return this._privateMessageProperty; }
    }

    public string Message
    {
        get { return MessageProperty.GetValue(); }
        set { MessageProperty.SetValue(value); }
    }

    public Property<string> RollHintProperty
    {
        get { return this._privateRollHintProperty; }
    }

    public string RollHint
    {
        get { return RollHintProperty.GetValue(); }
        set { RollHintProperty.SetValue(value); }
    }

    public Property<float> TxtAlphaProperty
    {
        get { return this._privateTxtAlphaProperty; }
    }

    public float TxtAlpha
    {
        get { return TxtAlphaProperty.GetValue(); }
        set { TxtAlphaProperty.SetValue(value); }
    }

    void Awake()
	{
		// The listener is added in Awake and removed in OnDestroy, so it lives exactly as long as
		// the object.
		Messenger<Dravinix.FightTutorialState>.AddListener("FTEnterState", OnFTEnterState);
	}

	void Start()
	{
        OnFTEnterState(TutorialController.CurFTState);
	}

	void OnDestroy()
	{
		Messenger<Dravinix.FightTutorialState>.RemoveListener("FTEnterState", OnFTEnterState);
	}
	
	public override void OnCreate(Hashtable param)
	{
	}

	private void OnFTEnterState(Dravinix.FightTutorialState _state)
	{
		// States whose case sets nothing keep txt empty, so entering them fades the current
		// message out to blank.
		string txt = string.Empty;
		switch(_state)
		{
		case Dravinix.FightTutorialState.s00_Init:
				break;
		case Dravinix.FightTutorialState.s01_DialogWelcome:
				break;
		// Calibrate sets Message and full alpha directly, so the comparison below sees no change
		// and no fade runs.
		case Dravinix.FightTutorialState.s02_Calibrate:
				txt = LocalizeUtils.GetTutorialHint(TutorialHint.calibrateStart);
				TxtAlpha = 1.0f;
				Message = txt;
				break;
		case Dravinix.FightTutorialState.s03_DialogCompleteCalibrate:
				break;
		case Dravinix.FightTutorialState.s04_LeftTilt:
				txt = LocalizeUtils.GetTutorialHint(TutorialHint.leftTilt);
				break;
		case Dravinix.FightTutorialState.s05_RightTilt:
				txt = LocalizeUtils.GetTutorialHint(TutorialHint.rightTilt);
				break;
		case Dravinix.FightTutorialState.s06_DialogCompleteTilt:
				txt = LocalizeUtils.GetTutorialHint(TutorialHint.tiltCompleted);
				break;
		case Dravinix.FightTutorialState.s07_FireMissile:
				txt = LocalizeUtils.GetTutorialHint(TutorialHint.fireMissile);
				break;
		case Dravinix.FightTutorialState.s08_FireCannon:
				txt = LocalizeUtils.GetTutorialHint(TutorialHint.fireCannon);
				break;
		case Dravinix.FightTutorialState.s09_DialogRoll:
				txt = LocalizeUtils.GetTutorialHint(TutorialHint.rollIntro);
				break;
		// RollHint is set only in the two roll states and is never cleared by this method.
		case Dravinix.FightTutorialState.s10_LeftRoll:
			txt = LocalizeUtils.GetTutorialHint(TutorialHint.rollIntro);
			RollHint = LocalizeUtils.GetTutorialHint(TutorialHint.leftRoll);
				break;
		case Dravinix.FightTutorialState.s11_RightRoll:
			txt = LocalizeUtils.GetTutorialHint(TutorialHint.rollIntro);
			RollHint = LocalizeUtils.GetTutorialHint(TutorialHint.rightRoll);
				break;
		case Dravinix.FightTutorialState.s12_DialogCompleteRoll:
				txt = LocalizeUtils.GetTutorialHint(TutorialHint.rollCompleted);
				break;
		case Dravinix.FightTutorialState.s13_DialogFindEnemy:
				txt = LocalizeUtils.GetTutorialHint(TutorialHint.findEnemy);
				break;
		case Dravinix.FightTutorialState.s14_DialogDestroyEnemy:
				txt = LocalizeUtils.GetTutorialHint(TutorialHint.followRadar);
				break;
		case Dravinix.FightTutorialState.s15_DialogCompleteDestroyEnemy:
				txt = LocalizeUtils.GetTutorialHint(TutorialHint.enemyKilled);
				break;
		case Dravinix.FightTutorialState.s16_DialogCompleteFight:
				txt = string.Empty;
				break;
		}

		// Only a changed text restarts the fade, so repeated entries into the same state do not
		// flicker.
		if(string.Compare(Message, txt) != 0)
			SetMessageText(txt);
	}

	private void SetMessageText(string txt)
	{
		// The string forms of StartCoroutine and StopCoroutine are used so a running fade can be
		// stopped by name before the new one starts.
		StopCoroutine("UpdateMessage");
		StartCoroutine("UpdateMessage", txt);
	}


	private IEnumerator UpdateMessage(string txt)
	{
		float fadeoutTime = 0.2f;
		float fadeinTime = 0.05f;
		float whiteWait = 0.5f;

		float curAlpha = TxtAlpha;
		// The fade-out time scales with the current alpha: alpha 1 gives 0.2 s and alpha 0.5 gives
		// 0.1 s. Zero alpha gets 0.01 s so passTime/needTime never divides by zero.
		float needTime = TxtAlpha * fadeoutTime; 
		if(needTime <= 0)
		{
			needTime = 0.01f;
		}
		else if(needTime > 1f)
		{
			needTime = 1f;
		}

		float beginTime = Time.realtimeSinceStartup;
		float passTime = 0f;

		// Each frame lerps from the starting alpha toward 0 by the fraction of needTime elapsed on
		// unscaled real time.
		while(Time.realtimeSinceStartup - beginTime < needTime)
		{
			passTime = Time.realtimeSinceStartup - beginTime;
            TxtAlpha = Mathf.Lerp(curAlpha, 0f, passTime/needTime);
			yield return null;
		}

		Message = txt;
		curAlpha = TxtAlpha = 0f;
		// WaitForSeconds uses scaled time, so this blank pause depends on Time.timeScale, unlike
		// the two fades.
		yield return new WaitForSeconds(whiteWait);

		passTime = 0f;
		beginTime = Time.realtimeSinceStartup;
		needTime = fadeinTime;
		while(Time.realtimeSinceStartup - beginTime < needTime)
		{
			passTime = Time.realtimeSinceStartup - beginTime;
            TxtAlpha = Mathf.Lerp(curAlpha, 1f, passTime / needTime);
			yield return null;
		}
		// The loop's last frame can end with alpha below 1, so alpha is set to exactly 1 at the
		// end.
		TxtAlpha = 1f;
	}
}
