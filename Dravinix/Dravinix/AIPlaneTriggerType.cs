/*
 * Three trigger kinds valued 0 to 2; a default-initialized field reads as T06.
 */
namespace Dravinix
{
    public enum AIPlaneTriggerType
    {
        T06 = 0,
        T25 = 1,
        T26 = 2,
    }
}
