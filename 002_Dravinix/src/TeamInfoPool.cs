public class TeamInfoPool : Singleton<TeamInfoPool>
{
}
