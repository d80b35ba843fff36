namespace Dravinix
{
    public class GameEtcProfile : JsonProfile, IGameEtcProfile
    {
    }
}
