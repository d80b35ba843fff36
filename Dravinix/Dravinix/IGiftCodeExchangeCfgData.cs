/*
 * Gift code exchange periods: the one active at a given time, one by id, or the full list.
 */
using System;
using System.Collections.Generic;

namespace Dravinix
{
    public interface IGiftCodeExchangeCfgData : ICfgData
    {
        GiftCodeExchangePeriod GetActivePeriod(DateTime dateTime);
        GiftCodeExchangePeriod GetPeriod(Int32 id);
        List<GiftCodeExchangePeriod> GetAllPeriod();
    }
}
