/*
 * DFM ring states, with Idle as the zero default.
 */
namespace Dravinix
{
    public enum DFMRingStatus
    {
        Idle = 0,
        Bringin = 1,
        Trace = 2,
        MoveBack = 3,
        Bringout = 4,
    }
}
