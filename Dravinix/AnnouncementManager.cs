/// <summary>
/// Whether the server's announcement is still to be shown; OK on its page clears the flag.
/// </summary>
public class AnnouncementManager : Singleton<AnnouncementManager>
{
    public bool ShowAnnouncement;

    /// <summary>
    /// Any announcement that the server sends with text in it is to be shown.
    /// </summary>
    public void InitAnnouncement(object announcement)
    {
        ShowAnnouncement = announcement != null && announcement.ToString() != string.Empty;
    }
}
