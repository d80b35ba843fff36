/// <summary>
/// What the account warning asks: nothing, to bind the account or to switch to another.
/// </summary>
public enum AuthBindOrSwitch
{
    none,
    bingding,
    swithcing,
}
