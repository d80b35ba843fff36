/*
 * Drives the season ranking page, which has two row tables: Table for the current season and
 * Table2 for the previous one. Creation requests the previous season's list once. Each bring-in
 * refreshes the titles and the reward flag, requests the current list, and starts a one-second
 * timer for the remaining-time text. The lists come back as "UpdateSeasonLeaderboard" and
 * "UpdateLastSeasonLeaderboard" messages, heard only while the component is enabled, and
 * "UserProfileUpdated" checks again whether a season reward can be claimed. The current list gets
 * hidden spacer rows after the 10th and the 50th player, and before any related players added
 * after them.
 */
using System.Collections;
using System.Collections.Generic;
using MyDebug;
using UnityEngine;

/// <summary>
/// 赛季排行功能逻辑
/// </summary>
public class TopSeasonsboardPageLogic : LeaderboardPageLogic
{
    /// <summary>
    /// Current-season rows. Slot indices include the hidden spacer rows.
    /// </summary>
    private readonly EZData.Collection<LeaderboardItemModel> _privateTable = new EZData.Collection<LeaderboardItemModel>();

    public EZData.Collection<LeaderboardItemModel> Table
    {
        get { return _privateTable; }
    }

    /// <summary>
    /// Previous-season rows, filled one-to-one with list positions and with no spacers.
    /// </summary>
    private readonly EZData.Collection<LeaderboardItemModel> _privateTable2 = new EZData.Collection<LeaderboardItemModel>();

    public EZData.Collection<LeaderboardItemModel> Table2
    {
        get { return _privateTable2; }
    }

    /// <summary>
    /// A bindable value. The string accessor below reads and writes through it, and the same holds
    /// for the other properties here.
    /// </summary>
    private readonly EZData.Property<string> _privateSeasonTitleProperty = new EZData.Property<string>();
    public EZData.Property<string> SeasonTitleProperty
    {
        get { return _privateSeasonTitleProperty; }
    }

