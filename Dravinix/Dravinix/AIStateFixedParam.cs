namespace Dravinix
{
    /// <summary>
    /// Configured timing of one AI plane state: how long it lasts once entered and how long after
    /// entering it may not be picked again.
    /// </summary>
    public class AIStateFixedParam
    {
        public float Sustain;
        public float Cooldown;
    }
}
