/*
 * Daily task states; None is 3 rather than 0, so a default-initialized value reads as ToBeDone.
 */
namespace Dravinix
{
    public enum DailyTaskState
    {
        ToBeDone = 0,
        WaitReceive = 1,
        Timing = 2,
        None = 3,
    }
}
