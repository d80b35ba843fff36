/// <summary>
/// Avatar frame kinds; the avatar config gives them as numbers.
/// </summary>
public enum AvatarBoxType
{
    Free,
    Limit,
}
