/*
 * Plain data record of a reset start time and two purchase counters.
 */
namespace Dravinix
{
    public class LuckyChestRecordItem
    {
        public double resetStartTime;
        public int purchaseCnt;
        public int totalPurchaseCnt;
    }
}
