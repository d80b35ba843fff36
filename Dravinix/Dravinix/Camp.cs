/*
 * Team side backed by a byte; NONE aliases Null, so both equal 0 and compare equal.
 */
namespace Dravinix
{
    public enum Camp : byte
    {
        Null = 0,
        Red = 1,
        Blue = 2,
        NONE = Null,
    }
}
