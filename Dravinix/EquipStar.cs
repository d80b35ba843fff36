using UnityEngine;

/// <summary>
/// A star of an equipment's level, animated by a scale and an alpha curve.
/// </summary>
public class EquipStar : MonoBehaviour
{
    public enum ScaleAniCurveType
    {
        CONSTANT = 0,
        UPGRADE = 1,
    }

    public enum AlphaAniCurveType
    {
        CONSTANT = 0,
        UPGRADE = 1,
    }
}
