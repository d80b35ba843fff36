namespace Dravinix
{
    public class AIStateEnterCond
    {
    }
}
