/*
 * Achievement progress states, reported as an Int32 by IAchievementProfile.CalcAchievementDetail.
 */
namespace Dravinix
{
    public enum AchievementState
    {
        Working = 0,
        WaitReceive = 1,
        Received = 2,
    }
}
