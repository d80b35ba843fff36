/*
 * Config row for one repository item, holding usage, a maximum amount, sell price, order, an
 * effect with value and duration, and an expiry date that applies when hasExpiry is set.
 */
using System;

namespace Dravinix
{
    public class RepositoryCfgRes
    {
        public string id;
        public int usage;
        public int maxAmount;
        public int sellPrice;
        public int order;
        public int effectId;
        public float effectValue;
        public int effectDuration;
        public DateTime expiryDate;
        public bool hasExpiry;

        public override string ToString()
        {
            return DataUtil.ToString(this);
        }
    }
}
