/// <summary>
/// The RongCloud chat of earlier versions. Chat now goes through AV and MessageHandler, and no
/// code joins a RongCloud chat room any more, so it is never connected and holds no room to leave;
/// drafts saved for it stay queued.
/// </summary>
public class RongCloudChatManager : MonoSingleton<RongCloudChatManager>
{
    public bool connected { get; private set; }

    public void LeaveCurrenChatRoom()
    {
    }
}
