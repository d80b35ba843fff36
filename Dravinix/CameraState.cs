/// <summary>
/// Camera states with implicit values 0 to 4, where Normal is the default and the DFM phases come
/// between it and VoidMissile.
/// </summary>
public enum CameraState
{
    Normal,
    DFM_Enter,
    DFM_Follow,
    DFM_Exit,
    VoidMissile
}
