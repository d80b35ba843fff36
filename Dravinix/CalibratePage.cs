/*
 * Runs a three-second calibration countdown on real time. Bringing the page in pauses game time,
 * or resumes it when pause mode is ignored, and starts the clock. Update then publishes the
 * rounded seconds left through a bindable property. When the countdown ends it resumes time, calls
 * FlightAcceleration.setNeutralVector and broadcasts "Recalibrate". Cancel stops the countdown
 * without any of those end steps.
 */
using System.Collections;
using EZData;
using UnityEngine;

public class CalibratePage : BasePage
{
    private const float totalTime = 3.0f;

    private float leftTime;
    private float startTime;
    
    private bool timing = false;

    private readonly Property<int> _privateCalibrateTimeProperty = new Property<int>();

    public Property<int> CalibrateTimeProperty
    {
        get { return this._privateCalibrateTimeProperty; }
    }

    public int CalibrateTime
    {
        get { return CalibrateTimeProperty.GetValue(); }
        set { CalibrateTimeProperty.SetValue(value); }
    }

    public bool IsCalibrating
    {
        get { return timing; }
    }

    public override void OnCreate(Hashtable param)
    {
    }

    public override void OnBringIn(Hashtable param)
    {
        base.OnBringIn(param);
        RefreshPage();
    }

    void Update()
    {
        if (timing)
        {
            // realtimeSinceStartup is not scaled by Time.timeScale, so the countdown advances in
            // wall-clock seconds whatever TimeEx did to game time.
            float timer				= Time.realtimeSinceStartup - startTime;
            leftTime 				= totalTime - timer;

            // The finish runs only once leftTime drops below zero, and it is clamped to 0 so the
            // last published value is 0.
            if (leftTime < 0)
            {
                timing = false;
                leftTime = 0.0f;
                TimeEx.ResumeTime();
                FlightAcceleration.setNeutralVector();

                Messenger.Broadcast("Recalibrate");
            }

            // Rounding to nearest shows 3 at the start, shows 1 when 1.4 s are left and shows 3
            // when 2.6 s are left.
            CalibrateTime			= Mathf.RoundToInt(leftTime);
        }
    }

    private void RefreshPage()
    {
        if (MonoSingleton<BeforeGameInfo>.inst.IgnorePauseMode)
        {
            TimeEx.ResumeTime();
        }
        else
        {
            TimeEx.PauseTime();
        }
		// Each bring-in resets startTime and leftTime, so entering the page again restarts a full
		// countdown.
		timing = true;

		startTime = Time.realtimeSinceStartup;
		leftTime = totalTime;
    }

	/// <summary>
	/// Only the timer flag is cleared: time is not resumed here and no "Recalibrate" is broadcast.
	/// </summary>
	public void Cancel()
	{
		timing = false;
	}
}
