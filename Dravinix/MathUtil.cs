using UnityEngine;

public static class MathUtil
{
    /// <summary>
    /// v turned by angle degrees about axis.
    /// </summary>
    public static Vector3 RotateVector3(Vector3 v, Vector3 axis, float angle)
    {
        return Quaternion.AngleAxis(angle, axis) * v;
    }

    /// <summary>
    /// The same angle in [0, 360).
    /// </summary>
    public static float PruneAngleTo_0_360(float angle)
    {
        angle %= 360f;
        return angle < 0 ? angle + 360f : angle;
    }

    /// <summary>
    /// An angle brought within one turn of 0, then clamped to [min, max].
    /// </summary>
    public static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360f) angle += 360f;
        if (angle > 360f) angle -= 360f;
        return Mathf.Clamp(angle, min, max);
    }
}
