/*
 * Describes one coat sold for one plane, with its price data and, for time-limited coats, a sale
 * window. IsSuitPlane matches the plane id, and IsVisiable decides whether the coat shows at a
 * given time.
 */
using System;

namespace Dravinix
{
    public class CoatEtcInfo
    {
        public int id;
        public int plane;
        public int coatType;//1.默认；2.限时
        public string priceType;//rmb；money
        public int priceValue;
        public int salePrice;//原价
        public int giftPrice;//出售价
        public DateTime startTime;//出售开始时间（coatType=2才有用）
        public DateTime endTime;//出售结束时间（coatType=2才有用）

        public CoatEtcInfo(int id){
            this.id = id;
        }

        public bool IsSuitPlane(int planeId)
        {
            return planeId == plane;
        }

        /// <summary>
        /// Only coatType 2 is checked against the window, and both ends are inclusive, so a time
        /// equal to startTime or endTime is still visible. Any other coatType is visible at every
        /// time.
        /// </summary>
        public bool IsVisiable(DateTime dateTime)
        {
            if (coatType == 2)
            {
                if (dateTime < startTime || dateTime > endTime)
                {
                    return false;
                }
            }
            return true;
        }

        public override string ToString()
        {
            return DataUtil.ToString(this);
        }
    }
}
