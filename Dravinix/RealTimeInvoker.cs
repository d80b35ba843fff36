using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Calls an action after a delay in real time, so a paused game (timeScale 0) does not hold it up.
/// </summary>
public class RealTimeInvoker : MonoSingleton<RealTimeInvoker>
{
    public static void InvokeDelay(Action action, float delay)
    {
        Inst.StartCoroutine(Run(action, delay));
    }

    static IEnumerator Run(Action action, float delay)
    {
        yield return new WaitForSecondsRealtime(delay);
        action();
    }
}
