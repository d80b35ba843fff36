/// <summary>
/// Target scopes with implicit values, where BOTH is 0, so an unset value reads as BOTH.
/// </summary>
public enum TargetType
{
    BOTH,
    GROUND,
    AIR
}
