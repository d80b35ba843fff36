/*
 * Describes one exchange voucher: how many times it may be exchanged, the resources given up
 * (fromRes) and the resources received (toRes). The constructor starts both lists empty, so a new
 * voucher has no null lists.
 */
using System.Collections.Generic;
using MiniJSON;

namespace Dravinix
{
    public class FestivalExchangeVoucher
    {
        public int voucherId;
        public int maxExchangeTimes;
        public List<ActivityRes> fromRes;
        public List<ActivityRes> toRes;
        public FestivalExchangeVoucher()
        {
            fromRes = new List<ActivityRes>();
            toRes = new List<ActivityRes>();
        }

        public override string ToString()
        {
            return string.Format("[FestivalExchangeVoucher: voucherId={0}, maxExchangeTimes={1}, fromRes={2}, toRes={3}]", 
                voucherId, maxExchangeTimes, Json.Serialize(fromRes), Json.Serialize(toRes));
        }
    }
}
