using UnityEngine;

/// <summary>
/// 舵偏角
/// </summary>
[System.Serializable]
public class RudderAngle
{
    /// <summary>
    /// 侧楯
    /// </summary>
    public StringVector3Dictionary Spoiler;

    /// <summary>
    /// 平尾
    /// </summary>
    public StringFloatDictionary HorizontalTrail;

    /// <summary>
    /// 主翼平尾
    /// </summary>
    public StringFloatDictionary FrontHorizontalTrail;

    /// <summary>
    /// 垂尾
    /// </summary>
    public float VerticalTrail;

    /// <summary>
    /// 主翼
    /// </summary>
    public StringFloatDictionary Wing;
}

/// <summary>
/// A concrete non-generic subclass, so Unity can serialize it.
/// </summary>
[System.Serializable]
public class StringRudderAngleDictionary : SerializableDictionary<string, RudderAngle>
{
}

/// <summary>
/// 舵偏角规格
/// </summary>
[CreateAssetMenu(fileName = "RudderAngleData.asset", menuName = "RudderAngleData", order = 0x834)]
public class RudderAngleData : ScriptableObject
{
    /// <summary>
    /// Each key maps to one full set of surface angles.
    /// </summary>
    public StringRudderAngleDictionary RudderAngles;

    /// <summary>
    /// On by default for newly created assets.
    /// </summary>
    public bool EnableSpeedDownEffect = true;
}
