/*
 * Player sign-in record: its reward scheme, the received day and the current day index.
 * canReceiveToday is returned through an out parameter.
 */
using System;
using System.Collections.Generic;

namespace Dravinix
{
    public interface IDailySignRwdProfile
    {
        void LoadProfile(Dictionary<String, Object> content);
        Int32 RewardScheme { get; }
        void ReceiveDailySignRwd(Int32 dayIdx);
        Int32 GetCurrentDayIdx(out Boolean canReceiveToday);
        Int32 GetReceiveDay();

        void TryRefreshRefreshDailySignRwd();
    }
}
