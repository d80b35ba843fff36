public class PlayerProfilePool : Singleton<PlayerProfilePool>
{
}
