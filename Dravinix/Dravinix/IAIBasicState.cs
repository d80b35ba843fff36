namespace Dravinix
{
    /// <summary>
    /// Marks a state of the AI plane state machines.
    /// </summary>
    public interface IAIBasicState
    {
    }
}
