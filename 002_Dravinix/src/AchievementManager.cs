public class AchievementManager : Singleton<AchievementManager>
{
}
