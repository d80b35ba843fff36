/// <summary>
/// none is 0 and gold is 1; the rest count on, so darkCrystal is 6.
/// </summary>
public enum CostType
{
    none = 0,
    gold = 1,
    diamond,
    powerFragment,
    powerShard,
    powerCrystal,
    darkCrystal
}
