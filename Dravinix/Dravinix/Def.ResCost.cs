/*
 * A resource cost made of a cost type kept as a string and an amount. It can be built from a
 * CostType enum, a type string or a "type:amount" string, and it can check affordability through
 * ResHelper or report whether it is free.
 */
using GameFramework;

using XLua;

namespace Dravinix
{
    /// <summary>
    /// 资源消耗
    /// </summary>
    [Hotfix]
    public partial class ResCost
    {
        public string CostType;
        public int CostValue;
        public ResCost(CostType costType, int costValue)
        {
            // Stores the enum's name, the same form the string constructors take.
            this.CostType = costType.ToString();
            this.CostValue = costValue;
        }
        public ResCost(string costType, int costValue)
        {
            this.CostType = costType;
            this.CostValue = costValue;
        }

        // Parses "type:amount", e.g. "diamond:50".
        public ResCost(string costStr)
        {
            // Input without a colon throws IndexOutOfRangeException and a non-numeric amount
            // throws FormatException. Text after a second colon is ignored.
            string[] parts = costStr.Split(':');
            this.CostType = parts[0];
            this.CostValue = int.Parse(parts[1]);
        }

        public bool IsResEnough()
        {
            return ResHelper.IsResEnough(this);
        }

        public void SetValue(string costType, int costValue)
        {
            this.CostType = costType;
            this.CostValue = costValue;
        }

        public static ResCost FromString(string costStr)
        {
            return new ResCost(costStr);
        }

        public override string ToString()
        {
            return string.Format("[Cost: costType={0}, costValue={1}]", CostType, CostValue);
        }
        //是不是free的
        //换飞机是免费活动 有些永久 免费
        public bool IsFree()
        {
            // Zero and negative amounts both count as free.
            return CostValue <= 0;
        }
    }
}
