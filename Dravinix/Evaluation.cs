/*
 * Declares enumerations for evaluation kinds, control schemes, player control states and plane
 * names.
 */
using UnityEngine;
using MyDebug;
using EZData;

public enum EvaluateType
{
    pass,
    playerHP,
    limitTime,
    protectedHP,
    specificWaveLimitTime,
}
public enum ControlType
{
    ACCELERATION,
    JOYSTICK
}
public enum PlayerControlState
{
    Normal,
    SpecialMoveLeft,
    SpecialMoveRight,
    SpecialMoveUp,
    SpecialMoveDown,
    Dfm_Up,
    Dfm_Down,
}
public enum PlaneNames
{
    /// <summary>
    /// The later members count up by one from this zero, so each plane's value follows its order
    /// here.
    /// </summary>
    J7=0,
    A10,
    F4,
    J10,
    F14,
    MIRAGE,
    F35,
    F16,
    F15,
    SU27,
    RAFALE,
    SU37,
    F22,
    TYPHOON,
    SU47,
    FA18,
    T50,
}
