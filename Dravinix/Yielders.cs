using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shared yield instructions, so coroutines do not allocate one per wait.
/// </summary>
public static class Yielders
{
    static readonly Dictionary<float, WaitForSeconds> _waitForSeconds = new Dictionary<float, WaitForSeconds>();

    public static readonly WaitForEndOfFrame EndOfFrame = new WaitForEndOfFrame();

    public static WaitForSeconds GetWaitForSeconds(float seconds)
    {
        WaitForSeconds wait;
        if (!_waitForSeconds.TryGetValue(seconds, out wait))
        {
            wait = new WaitForSeconds(seconds);
            _waitForSeconds.Add(seconds, wait);
        }
        return wait;
    }

    /// <summary>
    /// A new one each time: a realtime wait keeps its own start time.
    /// </summary>
    public static WaitForSecondsRealtime GetWaitForSecondsRealtime(float seconds)
    {
        return new WaitForSecondsRealtime(seconds);
    }
}
