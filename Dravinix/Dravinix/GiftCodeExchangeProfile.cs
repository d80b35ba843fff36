using System.Collections.Generic;

namespace Dravinix
{
    /// <summary>
    /// The player's gift code exchange: the exchange period ("id") in which the player already
    /// exchanged a code ("rcv").
    /// </summary>
    public class GiftCodeExchangeProfile : IGiftCodeExchangeProfile
    {
        private int periodId;
        private int received;

        public void LoadProfile(Dictionary<string, object> content)
        {
            periodId = content != null ? DataUtil.TryGetInt(content, "id") : 0;
            received = content != null ? DataUtil.TryGetInt(content, "rcv") : 0;
        }

        /// <summary>
        /// A code can be exchanged once per running exchange period.
        /// </summary>
        public bool CanDoExchange(string giftCode)
        {
            if (string.IsNullOrEmpty(giftCode))
                return false;
            var period = CfgDataCollection.GetGiftCodeExchangeCfgData().GetActivePeriod(TimeManager.Inst.ClientTrustyNowTime);
            return period != null && !(period.id == periodId && received > 0);
        }

        public void ExchangeGiftCode(string giftCode)
        {
            if (CanDoExchange(giftCode))
                Client.Request("ExchangeGiftCode", giftCode);
        }
    }
}
