/*
 * Rights an object's roll back toward level after tilt input settles. Each AutoKeepBalance call
 * advances a three-state machine. In None, it samples acceleration on every tenth call through
 * NeedAdjustBalance; when a correction is needed, it records the entry time and fixes a rotation
 * speed from the current roll. Prepare waits 0.3 s. Running rotates the transform toward a
 * zero-roll orientation until roll is within 0.7 degrees, then returns to None. State and timing
 * persist between calls, so the caller must keep calling AutoKeepBalance on the same instance.
 */
using UnityEngine;

public class PlayerBalanceKeeper
{

    private enum KeepBalanceState
    {
        None,
        Prepare,
        Running,
    }

    // Use this for initialization
    public PlayerBalanceKeeper(Transform thisTransform)
    {
        this.thisTransform = thisTransform;
    }

    /// <summary>
    /// Counts calls into NeedAdjustBalance so that sampling happens on every tenth call; it is
    /// reset to 0 on each sample.
    /// </summary>
    private int detectBalanceFrameIdx = 0;

    //\u5f53\u524d\u5e27\u68c0\u6d4b\u5230\u7684\u52a0\u901f\u5ea6
    private Vector3 lastDetectBalanceAccele = Vector3.zero;
    /// <summary>
    /// Degrees per second passed to RotateTowards; it is fixed once on entering Prepare and kept
    /// for the whole Running phase.
    /// </summary>
    private float rotateSpeedToKeepBalance;

    private float enterPrepareForBalanceTime;
    private KeepBalanceState kbState = KeepBalanceState.None;
    private Transform thisTransform;
    /// <summary>
    /// \u81ea\u52a8\u4fdd\u6301\u5e73\u8861
    /// </summary>
    public void AutoKeepBalance(Vector3 currentAcceleration)
    {
        if (kbState == KeepBalanceState.None)
        {
            if (NeedAdjustBalance(currentAcceleration))
            {
                kbState = KeepBalanceState.Prepare;
                enterPrepareForBalanceTime = Time.time;
                rotateSpeedToKeepBalance = CalcRotateSpeedToKeepBalance();
            }

        }
        else if (kbState == KeepBalanceState.Prepare)
        {
            // The comparison is strict, so Running starts on the first call after more than 0.3 s
            // of game time has passed since entering Prepare.
            if (enterPrepareForBalanceTime + 0.3f < Time.time)
            {
                kbState = KeepBalanceState.Running;
            }
        }
        else if (kbState == KeepBalanceState.Running)
        {
            // Despite the variable name, this is the roll (z) angle; DeltaAngle maps e.g. 355 to
            // -5, so both roll directions count.
            float eulY = thisTransform.eulerAngles.z;
            if (Mathf.Abs(Mathf.DeltaAngle(eulY, 0f)) >= 0.7f)
            {
                // LookRotation with world up keeps the current heading and pitch but drops roll,
                // which makes it the level target.
                Quaternion targetRotation = Quaternion.LookRotation(thisTransform.forward, Vector3.up);
                thisTransform.rotation = Quaternion.RotateTowards(thisTransform.rotation, targetRotation, Time.deltaTime * rotateSpeedToKeepBalance);
            }
            else
            {
                kbState = KeepBalanceState.None;
            }
        }
    }

    private bool NeedAdjustBalance(Vector3 currentAcceleration)
    {
        detectBalanceFrameIdx++;
        // Returns false on nine of every ten calls, and lastDetectBalanceAccele is not updated on
        // those calls.
        if (detectBalanceFrameIdx % 10 != 0)
        {
            return false;
        }
        detectBalanceFrameIdx = 0;
        bool toBalance = false;
        float curAngle2up = Vector3.Angle(thisTransform.forward, Vector3.up);
        //\u8fc7\u5002\uff0c\u4e0d\u5904\u7406
        if (Mathf.Abs(Mathf.DeltaAngle(curAngle2up, 0f)) < 45f || Mathf.Abs(Mathf.DeltaAngle(curAngle2up, 180f)) < 45f)
        {
            return false;
        }

        float currentUpDownAngle = thisTransform.eulerAngles.z;//\u4e0a\u4E0B\u7ACB\u89D2\u5EA6\u5DEE
        float deltaAngleR = Mathf.Abs(Mathf.DeltaAngle(currentUpDownAngle, 0f));

        if (Vector3.Angle(currentAcceleration, lastDetectBalanceAccele) > 5f && deltaAngleR > 5f)
        {
            // Both x and y must have moved toward zero, or past it, relative to the last sample;
            // e.g. last (0.6, 0.4) to current (0.4, 0.2) passes. A last component of exactly 0
            // fails its sign test.
            if (((lastDetectBalanceAccele.x > 0 && (lastDetectBalanceAccele.x - currentAcceleration.x) > 0) || (lastDetectBalanceAccele.x < 0 && (lastDetectBalanceAccele.x - currentAcceleration.x < 0)))
            && ((lastDetectBalanceAccele.y > 0 && (lastDetectBalanceAccele.y - currentAcceleration.y) > 0) || (lastDetectBalanceAccele.y < 0 && (lastDetectBalanceAccele.y - currentAcceleration.y < 0))))
            {
                toBalance = true;
            }
        }
        // Independently of the first test, a near-neutral input combined with a roll beyond 5
        // degrees also triggers correction.
        if (Mathf.Abs(currentAcceleration.x) < 0.3f
         && Mathf.Abs(currentAcceleration.y) < 0.15f && deltaAngleR > 5f)
        {//\u5728\u8BE5\u52A0\u901F\u5EA6\u503C\u4EE5\u5185\uff0c\u4E5F\u8BA4\u4E3A\u9700\u8981\u81EA\u52A8\u4FEE\u6B63
            toBalance = true;
        }
        lastDetectBalanceAccele = currentAcceleration;
        return toBalance;
    }

    private float CalcRotateSpeedToKeepBalance()
    {
        float eulY = thisTransform.eulerAngles.z;
        float deltaEulZ = Mathf.Abs(Mathf.DeltaAngle(eulY, 0f));
        float rotateSpeedToKeepBalanceRadio = 1;
        float rotateSpeedToKeepBalance = 40f;
        // Speed is banded by roll error: 50 degrees gives 40 deg/s, 30 gives 20, and 10 gives 10.
        // The multiplier is 1 here.
        if (deltaEulZ > 40f)
        {
            rotateSpeedToKeepBalance = 40f * rotateSpeedToKeepBalanceRadio;
        }
        else if (deltaEulZ > 20)
        {
            rotateSpeedToKeepBalance = 20f * rotateSpeedToKeepBalanceRadio;
        }
        else
        {
            rotateSpeedToKeepBalance = 10f * rotateSpeedToKeepBalanceRadio;
        }
        return rotateSpeedToKeepBalance;
    }

}
