namespace Dravinix
{
    public interface IOAProfile
    {
    }
}
