/// <summary>
/// Team availability with two values, where TEAM_UNAVAILABLE is 0 and the default.
/// </summary>
public enum TeamStatusEnum
{
    TEAM_UNAVAILABLE,
    TEAM_AVAILABLE
}
