/// <summary>
/// Premium kinds with implicit values, where None is 0 and therefore the unset value.
/// </summary>
public enum PremiumType
{
    None,
    Exp,
    Gold,
    Attack,
    Armor
}
