namespace Dravinix
{
    public class GiftMsgProfile : JsonProfile, IGiftMsgProfile
    {
    }
}
