/// <summary>
/// Shake kinds valued 0 to 6, where LostSpeed, not NormalFly, is the default.
/// </summary>
public enum ShakeType
{
    LostSpeed,
    CannonFire,
    ShootByMissile,
    ShootByCannon,
    UpSpeed,
    NormalFly,
    MovieShake
}
