/*
 * Daily task records per slot, loaded from a string, plus the time until the next refresh as a
 * Double.
 */
using System;

namespace Dravinix
{
    public interface IDailyTaskProfile
    {
        void LoadProfile(String content);
        DailyTaskRecordDetail GetDailyTaskRecordDetail(Int32 slotId);
        Double TimeToNextRefresh();
        void ReceiveDailyTaskReward(Int32 slotId, Int32 positionId);
    }
}
