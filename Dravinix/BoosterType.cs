/// <summary>
/// Boost ids as the boost icons use them.
/// </summary>
public enum BoosterType
{
    EXPERIENCE,
    BOUNTY,
    ATTACK,
    ARMOR,
}
