/*
 * Config row for exchanging an amount of one resource into another, with a display order, discount
 * and repeat count.
 */
using Dravinix;

namespace Dravinix
{
    public class ResExchangeItem
    {
        public int id;
        public int displayOrd;
        public string fromRes;
        public int fromAmount;
        public string toRes;
        public int toAmount;
        public float discount;
        public int repeat;


        public override string ToString()
        {
            return DataUtil.ToString(this);
        }
    }
}
