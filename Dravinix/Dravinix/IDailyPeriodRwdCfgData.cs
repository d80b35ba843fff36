/*
 * Text config of daily reward periods, looked up by time, by id, or all at once.
 */
using System;
using System.Collections.Generic;

namespace Dravinix
{
    public interface IDailyPeriodRwdCfgData : ITextCfgData
    {
        DailyPeriodRwdCfgItem GetActivePeriod(DateTime dateTime);
        DailyPeriodRwdCfgItem GetPeriod(Int32 id);
        List<DailyPeriodRwdCfgItem> GetAllPeriod();
    }
}
