/// <summary>
/// Behaviour that changes a player's PvP reputation.
/// </summary>
public enum EReputationType
{
    TIMEOUT,
    DICONNECTTIME___LESS_THAN_20S,
    DICONNECTTIME___LESS_THAN_60S,
    DICONNECTTIME___MORE_THAN_60S,
}
