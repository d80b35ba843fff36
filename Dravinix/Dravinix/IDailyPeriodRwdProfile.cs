/*
 * Player daily period reward records, loaded from a string-keyed dictionary, that report a
 * period's state and receive its reward.
 */
using System;
using System.Collections.Generic;

namespace Dravinix
{
    public interface IDailyPeriodRwdProfile
    {
        void LoadProfile(Dictionary<String, Object> content);

        DailyPeriodRwdState GetPeriodState(Int32 periodId);

        void ReceiveDailyPeriodRwd(Int32 periodId);
    }
}
