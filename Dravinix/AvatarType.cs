/// <summary>
/// Avatar kinds; the avatar config gives them as numbers.
/// </summary>
public enum AvatarType
{
    Free,
    Limit,
    VIP,
    Gal,
    Flag,
    Unavailable,
}
