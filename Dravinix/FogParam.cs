/*
 * Serializable set of environment settings for sky colour, fog colour and range, and water
 * transparency.
 */
using UnityEngine;

/// <summary>
/// 环境变化参数
/// </summary>
[System.Serializable]
public class FogParam
{
    /// <summary>
    /// The default curve runs from (0,0) to (1,1) with slope 1 on both keys, so it begins as a
    /// straight line.
    /// </summary>
    public AnimationCurve MixCure = new AnimationCurve(new Keyframe(0, 0f, 0, 1), new Keyframe(1f, 1f, 1, 0));
    public Color SkyboxColor = Color.white;
    public Gradient FogColor;
    public float FogStartDistance;
    public float FogEndDistance;
    public AnimationCurve WaterAlphaCure = new AnimationCurve(new Keyframe(0, 0f, 0, 1), new Keyframe(1f, 1f, 1, 0));
}
