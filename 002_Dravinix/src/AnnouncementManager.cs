public class AnnouncementManager : Singleton<AnnouncementManager>
{
}
