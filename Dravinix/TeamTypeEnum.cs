/// <summary>
/// Team types valued 0 to 2, where TeamType_Allow is 0 and the default.
/// </summary>
public enum TeamTypeEnum
{
    TeamType_Allow,
    TeamType_Verify,
    TeamType_Closed,
}
