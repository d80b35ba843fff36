/*
 * Popup that lists season rewards per rank, for teams or for single players depending on the
 * "Type" entry of the bring-in parameters. The comma-separated reward strings from GameEtcCfgMgr
 * are split once per page instance and cached. They are then copied, with rank labels, into reused
 * SeasonRewardItem rows through GetItem, and the three localized texts are set to match the chosen
 * kind.
 */
using EZData;
using System;
using System.Collections;
using UnityEngine;

public class SeasonRewardInfoPage : BasePage
{
    private readonly Property<string> _privateTitleProperty = new Property<string>();
    private readonly Property<string> _privateSubTitleProperty = new Property<string>();
    private readonly Property<string> _privateMsgProperty = new Property<string>();
    private readonly Collection<SeasonRewardItem> _privateTable = new Collection<SeasonRewardItem>(false);
    public Property<string> TitleProperty
    {
        get
        {
            return _privateTitleProperty;
        }
    }

    [Binding]
    public string Title
    {
        get
        {
            return TitleProperty.GetValue();
        }
        set
        {
            TitleProperty.SetValue(value);
        }
    }
    public Property<string> SubTitleProperty
    {
        get
        {
            return _privateSubTitleProperty;
        }
    }

    [Binding]
    public string SubTitle
    {
        get
        {
            return SubTitleProperty.GetValue();
        }
        set
        {
            SubTitleProperty.SetValue(value);
        }
    }
    public Property<string> MsgProperty
    {
        get
        {
            return _privateMsgProperty;
        }
    }

    [Binding]
    public string Msg
    {
        get
        {
            return MsgProperty.GetValue();
        }
        set
        {
            MsgProperty.SetValue(value);
        }
    }
    public Collection<SeasonRewardItem> Table
    {
        get
        {
            return _privateTable;
        }
    }

    /// <summary>
    /// Starts empty, so a zero length means the configuration has not been split yet. Split always
    /// returns at least one element, so after the first split the cache is never reloaded.
    /// </summary>
    private string[] TeamSeasonRewards = new string[0];

    private string[] PlayerSeasonRewards = new string[0];

    public void ClickClose()
    {
        Hide();
    }

    public override void OnCreate(Hashtable param)
    {
    }

    public override void OnBringIn(Hashtable param)
    {
        int i = 0;
        // A missing "Type" key casts to null, which is not "Team", so the player list is shown.
        if ((string)param["Type"] == "Team")
        {
            if (TeamSeasonRewards.Length == 0)
            {
                TeamSeasonRewards = DataMgrSingleton<GameEtcCfgMgr>.Inst.TeamSeasonReward.Split(new char[] { ',' });
            }
            // A previous player view leaves 8 rows, and clearing them here keeps the extra two
            // from showing under the 6 team rows. With 6 or fewer rows, the existing rows are
            // reused as they are.
            if (Table.Count > 6)
            {
                Table.Clear();
            }
            // Reads indices 0 to 5, so the team reward string must split into at least six parts.
            // Rank labels are 1-based.
            for (; i < 6; i++)
            {
                var item = GetItem(Table, i);
                item.RankLabel = UIDataUtils.GetSeasonRankLabel(i + 1);
                item.Reward = TeamSeasonRewards[i];
            }
            Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("TopTeamTitle");
            Msg = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("TeamSeasonRewardTip");
            SubTitle = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("TeamSeasonReward");
        }
        else
        {
            if (PlayerSeasonRewards.Length == 0)
            {
                PlayerSeasonRewards = DataMgrSingleton<GameEtcCfgMgr>.Inst.PlayerSeasonReward.Split(new char[] { ',' });
            }
            // The player configuration needs at least 8 entries. After a team view, rows 7 and 8
            // are added again, because GetItem only reuses or adds rows.
            for (; i < 8; i++)
            {
                var item = GetItem(Table, i);
                item.RankLabel = UIDataUtils.GetSeasonRankLabel(i + 1);
                item.Reward = PlayerSeasonRewards[i];
            }
            Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("SeasonTitle");
            Msg = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("SeasonInfo");
            SubTitle = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("PersonalSeasonReward");
        }
    }

    /// <summary>
    /// Returns the row at index if it exists and otherwise appends a new one. Callers go in
    /// ascending index order, so an appended row lands exactly at index.
    /// </summary>
    protected SeasonRewardItem GetItem(Collection<SeasonRewardItem> Table, int index)
    {
        SeasonRewardItem item;
        if (Table.Count > index)
        {
            item = Table.GetItem(index);

        }
        else
        {
            item = new SeasonRewardItem();
            Table.Add(item);
        }

        return item;
    }
}
