/*
 * JSON-backed check of whether a festival gift can be bought, by id and string index.
 */
using System;

namespace Dravinix
{
    public interface IIAPFestivalGiftProfile : IJsonProfile
    {
        Boolean CanBuy(Int32 id, String index);
    }
}
