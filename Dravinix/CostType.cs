/// <summary>
/// none is 0 and gold is 1; the rest count on, so darkCrystal is 6. Gold and Cash are other names
/// of gold and diamond.
/// </summary>
public enum CostType
{
    none = 0,
    gold = 1,
    diamond,
    powerFragment,
    powerShard,
    powerCrystal,
    darkCrystal,
    Gold = gold,
    Cash = diamond
}
