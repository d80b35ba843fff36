namespace Dravinix
{
    public class GiftCodeExchangeProfile : JsonProfile, IGiftCodeExchangeProfile
    {
    }
}
