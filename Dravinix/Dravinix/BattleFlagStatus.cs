/*
 * Battle flag states backed by a byte, with AtTheBase as the zero default.
 */
namespace Dravinix
{
    public enum BattleFlagStatus : byte
    {
        AtTheBase = 0,
        Moving = 1,
        Idle = 2,
    }
}
