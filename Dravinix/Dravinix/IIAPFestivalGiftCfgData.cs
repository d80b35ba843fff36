/*
 * Reports whether a festival is running and returns its active gift.
 */
using System;

namespace Dravinix
{
    public interface IIAPFestivalGiftCfgData : ICfgData
    {
        Boolean IsFestival();
        FestivalGift GetActiveFestivalGift();
    }
}
