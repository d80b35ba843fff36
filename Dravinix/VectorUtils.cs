/*
 * Checks that all three components of a Vector3, or all four of a Quaternion, are finite numbers,
 * rejecting any infinity or NaN; the quaternion's length is not checked.
 */
using UnityEngine;
public class VectorUtils
{
    public static bool IsValid(Vector3 vector3)
    {
        // Either sign of infinity fails, as does NaN in the next check.
        if (float.IsInfinity(vector3.x) || float.IsInfinity(vector3.y) || float.IsInfinity(vector3.z))
            return false;

        if (float.IsNaN(vector3.x) || float.IsNaN(vector3.y) || float.IsNaN(vector3.z))
            return false;

        return true;
    }

    public static bool IsValid(Quaternion quaternion)
    {
        if (float.IsInfinity(quaternion.x) || float.IsInfinity(quaternion.y) || float.IsInfinity(quaternion.z)||float.IsInfinity(quaternion.w))
        {
            return false;
        }

        if (float.IsNaN(quaternion.x) || float.IsNaN(quaternion.y) || float.IsNaN(quaternion.z) || float.IsNaN(quaternion.w))
        {
            return false;
        }

        return true;
    }
}
