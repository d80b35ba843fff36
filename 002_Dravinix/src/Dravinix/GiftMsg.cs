namespace Dravinix
{
    public class GiftMsg
    {
    }
}
