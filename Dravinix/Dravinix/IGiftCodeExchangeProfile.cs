/*
 * Checks whether a gift code can be exchanged and performs the exchange, using state loaded from a
 * dictionary.
 */
using System;
using System.Collections.Generic;

namespace Dravinix
{
    public interface IGiftCodeExchangeProfile
    {
        void LoadProfile(Dictionary<String, Object> content);

        Boolean CanDoExchange(String giftCode);
        void ExchangeGiftCode(String giftCode);
    }
}
