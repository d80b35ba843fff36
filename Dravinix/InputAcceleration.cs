/*
 * Turns the device accelerometer into a two-axis steering value in [-1, 1], measured against a
 * neutral pose that SetNeutralVector captures and smoothed by a running average.
 */
using Dravinix;
using UnityEngine;

[System.Serializable]
public class InputAcceleration
{
    public float sensitivity = 1;
    public Vector2 maxAcceleration = new Vector2(0.3946309f, 0.4369127f) ;
    public Vector2 currentAcceleration;

    [Range(-1, 1)] public float manualX;
    [Range(-1, 1)] public float manualY;

    private Vector3 ax;
    private Vector3 az;
    private Vector3 cacheResult;
    public int inputSmoothCacheCnt = 6;

    public void DoUpdate()
    {
        currentAcceleration = GetAcceleration();
        currentAcceleration.x = Mathf.Clamp(currentAcceleration.x, -1, 1);
        currentAcceleration.y = Mathf.Clamp(currentAcceleration.y, -1, 1);
    }

    /// <summary>
    /// The result is (-s * dot(acc, az) / max.x, s * dot(acc, ax) / max.y), and IsRevertY flips the
    /// sign of x. For example, a dot of 0.2 with max.x 0.3946309 gives x = -0.507. DoUpdate then
    /// clamps each component, so tilt beyond maxAcceleration saturates at plus or minus 1.
    /// </summary>
    private Vector2 GetAcceleration()
    {
        Vector3 acc = StripNoise(Input.acceleration);
        Vector2 value;

        value = Vector2.zero;
        value.x = -Vector3.Dot(acc, ax);
        value.y = -Vector3.Dot(acc, az);

        float temp = value.x;
        value.x = -value.y;
        value.y = -temp;

        value *= sensitivity;

        if (ProfileMgr.LocalUserProfile.IsRevertY)
        {
            value.x = -value.x;
        }

        value.x = value.x / maxAcceleration.x;
        value.y = value.y / maxAcceleration.y;

        return new Vector2(-value.x, value.y);
    }

    /// <summary>
    /// Builds two unit axes perpendicular to the current gravity reading, so holding this pose
    /// reads zero on both. A reading parallel to the x axis gives zero axes and therefore constant
    /// zero input.
    /// </summary>
    public void SetNeutralVector()
    {
        var acc = Input.acceleration;
        az = Vector3.Cross(acc, new Vector3(1, 0, 0)).normalized;
        ax = Vector3.Cross(az, acc).normalized;
    }

    public void ResetInput()
    {
        currentAcceleration = Vector2.zero;
        cacheResult = Vector3.zero;
    }


    /// <summary>
    /// Each new sample weighs 1/inputSmoothCacheCnt. With 6, starting from zero, a reading of (0,
    /// 0, -1) gives (0, 0, -1/6).
    /// </summary>
    private Vector3 StripNoise(Vector3 currentInput)
    {
        cacheResult = ((cacheResult * (inputSmoothCacheCnt - 1)) + currentInput) / inputSmoothCacheCnt;
        return cacheResult;
    }

    public Vector3 Ax
    {
        get { return ax; }
        set { ax = value; }
    }

    public Vector3 Az
    {
        get { return az; }
        set { az = value; }
    }
}
