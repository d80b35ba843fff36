/*
 * Page for entering the player's name. Awake binds the input model and hooks the submit event.
 * OnBringIn allows editing only when the current year and month differ from
 * UserProfile.LastChangeYearMonth, then fills in the alias, title and tip. Submitted text has its
 * newlines stripped. Each frame the page slides up while the touch keyboard is visible and back
 * down otherwise, within a clamped range. Dismissal completes the rename tutorial stage if it is
 * still open.
 */
using System;
using System.Collections;
using UnityEngine;
using MyDebug;

public class InputPageLogic : BasePage
{
	
	private InputModel inputModel;
	public UIInput input;
	public UIWidget background;
	private bool keyboardVisible;
	/// <summary>
	/// Slide speed in local units per second; at 2000 and a 0.016 s frame the page moves 32 units.
	/// </summary>
	public float animationSpeed = 2000;
	
	private void Awake()
	{
		this.inputModel = new InputModel(this);
		base.View.SetContext(this.inputModel);
		EventDelegate.Add(this.input.onSubmit, new EventDelegate.Callback(this.OnSubmit));
	}
	
	public override void OnCreate(Hashtable param)
	{
	}
	
	public override void OnBringIn(Hashtable param)
	{
		DateTime Now = MonoBehaviourSingleton<TimeManager>.inst.Now;
		// Builds a year-plus-two-digit-month key: month 3 is written "03", while month 11 stays
		// "11".
		string str = string.Concat(new object[]
			{
				Now.Year,
				string.Empty,
				(Now.Month >= 10) ? Now.Month.ToString() : ("0" + Now.Month)
			});
		if (str != UserProfile.inst.LastChangeYearMonth)
		{
			this.input.collider2D.enabled = true;
			this.input.enabled = true;
		}
		else
		{
			this.input.collider2D.enabled = false;
			this.input.enabled = false;
		}
		this.inputModel.UserAlias = UserProfile.inst.UserAlias;
		this.inputModel.Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("InputName");
		// The tip receives 1 or 0 as its argument, depending on whether editing is allowed.
		this.inputModel.Tip = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("InputNameTip2", this.input.enabled ? 1 : 0);
	}
	
	private void OnDestroy()
	{
		EventDelegate.Remove(this.input.onSubmit, new EventDelegate.Callback(this.OnSubmit));
	}
	
	private void OnSubmit()
	{
		// "\r\n" is removed before "\n", so Windows line breaks vanish whole; a lone "\r" is left
		// in place.
		this.input.value = this.input.value.Replace("\r\n", string.Empty).Replace("\n", string.Empty);
	}
	
	public override void OnDismiss(Hashtable param)
	{
		// The rename stage is completed only when no tutorial is running and that stage is not
		// already complete.
		if (!TutorialMgr.Inst.IsWork && !TutorialMgr.Inst.IsComplete(TutorialStage.Rename))
		{
			TutorialMgr.Inst.CompleteStage(TutorialStage.Rename, true);
		}
	}
	
	private void Update()
	{
		this.keyboardVisible = (TouchScreenKeyboard.visible);
		Vector3 localPosition = base.transform.localPosition;
		float num = localPosition.y;
		if (this.keyboardVisible)
		{
			num += Time.deltaTime * this.animationSpeed;
		}
		else
		{
			num -= Time.deltaTime * this.animationSpeed;
		}
		// The upper limit is half of the active height minus the background height. For example,
		// an active height of 1280 and a background of 800 give a range of 0 to 240.
		num = Mathf.Clamp(num, 0f, (MonoSingleton<UIRootManager>.inst.ActiveHeight - this.background.height) * 0.5f);
		localPosition.y = num;
		base.transform.localPosition = localPosition;
	}
	
}
