using UnityEngine;

/// <summary>
/// A range from Min to Max; from a Vector2 (x, y) as (Min, Max).
/// </summary>
[System.Serializable]
public struct Threshold
{
    public float Min;
    public float Max;

    public static explicit operator Threshold(Vector2 v)
    {
        return new Threshold { Min = v.x, Max = v.y };
    }

    public float Clamp(float value)
    {
        return Mathf.Clamp(value, Min, Max);
    }
}
