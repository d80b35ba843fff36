// Stand-in for NGUI's RealTime: time that runs on regardless of the time scale.
using UnityEngine;

public class RealTime
{
    public static float time { get { return Time.realtimeSinceStartup; } }

    public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}
