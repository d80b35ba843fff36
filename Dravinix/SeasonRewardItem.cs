/*
 * One bindable row of the season reward popup: a rank label and a reward text, each held in an
 * EZData Property and exposed through a [Binding] wrapper. SeasonRewardInfoPage reuses these rows
 * and rewrites both values each time it is shown.
 */
using EZData;

public class SeasonRewardItem : Context
{
    private readonly Property<string> _privateRankLabelProperty = new Property<string>();
    private readonly Property<string> _privateRewardProperty = new Property<string>();
    /// <summary>
    /// 对应排名label
    /// </summary>
    public Property<string> RankLabelProperty
    {
        get
        {
            return _privateRankLabelProperty;
        }
    }

    [Binding]
    public string RankLabel
    {
        get
        {
            return RankLabelProperty.GetValue();
        }
        set
        {
            RankLabelProperty.SetValue(value);
        }
    }
    /// <summary>
    /// 奖励数量
    /// </summary>
    public Property<string> RewardProperty
    {
        get
        {
            return _privateRewardProperty;
        }
    }

    [Binding]
    public string Reward
    {
        get
        {
            return RewardProperty.GetValue();
        }
        set
        {
            RewardProperty.SetValue(value);
        }
    }
}
