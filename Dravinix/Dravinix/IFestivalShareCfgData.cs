/*
 * Reward share periods, looked up as the one active at a given time, by period id, or all at once.
 */
using System;
using System.Collections.Generic;

namespace Dravinix
{
    public interface IFestivalShareCfgData : ICfgData
    {
        RewardSharePeriod GetActivePeriod(DateTime dateTime);
        RewardSharePeriod GetPeriod(Int32 periodId);
        List<RewardSharePeriod> GetAllPeriod();
    }
}
