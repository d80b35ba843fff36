using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One premium boost. costVal and time are parallel lists indexed together.
/// </summary>
public class Premium
{
    /// <summary>
    /// 体验主键ID
    /// </summary>
    public int id;
    /// <summary>
    /// 体验群组
    /// </summary>
    public PremiumType type;
    /// <summary>
    /// 开启方式
    /// </summary>
    public CostType costType;
    /// <summary>
    /// 花费（开启代币数量，小于0为不可开启，周期性体验默认为0）
    /// </summary>
    public List<int> costVal;
    /// <summary>
    /// 时间（免费:时限 付费:时长）
    /// </summary>
    public List<int> time;
    /// <summary>
    /// 体验效果（依据体验type不同而产生差异）
    /// </summary>
    public float affect;

    public Premium()
    {
    }

    public override string ToString()
    {
        return string.Format("[Premium: id={0}, type={1}, costType={2}, costVal={3}, time={4}, affect={5}]",
            id, type, costType, MiniJSON.Json.Serialize(costVal), MiniJSON.Json.Serialize(time), affect);
    }
}
