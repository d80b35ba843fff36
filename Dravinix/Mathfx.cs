/// <summary>
/// Float helpers for angles, which hand range work to MathUtil, plus a three-way minimum built from
/// nested comparisons.
/// </summary>
public static class Mathfx
{
    public static float ClampAngle(float angle, float min, float max)
    {
        return MathUtil.ClampAngle(angle, min, max);
    }

    /// <summary>
    /// The same angle in [-180, 180).
    /// </summary>
    public static float NormalizeAngleHalf(float angle)
    {
        return MathUtil.PruneAngleTo_0_360(angle + 180f) - 180f;
    }

    public static float Min(float a, float b, float c)
    {
        return a < b ? (a < c ? a : c) : (b < c ? b : c);
    }
}