    public string SeasonTitle
    {
        get { return SeasonTitleProperty.GetValue(); }
        set { SeasonTitleProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privateSeasonLeftTimeProperty = new EZData.Property<string>();
    public EZData.Property<string> SeasonLeftTimeProperty
    {
        get { return _privateSeasonLeftTimeProperty; }
    }

    public string SeasonLeftTime
    {
        get { return SeasonLeftTimeProperty.GetValue(); }
        set { SeasonLeftTimeProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privateLastSeasonTitleProperty = new EZData.Property<string>();
    public EZData.Property<string> LastSeasonTitleProperty
    {
        get { return _privateLastSeasonTitleProperty; }
    }

    public string LastSeasonTitle
    {
        get { return LastSeasonTitleProperty.GetValue(); }
        set { LastSeasonTitleProperty.SetValue(value); }
    }

    /// <summary>
    /// True while UserProfile.SeasonReward is above zero. It is set on bring-in and on each
    /// UserProfileUpdated message.
    /// </summary>
    private readonly EZData.Property<bool> _privateCanReceiveRewardProperty = new EZData.Property<bool>();
    public EZData.Property<bool> CanReceiveRewardProperty
    {
        get { return _privateCanReceiveRewardProperty; }
    }

    public bool CanReceiveReward
    {
        get { return CanReceiveRewardProperty.GetValue(); }
        set { CanReceiveRewardProperty.SetValue(value); }
    }

    public void ClickInfo()
    {
        // Opens the reward info pop-up with type "Player", then broadcasts HidePopupPage.
        MonoSingleton<PageController>.inst.ShowPopPage("SeasonRewardInfoPage", iTween.Hash("Type", "Player"));
        Messenger.Broadcast("HidePopupPage");
    }

    #region Player

    public override void OnCreate(Hashtable data)
    {
        // Requested only once, at creation, while the current list is requested again on every
        // bring-in.
        Singleton<LeaderboardManager>.inst.GetLastTopSeasonPlayersLeaderbaord();
    }

    public void ReceiveReward()
    {
        // Opens the claim page with the same "Player" type that ClickInfo uses.
        MonoSingleton<PageController>.inst.ShowPopPage("SeasonRewardPage", UIDataUtils.HashArgs("block", true, "Type", "Player"));
    }

    #endregion

    public override void OnBringIn(Hashtable data)
    {
        SeasonTitle = Singleton<SeasonRecordMgr>.inst.SeasonTitle;
        LastSeasonTitle = Singleton<SeasonRecordMgr>.inst.LastSeasonTitle;
        Singleton<LeaderboardManager>.inst.GetTopSeasonPlayersLeaderboard();

        CanReceiveReward = UserProfile.inst.SeasonReward > 0;

        // CancelInvoke clears every pending Invoke on this component, so repeated bring-ins do not
        // stack extra UpdateLeftTime timers. The first tick runs at once, then one runs every
        // second.
        CancelInvoke();
        InvokeRepeating("UpdateLeftTime", 0f, 1f);
    }

    void UpdateLeftTime()
    {
        // Copies the manager's remaining-time string into the bound property on each tick.
        SeasonLeftTime = Singleton<SeasonRecordMgr>.inst.SeasonLeftTime;
    }

    void UserProfileUpdated()
    {
        CanReceiveReward = UserProfile.inst.SeasonReward > 0;
    }

    void OnEnable()
    {
        Messenger<List<Leaderboard>, List<Leaderboard>>.AddListener("UpdateSeasonLeaderboard", UpdateLeaderboard);
        Messenger<List<Leaderboard>>.AddListener("UpdateLastSeasonLeaderboard", UpdateLastSeasonLeaderboard);
        Messenger<Vector3, int, int, string>.AddListener("ShowPlayerPopupButtonPanel", ShowPopupButtonPanel);
        Messenger.AddListener("UserProfileUpdated", UserProfileUpdated);
    }

    void OnDisable()
    {
        Messenger<List<Leaderboard>, List<Leaderboard>>.RemoveListener("UpdateSeasonLeaderboard", UpdateLeaderboard);
        Messenger<List<Leaderboard>>.RemoveListener("UpdateLastSeasonLeaderboard", UpdateLastSeasonLeaderboard);
        Messenger<Vector3, int, int, string>.RemoveListener("ShowPlayerPopupButtonPanel", ShowPopupButtonPanel);
        Messenger.RemoveListener("UserProfileUpdated", UserProfileUpdated);
    }

    void UpdateLastSeasonLeaderboard(List<Leaderboard> topPlayers)
    {
        MyDebug.Debug.Log("UpdateLastSeasonLeaderboard");
        // Like the current-list handler, this is skipped while the page is inactive. It fills the
        // rows directly, without a coroutine.
        if (gameObject.activeInHierarchy)
        {
            UpdateLastPage_Coroutine(topPlayers);
        }
    }

    void UpdateLeaderboard(List<Leaderboard> topPlayers, List<Leaderboard> relatePlayers)
    {
        MyDebug.Debug.Log("UpdateLeaderboard");
        if (gameObject.activeInHierarchy)
        {
            // Starting a coroutine needs an active object, hence the guard.
            StartCoroutine(UpdatePage_Coroutine(topPlayers, relatePlayers));
        }
    }

    #region Player

    void UpdateLastPage_Coroutine(List<Leaderboard> topPlayers)
    {
        for (int i = 0; i < topPlayers.Count; i++)
        {
            var leaderboardItem = GetLeaderboardItem(Table2, i);
            DisplayLeaderboardItem(leaderboardItem, topPlayers[i], i);
        }
    }

    IEnumerator UpdatePage_Coroutine(List<Leaderboard> topPlayers, List<Leaderboard> relatePlayers)
    {
        // 等待窗口控制器里通过Messenger传值初始化数据
        yield return null;

        int index = 0;
        int invisibleCount = 0;
        
        // Uses the same spacer scheme as the home ranking: players 0–9 in slots 0–9, a hidden slot
        // 10, then players shifted by one, and by two after player 49.
        for (; index < Mathf.Min(10, topPlayers.Count); index++)
        {
            var leaderboardItem = GetLeaderboardItem(Table, index);
            DisplayLeaderboardItem(leaderboardItem, topPlayers[index], index);
        }

        if (topPlayers.Count > 10)
        {
            var invisibleItem = GetLeaderboardItem(Table, index + invisibleCount);
            invisibleItem.Visible = false;
            invisibleCount++;
        }

        for (; index < Mathf.Min(50, topPlayers.Count); index++)
        {
            var leaderboardItem = GetLeaderboardItem(Table, index + invisibleCount);
            DisplayLeaderboardItem(leaderboardItem, topPlayers[index], index);
        }

        if (topPlayers.Count > 50)
        {
            var invisibleItem = GetLeaderboardItem(Table, index + invisibleCount);
            invisibleItem.Visible = false;
            invisibleCount++;
        }

        for (; index < topPlayers.Count; index++)
        {
            var leaderboardItem = GetLeaderboardItem(Table, index + invisibleCount);
            DisplayLeaderboardItem(leaderboardItem, topPlayers[index], index);
        }

        // One more hidden row separates the related players from the top list.
        if (relatePlayers.Count > 0)
        {
            var invisibleItem = GetLeaderboardItem(Table, index + invisibleCount);
            invisibleItem.Visible = false;
            invisibleCount++;
        }
        for (int i = 0; i < relatePlayers.Count; i++)
        {
            var leaderboardItem = GetLeaderboardItem(Table, index + i + invisibleCount);
            // Every related row gets the same display index, topPlayers.Count.
            DisplayLeaderboardItem(leaderboardItem, relatePlayers[i], index);
        }

        // Trace: 12 top and 3 related players fill slots 0–16 with two spacers, so rows from 12 +
        // 3 + 2 = 17 on are hidden.
        for (int i = topPlayers.Count + relatePlayers.Count + invisibleCount; i < Table.Count; i++)
        {
            var leaderboardItem = Table.GetItem(i);
            leaderboardItem.Visible = false;
        }
        if (grid != null)
        {
            yield return Yielders.EndOfFrame;
            grid.repositionNow = true;
        }
        if (listItemContent != null)
        {
            yield return Yielders.EndOfFrame;
            // With 12 top and 3 related players this passes 12 - 1 + 2 = 13.
            listItemContent.Init(index - 1 + invisibleCount);
        }
        // Unlike the home ranking, the panel springs back to the origin.
        SpringPanel.Begin(scrollView.gameObject, new Vector3(0, 0, 0), 13f);
    }

    #endregion
}
