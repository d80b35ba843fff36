/*
 * Config row for one lucky chest, holding a price type with primary and secondary values, a scale,
 * a reset interval, and prop and reward counts.
 */
namespace Dravinix
{
    public class LuckyChestCfgItem
    {
        public int id;
        public string priceType;
        public int priceValue;
        public float scale;
        public int priceValueSec;
        public float resetInterval;
        public int propNum;
        public int rewardNum;

        public override string ToString()
        {
            return DataUtil.ToString(this);
        }
    }
}
