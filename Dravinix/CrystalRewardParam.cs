/*
 * Holds one reward configuration as three arrays: probabilities, starting amounts and increment
 * limits.
 */
using MiniJSON;

/// <summary>
/// 生物晶体参数
/// </summary>
public class CrystalRewardParam
{
    /// <summary>
    /// 概率
    /// </summary>
    private float[] prob;

    public float[] Prob
    {
        get { return prob; }
    }

    /// <summary>
    /// 起始数量
    /// </summary>
    private int[] amount;

    public int[] Amount
    {
        get { return amount; }
    }

    /// <summary>
    /// 增量限额
    /// </summary>
    private int[] limitAmount;

    public int[] LimitAmount
    {
        get { return limitAmount; }
    }

    /// <summary>
    /// The given arrays are stored by reference, and the getters return those same arrays. A caller
    /// that writes into one changes the shared configuration.
    /// </summary>
    public CrystalRewardParam(float[] prob, int[] amount, int[] limitAmount)
    {
        this.prob = prob;
        this.amount = amount;
        this.limitAmount = limitAmount;
    }

    public override string ToString()
    {
        return string.Format("[CrystalRewardParam: prob={0}, amount={1}, limitAmount={2}]",
            Json.Serialize(this.prob), Json.Serialize(this.amount), Json.Serialize(this.limitAmount));
    }
}
