/*
 * Festival exchange periods, looked up as the one active at a given time, by id, or as a full
 * list.
 */
using System;
using System.Collections.Generic;

namespace Dravinix
{
    public interface IFestivalExchangeCfgData : ICfgData
    {
        FestivalExchangePeriod GetActivePeriod(DateTime dateTime);
        FestivalExchangePeriod GetPeriod(Int32 id);
        List<FestivalExchangePeriod> GetAllPeriod();
    }
}
