namespace Dravinix
{
    public class AIStateFixedParam
    {
    }
}
