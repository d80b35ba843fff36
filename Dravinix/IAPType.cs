/// <summary>
/// Implicit values 0 to 6; Disposable is the default.
/// </summary>
public enum IAPType
{
    Disposable,
    Monthly,
    Starter,
    Weekend,
    Special,
    StorePushPlane,
    Gold
}
