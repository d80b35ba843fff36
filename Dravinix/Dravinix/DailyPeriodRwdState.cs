/*
 * Reward period states returned by IDailyPeriodRwdProfile.GetPeriodState; NotArrive aliases
 * TimeNotArrived.
 */
namespace Dravinix
{
    public enum DailyPeriodRwdState
    {
        TimeNotArrived = 0,
        CanReceive = 1,
        Received = 2,
        Passed = 3,
        NotArrive = TimeNotArrived,
    }
}
