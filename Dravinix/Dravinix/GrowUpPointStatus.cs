/*
 * Grow-up point states returned by IGrowUpProfile.GetGrowUpPointStatus; Unable aliases Lock.
 */
namespace Dravinix
{
    public enum GrowUpPointStatus
    {
        Lock = 0,
        Achieve = 1,
        Recieved = 2,
        Unable = Lock,
    }
}
