namespace Dravinix
{
    public interface IAIBasicState
    {
    }
}
