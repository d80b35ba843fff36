/// <summary>
/// Reward kinds of the bonus configs; config names them.
/// </summary>
public enum BonusType
{
    gold,
    diamond,
    powerCrystal,
    powerFragment,
    powerShard,
    cannon,
    missile,
}
