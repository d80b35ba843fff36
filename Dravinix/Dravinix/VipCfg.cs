/*
 * VIP purchase options with a price and duration, plus entries for extra privileges that carry an
 * icon.
 */
namespace Dravinix
{
    public class VipCfgInfo
    {
        public int id;
        public ResCost price; //按货币给的类型
        public double sustain; //续费时长按照对应的天数来给
    }

    //额外给的VIP特权
    public class VipExtraCfgInfo
    {
        public float n;
        public string icon;
    }
}
