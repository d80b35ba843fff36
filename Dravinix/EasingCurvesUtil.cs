/*
 * Easing picks a formula by EaseType and adds a fraction of the span to start. Enum members
 * without a case, linear among them, fall to Mathf.Lerp, which clamps value to 0..1, while the
 * other formulas take value unclamped.
 */
using UnityEngine;

/// <summary>
/// Easing curves: each gives the value between start and end at value (0 to 1) of the way.
/// </summary>
public static class EasingCurvesUtil
{
    public enum EaseType
    {
        linear,
        easeOutQuint,
        easeOutSine,
        InOutSine,
    }

    public static float Easing(float start, float end, float value, EaseType type)
    {
        switch (type)
        {
            case EaseType.easeOutQuint:
                // Shifting value down by 1 makes the fifth-power term run from -1 to 0. At 0.5 it
                // gives 1 - 0.03125 = 0.96875 of the span.
                value--;
                return (end - start) * (value * value * value * value * value + 1) + start;
            case EaseType.easeOutSine:
                return (end - start) * Mathf.Sin(value * Mathf.PI / 2) + start;
            case EaseType.InOutSine:
                return -(end - start) / 2 * (Mathf.Cos(Mathf.PI * value) - 1) + start;
            default:
                return linear(start, end, value);
        }
    }

    public static float linear(float start, float end, float value)
    {
        return Mathf.Lerp(start, end, value);
    }

    public static float easeInQuad(float start, float end, float value)
    {
        return (end - start) * value * value + start;
    }

    public static float easeOutQuad(float start, float end, float value)
    {
        return -(end - start) * value * (value - 2) + start;
    }

    public static float easeOutElastic(float start, float end, float value)
    {
        // At 0 the formula gives start exactly, but at 1 it misses end by 2^-10 times a sine, so
        // both ends are returned directly.
        if (value <= 0) return start;
        if (value >= 1) return end;
        const float p = 0.3f;
        return (end - start) * Mathf.Pow(2, -10 * value) * Mathf.Sin((value - p / 4) * (2 * Mathf.PI) / p) + end;
    }
}
