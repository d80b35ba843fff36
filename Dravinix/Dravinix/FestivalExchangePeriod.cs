/*
 * Extends BasicOACfgPeriod with the vouchers that can be exchanged during one festival period, and
 * looks a voucher up by its id.
 */
using System.Collections.Generic;
using MiniJSON;

namespace Dravinix
{
    public class FestivalExchangePeriod : BasicOACfgPeriod
    {
        public List<FestivalExchangeVoucher> voucherList;

        public FestivalExchangePeriod():base()
        {
            voucherList = new List<FestivalExchangeVoucher>();
        }

        /// <summary>
        /// Scans the list in order and returns the first voucher with a matching id, so with
        /// duplicate ids the earlier one wins. Returns null when no voucher matches.
        /// </summary>
        public FestivalExchangeVoucher GetFestivalExchangeVoucher(int voucherId)
        {
            for(int i=0; i<voucherList.Count; ++i)
            {
                if (voucherList[i].voucherId == voucherId)
                {
                    return voucherList[i];
                }
            }

            return null;
        }

        public override string ToString()
        {
            return string.Format("[FestivalLoginCfgItem: id={0}, tag={1}, startTime={2}, endTime={3}, voucherList={4}]",
                id, tag, startTime, endTime, Json.Serialize(voucherList));
        }
    }
}
