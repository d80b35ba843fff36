/*
 * Player count of exchanges made for each voucher, loaded from a string-keyed dictionary.
 */
using System;
using System.Collections.Generic;

namespace Dravinix
{
    public interface IFestivalExchangeProfile
    {
        void LoadProfile(Dictionary<String, Object> content);

        Int32 GetExchangeTimes(Int32 voucherId);
        void FestivalExchange(Int32 voucherId);

        void AddExchangeTime(Int32 voucherId);
    }
}
