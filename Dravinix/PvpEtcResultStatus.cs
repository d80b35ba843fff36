/// <summary>
/// Extra PVP result statuses, where Other is 0 and the default, ahead of the disconnect and cancel
/// cases.
/// </summary>
public enum PvpEtcResultStatus
{
    Other,
    LocalDisconnected,
    RemoteDisconnected,
    CancelWaitRemote
}
