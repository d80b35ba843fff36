/*
 * Binding context for the team leaderboard page, with a Title, a SeasonTitle and a Table of
 * TeamLeaderboardItemModel rows. Each value is a Property<T> with a plain accessor that reads and
 * writes through it. ClickClose closes the page.
 */
using EZData;
using UnityEngine;
using UnityEngine.UI;
using DG;
using MyDebug;

public class TeamLeaderboardModel : Context
{
    private readonly Property<string> _privateTitleProperty = new Property<string>();
    public Property<string> TitleProperty
    {
        get
        {
            return _privateTitleProperty;
        }
    }

    public string Title
    {
        get
        {
            return this.TitleProperty.GetValue();
        }
        set
        {
            this.TitleProperty.SetValue(value);
        }
    }

    private readonly Property<string> _privateSeasonTitleProperty = new Property<string>();
    public Property<string> SeasonTitleProperty
    {
        get
        {
            return _privateSeasonTitleProperty;
        }
    }

    public string SeasonTitle
    {
        get
        {
            return this.SeasonTitleProperty.GetValue();
        }
        set
        {
            this.SeasonTitleProperty.SetValue(value);
        }
    }

    private readonly Collection<TeamLeaderboardItemModel> _privateTable = new Collection<TeamLeaderboardItemModel>(false);
    public Collection<TeamLeaderboardItemModel> Table
    {
        get
        {
            return _privateTable;
        }
    }
    /// <summary>
    /// Asks the PageController to hide the page registered as "TeamLeaderboardPage", passing no
    /// data.
    /// </summary>
    public void ClickClose()
    {
        MonoSingleton<PageController>.inst.HidePage("TeamLeaderboardPage", null);
    }
}
