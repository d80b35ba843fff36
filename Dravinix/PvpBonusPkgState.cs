/// <summary>
/// PVP bonus package states valued 0 to 2, where WaitComplete, not WaitStart, is the default.
/// </summary>
public enum PvpBonusPkgState
{
    WaitComplete,
    WaitReceive,
    WaitStart
}
