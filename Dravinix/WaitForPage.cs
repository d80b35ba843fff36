/*
 * Waiting dialog shown while a PvP match waits on the opponent. Bringing it in pauses game time
 * and starts a real-time countdown; dismissing it resumes time and stops the countdown. If the
 * opponent has not loaded, the cancel button is gray and unclickable for the first 8 seconds, then
 * enabled, and the wait ends after 20 seconds in all. If the opponent has loaded, the button is
 * enabled at once and the wait ends after 8 seconds. Ending by timeout calls
 * FinishPvpWithWait(false); cancelling calls it with true. Either way the page is then hidden.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Debug = MyDebug.Debug;

public class WaitForPage : BasePage 
{
    
    public UISprite btn_cancel;
    
    /// <summary>
    /// Also sets the total in the not-loaded branch through 20 − this value; the loaded branch uses
    /// its own literal 8.
    /// </summary>
    private float waitButtonEnableTime = 8f;
	
	//BasePage ocd------------------------
	public override void OnCreate (Hashtable param)
	{
		// do nothing
	}
	
	public override void OnDismiss (Hashtable param)
	{
		base.OnDismiss (param);
		
		// Undoes the pause taken in OnBringIn.
		TimeEx.ResumeTime();
		
		StopAllCoroutines();
	}
	

    public  override void OnBringIn(Hashtable param)
    {
		base.OnBringIn (param);
		
		TimeEx.PauseTime();
		
        StartCoroutine(this.CountTime());
    }

    public void RemoteBack()
    {
        // Stops the countdown only; game time stays paused until the page is dismissed.
        StopAllCoroutines();
    }

    IEnumerator CountTime()
    {
        Debug.Log(PvpController.Inst.isOpponentLoad + " " + PvpController.Inst.isLoaded);
        Debug.Log(!PvpController.Inst.isOpponentLoad || PvpController.Inst.isLoaded);
        if (!PvpController.Inst.isOpponentLoad)
        {
            btn_cancel.spriteName = "H_BTN_Gray";
            btn_cancel.gameObject.collider2D.enabled = false;
    
            // Real-time waits keep counting even though TimeEx has paused game time.
            yield return StartCoroutine(this.YieldTime(waitButtonEnableTime));
    
            btn_cancel.spriteName = "H_BTN_Green";
            btn_cancel.gameObject.collider2D.enabled = true;
            
            // 20 − 8 = 12 more seconds, making 20 seconds before timing out.
            yield return StartCoroutine(this.YieldTime(20f - waitButtonEnableTime));
        }
        else
        {
            btn_cancel.gameObject.collider2D.enabled = true;
            btn_cancel.spriteName = "H_BTN_Green";
            yield return StartCoroutine(this.YieldTime(8f));
        }
        // Reached only if the countdown was not stopped by cancel, dismiss or RemoteBack.
        this.WaitForEnd();
    }

    IEnumerator YieldTime(float needTime)
    {
        float beginTime = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup - beginTime < needTime)
        {
            yield return null;
        }
    }

    public void WaitForEnd()
    {
        PvpController.Inst.FinishPvpWithWait(false);
        MonoSingleton<PageController>.inst.ShowWaitOpponentPage(false);
    }

    public void OnClickCancel()
    {
        // Stops the countdown first so it cannot also call WaitForEnd after the cancel.
        StopAllCoroutines();
        PvpController.Inst.FinishPvpWithWait(true);
        MonoSingleton<PageController>.inst.ShowWaitOpponentPage(false);
    }
}
