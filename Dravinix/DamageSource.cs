/// <summary>
/// Damage origins with implicit values, where Unknown is 0, so an unset value reads as Unknown.
/// </summary>
public enum DamageSource
{
    Unknown,
    Cannon,
    Missile
}
