/*
 * Ways an addition can be applied, with None as the zero default.
 */
namespace Dravinix
{
    public enum AdditionType
    {
        None = 0,
        BaseAdd = 1,
        Add = 2,
        Replease = 3,
        PerAdd = 4,
        PerRedu = 5,
    }
}
