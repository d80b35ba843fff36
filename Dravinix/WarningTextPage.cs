/*
 * Shows a warning message and can hide itself after a delay. OnBringIn reads "msg", "autoHide" and
 * "sustain" from the parameter table and passes them to RefreshMsg. RefreshMsg sets the bound text
 * and schedules AutoHide by name, which asks the page controller to hide this page.
 */
using UnityEngine;
using Debug = MyDebug.Debug;

public class WarningTextPage : BasePage
{
	private readonly EZData.Property<string> _privateMsgProperty = new EZData.Property<string>();
	
	public EZData.Property<string> MsgProperty {
        get {
            return this._privateMsgProperty;
        }
    }
	
	public string Msg {
        get {
            return this.MsgProperty.GetValue();
        }
        set {
            this.MsgProperty.SetValue(value);
        }
    }
	
	public override void OnCreate(System.Collections.Hashtable param) 
	{
	}
	
	public override void OnBringIn(System.Collections.Hashtable param) 
	{
		base.OnBringIn(param);

		// The table must hold a string, a bool and a float under these keys; a missing or
		// differently typed bool or float value makes the cast throw.
		string msg = (string)param["msg"];
		bool autoHide = (bool)param["autoHide"];
		float sustain = (float)param["sustain"];
		
		RefreshMsg(msg, autoHide, sustain);
	}
	
	private void RefreshMsg(string msg, bool autoHide, float sustain)
	{
		Msg = msg;
		// Cancelling first means showing a new message restarts the timer instead of letting an
		// older one hide it early.
		CancelInvoke("AutoHide");
		if(autoHide)
		{
			// Unity's Invoke finds the method by name and takes the delay in seconds, so renaming
			// AutoHide stops this call.
			Invoke("AutoHide", sustain);
		}
	}

	void AutoHide()
	{
		MonoSingleton<PageController>.inst.HideWarningTextPage();
	}
}
