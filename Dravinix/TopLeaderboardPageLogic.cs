/*
 * Shows the home-page top-player ranking. Bringing the page in asks LeaderboardManager for the
 * list. The "UpdateLeaderboard" message brings the list back, but only while this component is
 * enabled, and it starts a coroutine that writes the players into the bound Table. Hidden spacer
 * rows follow the 10th and the 50th player. If the current user is missing from the list but has
 * enough VS points, one more spacer and a row for the user are added. The grid refresh, the list
 * init and the scroll then run after end-of-frame waits.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 首页排行功能逻辑
/// </summary>
public class TopLeaderboardPageLogic : LeaderboardPageLogic
{
    /// <summary>
    /// Row models for the view. A slot index here counts the hidden spacer rows, so it can run
    /// ahead of the player index.
    /// </summary>
    private readonly EZData.Collection<LeaderboardItemModel> _privateTable = new EZData.Collection<LeaderboardItemModel>();

    public EZData.Collection<LeaderboardItemModel> Table
    {
        get { return _privateTable; }
    }

    public override void OnCreate(Hashtable data)
    {
        
    }

    public override void OnBringIn(Hashtable data)
    {
        Singleton<LeaderboardManager>.inst.GetTopPlayersLeaderboard();
    }

    void OnEnable()
    {
        Messenger<List<Leaderboard>, int>.AddListener("UpdateLeaderboard", UpdateLeaderboard);
        Messenger<Vector3, int, int, string>.AddListener("ShowPlayerPopupButtonPanel", ShowPopupButtonPanel);
    }

    void OnDisable()
    {
        Messenger<List<Leaderboard>, int>.RemoveListener("UpdateLeaderboard", UpdateLeaderboard);
        Messenger<Vector3, int, int, string>.RemoveListener("ShowPlayerPopupButtonPanel", ShowPopupButtonPanel);
    }

    void UpdateLeaderboard(List<Leaderboard> topPlayers, int myRank)
    {
        // Unity cannot start a coroutine on an inactive object, so an update that arrives while
        // the page is hidden is dropped, not queued.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(UpdatePage_Coroutine(topPlayers, myRank));
        }
    }

    IEnumerator UpdatePage_Coroutine(List<Leaderboard> topPlayers, int myRank)
    {
        int index = 0;
        int invisibleCount = 0;

        bool isMySelfInTopPlayer = false;

        // Players 0–9 go to slots 0–9 with no shift. The third argument to DisplayLeaderboardItem
        // is always the player index, never the slot.
        for (; index < Mathf.Min(10, topPlayers.Count); index++)
        {
            if (topPlayers[index].id == UserProfile.inst.id)
            {
                isMySelfInTopPlayer = true;
            }
            
            var leaderboardItem = GetLeaderboardItem(Table, index);
            DisplayLeaderboardItem(leaderboardItem, topPlayers[index], index);
        }

        // A hidden row at slot 10 separates the top ten from the rest, and every later row is
        // shifted by invisibleCount.
        if (topPlayers.Count > 10)
        {
            var invisibleItem = GetLeaderboardItem(Table, index + invisibleCount);
            invisibleItem.Visible = false;
            invisibleCount++;
        }

        for (; index < Mathf.Min(50, topPlayers.Count); index++)
        {
            if (topPlayers[index].id == UserProfile.inst.id)
            {
                isMySelfInTopPlayer = true;
            }
            var leaderboardItem = GetLeaderboardItem(Table, index + invisibleCount);
            DisplayLeaderboardItem(leaderboardItem, topPlayers[index], index);
        }

        // A second spacer goes after player 49. For example, with 60 players, players 50–59 land
        // in slots 52–61.
        if (topPlayers.Count > 50)
        {
            var invisibleItem = GetLeaderboardItem(Table, index + invisibleCount);
            invisibleItem.Visible = false;
            invisibleCount++;
        }

        for (; index < topPlayers.Count; index++)
        {
            if (topPlayers[index].id == UserProfile.inst.id)
            {
                isMySelfInTopPlayer = true;
            }
            var leaderboardItem = GetLeaderboardItem(Table, index + invisibleCount);
            DisplayLeaderboardItem(leaderboardItem, topPlayers[index], index);
        }

        int subInviseCount = 0;
        // When the user is not in the list but meets the medal threshold, a spacer and a self row
        // are appended. The self row is built from UserProfile and myRank, and its display index
        // is topPlayers.Count.
        if (!isMySelfInTopPlayer && UserProfile.inst.VSPoint >= DataMgrSingleton<GameEtcCfgMgr>.Inst.TotalMedalVisiblePoint)
        {
            var invisibleItem = GetLeaderboardItem(Table, index + invisibleCount);
            invisibleItem.Visible = false;
            invisibleCount++;
            subInviseCount = 1;
            var selfPlayerItem = GetLeaderboardItem(Table, index + invisibleCount);
            var leaderboard = new Leaderboard
            {
                id = UserProfile.inst.id,
                vspoint = UserProfile.inst.VSPoint,
                exp = UserProfile.inst.Exp,
                userAlias = UserProfile.inst.UserAlias,
                rank = myRank
            };
            DisplayLeaderboardItem(selfPlayerItem, leaderboard, index);
        }

        // Trace: 60 players plus a self row gives 60 + 1 + 3 = 64 used slots (0–63). Every row
        // from 64 on is hidden, so rows left over from a longer earlier list do not show.
        int displayCount = topPlayers.Count + subInviseCount + invisibleCount;
        for (int i = displayCount; i < Table.Count; i++)
        {
            var leaderboardItem = Table.GetItem(i);
            leaderboardItem.Visible = false;
        }
        if (grid != null)
        {
            // Waiting until end of frame lets the grid reposition after this frame's row changes.
            yield return Yielders.EndOfFrame;
            grid.repositionNow = true;
        }
        if (listItemContent != null)
        {
            yield return Yielders.EndOfFrame;
            // With 25 players and no self row this passes 24 + 1 = 25, the slot of the last player
            // row.
            listItemContent.Init(index - 1 + invisibleCount);
        }

        // Moves the scroll view's panel with an NGUI spring to (0, 70, 0) at strength 13.
        SpringPanel.Begin(scrollView.gameObject, new Vector3(0, 70, 0), 13f);
    }
}
