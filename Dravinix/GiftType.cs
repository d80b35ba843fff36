/// <summary>
/// Two gift kinds with implicit values, where A is 0 and the default.
/// </summary>
public enum GiftType
{
    A,
    B
}
