/*
 * Extends the engine flame with a dots particle system whose start speed eases toward 2, 12 or 20
 * as the plane slows down, cruises or speeds up. It hooks into the base class's setup, per-frame
 * update and speed-change steps, so the dots follow the same events and timing as the rest of the
 * flame.
 */
using UnityEngine;

public class EngineFlameV6_E1 : EngineFlameV6
{
    static float fix_NormalDotsStartSpeed = 12;
    static float fix_MinDotsStartSpeed = 2;
    static float fix_MaxDotsStartSpeed = 20;

    public ParticleSystem dots;

    ParticleSystem.MainModule dotsMainModule;
    ParticleSystem.MinMaxCurve dotsStartSpeedCurve;
    float dotsStartSpeedVelocity = 0;
    float dotsStartSpeedTarget;
    float dotsStartSpeedSmoothTime = 0.2f;


    protected override void InitData()
    {
        base.InitData();
        dotsMainModule = dots.main;
        dotsStartSpeedCurve = dotsMainModule.startSpeed;
        dotsStartSpeedTarget = fix_NormalDotsStartSpeed;
    }

    protected override void UpdateEffect()
    {
        base.UpdateEffect();

        UpdateDots();
    }

    void UpdateDots()
    {
        dotsStartSpeedCurve.constant = Mathf.SmoothDamp(dotsStartSpeedCurve.constant, dotsStartSpeedTarget, ref dotsStartSpeedVelocity, dotsStartSpeedSmoothTime);
        dotsMainModule.startSpeed = dotsStartSpeedCurve;
    }

    protected override void ChangeSpeedStatus(SpeedStatus newStatus)
    {
        // The base call overwrites curSpeedStatus, so the old status is kept here to repeat the
        // base's no-change check.
        var curStatus = curSpeedStatus;
        base.ChangeSpeedStatus(newStatus);
        if (newStatus == curStatus)
            return;

        if (newStatus == SpeedStatus.SpeedUp)
        {
            dotsStartSpeedTarget = fix_MaxDotsStartSpeed;
        }
        else if (newStatus == SpeedStatus.SpeedDown)
        {
            dotsStartSpeedTarget = fix_MinDotsStartSpeed;
        }
        else if (newStatus == SpeedStatus.Normal)
        {
            dotsStartSpeedTarget = fix_NormalDotsStartSpeed;
        }
        // Resets the damping velocity so the dots ease from rest, matching the base's reset of its
        // own velocities.
        dotsStartSpeedVelocity = 0;
    }
}
