/*
 * Scrolls a credits label up the screen at a constant speed, then plays a closing tween and hides
 * the page. Each showing resets the tween, puts the label half the active height below centre,
 * fills its text, and sets the speed so the label moves ActiveHeight units in `time` seconds.
 * Update moves the label every frame until the exit test passes, then starts the tween. The
 * tween's finish callback hides the page.
 */
using System;
using UnityEngine;
using System.Collections;

public class CreditPageLogic : BasePage
{
	public UILabel msg;

    public UITweener tweener;

	bool move = false;

	float speed = 0;

	public float time = 10;

	public override void OnCreate(Hashtable data)
	{
	}

	public override void OnBringIn(Hashtable data)
	{
		this.InitPage();
	}

	void InitPage()
	{
		move = true;
        tweener.ResetToBeginning();
        msg.transform.localPosition = new Vector3(0, -MonoSingleton<UIRootManager>.inst.ActiveHeight / 2, 0);
        
        DateTime now = MonoBehaviourSingleton<TimeManager>.inst.Now;
		// The Admob channel uses its own localisation key. Both branches pass the display version
		// and the current year as format arguments.
		if (MonoBehaviourSingleton<ChannelManager>.inst.GetChannelId() == "Admob")
		{
			msg.text = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("NewCreditMsg_Admob", MonoSingleton<GameConfigManager>.inst.Config.CurrentConfig.displayVersion, now.Year);
		}
		else
		{
			msg.text = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("NewCreditMsg", MonoSingleton<GameConfigManager>.inst.Config.CurrentConfig.displayVersion, now.Year);
		}
		// Example: with ActiveHeight 1280 and time 10, the label moves 128 units per second.
		speed = MonoSingleton<UIRootManager>.inst.ActiveHeight / time;
	}

	void Update()
	{
		if (move)
		{
			msg.transform.localPosition += new Vector3(0, speed * Time.deltaTime, 0);
			// The label's height is subtracted before the test, so a taller label travels farther
			// before scrolling stops and the tween plays.
			if ((msg.transform.localPosition - new Vector3(0, msg.height, 0)).y >= MonoSingleton<UIRootManager>.inst.ActiveHeight / 2)
			{
				move = false;
				tweener.Play();
			}
		}
	}

    public void OnTweenFinished()
    {       
        Hide();    
    }

    public void ClickClose()
    {
        Hide();
    }
}
