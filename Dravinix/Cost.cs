/// <summary>
/// Holds a cost as a type plus an integer amount; SetValue changes the object in place, so every
/// holder of the same instance sees the new values, including the shared None instance.
/// </summary>
public class Cost
{
    /// <summary>
    /// 类型
    /// </summary>
    private CostType costType;

    /// <summary>
    /// 数量
    /// </summary>
    private int costValue;

    public Cost(CostType costType, int costValue)
    {
        this.costType = costType;
        this.costValue = costValue;
    }

    /// <summary>
    /// The parameterless constructor gives a none type with amount 0, while the static None uses
    /// int.MaxValue, so the two are not equal in value.
    /// </summary>
    public Cost()
    {
        this.costType = CostType.none;
        this.costValue = 0;
    }

    /// <summary>
    /// 无
    /// </summary>
    public static readonly Cost None = new Cost(CostType.none, int.MaxValue);

    /// <summary>
    /// 类型
    /// </summary>
    public CostType CostType
    {
        get
        {
            return this.costType;
        }
    }

    /// <summary>
    /// 也许是负数
    /// </summary>
    public int CostValue
    {
        get
        {
            return this.costValue;
        }
    }

    /// <summary>
    /// 设定值
    /// </summary>
    public void SetValue(CostType costType, int costValue)
    {
        this.costType = costType;
        this.costValue = costValue;
    }

    public override string ToString()
    {
        return string.Format("[Cost: costType={0}, costValue={1}]", costType, costValue);
    }
}
