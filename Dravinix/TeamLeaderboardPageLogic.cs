/*
 * Team leaderboard page: on bring-in it shows the season title and reward flag, asks
 * TeamLeaderboardManager for the list and starts a one-second refresh of the season's remaining
 * time. The manager's "UpdateTeamLeaderboard" broadcast is heard only while the page is enabled.
 * It starts a coroutine that writes teams into reusable row models in Table, inserting a hidden
 * spacer row after the 10th and the 50th team. The coroutine then hides leftover rows and
 * repositions the grid and scroll view. The reward buttons open pop pages with Type "Team".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TeamLeaderboardPageLogic : LeaderboardPageLogic
{
	readonly private EZData.Property<string> _privateSeasonTitleProperty = new EZData.Property<string>();
	public EZData.Property<string> SeasonTitleProperty { get{ return this._privateSeasonTitleProperty; } }
	public string SeasonTitle{ get{ return this.SeasonTitleProperty.GetValue(); } set{ this.SeasonTitleProperty.SetValue(value); } }
	readonly private EZData.Property<bool> _privateCanReceiveRewardProperty = new EZData.Property<bool>();
	public EZData.Property<bool> CanReceiveRewardProperty { get{ return this._privateCanReceiveRewardProperty; } }
	public bool CanReceiveReward{ get{ return this.CanReceiveRewardProperty.GetValue(); } set{ this.CanReceiveRewardProperty.SetValue(value); } }

	/// <summary>
	/// Rows are only ever added or hidden, never removed, so a later, shorter list reuses them.
	/// </summary>
	readonly private EZData.Collection<TeamLeaderboardItemModel> _privateTable = new EZData.Collection<TeamLeaderboardItemModel>(false);
	public EZData.Collection<TeamLeaderboardItemModel> Table{ get{ return this._privateTable; } }

	readonly private EZData.Property<string> _privateSeasonLeftTimeProperty = new EZData.Property<string>();
	public EZData.Property<string> SeasonLeftTimeProperty{ get{ return this._privateSeasonLeftTimeProperty; } }
	public string SeasonLeftTime{ get{ return this.SeasonLeftTimeProperty.GetValue(); } set{ this.SeasonLeftTimeProperty.SetValue(value); } }

	public void ReceiveReward()
	{
		// Type "Team" makes SeasonRewardPageLogic take its team branch.
		MonoSingleton<PageController>.inst.ShowPopPage("SeasonRewardPage", UIDataUtils.HashArgs("block", true, "Type", "Team"));
	}

	public void ClickInfo()
	{
		MonoSingleton<PageController>.inst.ShowPopPage("TeamSeasonRewardInfoPage", iTween.Hash("Type", "Team"));
	}

	void OnEnable()
	{
		Messenger<List<SearchTeam>>.AddListener("UpdateTeamLeaderboard", UpdateTeamLeaderboard);
		Messenger.AddListener("UserProfileUpdated", UserProfileUpdated);
	}

	public override void OnCreate (Hashtable param)
	{		
	}

	public override void OnBringIn (Hashtable param)
	{
		base.OnBringIn (param);

		SeasonTitle = SeasonRecordMgr.inst.SeasonTitle;
		CanReceiveReward = TeamManager.inst.SeasonReward > 0;

		Singleton<TeamLeaderboardManager>.inst.GetTopTeamsLeaderboard();
		// Clears any earlier repeating timer so repeated bring-ins do not stack; UpdateLeftTime
		// then runs at once and every second.
		CancelInvoke();
		InvokeRepeating("UpdateLeftTime", 0, 1);
	}

	void UserProfileUpdated()
	{
		CanReceiveReward = TeamManager.inst.SeasonReward > 0;
	}

	void UpdateLeftTime()
	{
		SeasonLeftTime = SeasonRecordMgr.inst.SeasonLeftTime;
	}

	void UpdateTeamLeaderboard(List<SearchTeam> topTeams)
	{
		// Unity cannot start coroutines on an inactive object, so broadcasts arriving while the
		// page is hidden are dropped.
		if (gameObject.activeInHierarchy)
		{
			StartCoroutine(UpdatePage_Coroutine(topTeams));
		}
	}

	IEnumerator UpdatePage_Coroutine(List<SearchTeam> topTeams)
	{
		yield return null;

		int index = 0;
		int invisibleCount = 0;

		// Worked layout for 55 teams: rows 0-9 take teams 0-9, row 10 is a spacer, and rows 11-50
		// take teams 10-49. Row 51 is a spacer, rows 52-56 take teams 50-54, and rows from 57 up
		// are hidden. With 10 or fewer teams no spacer is added.
		while (index < Mathf.Min(10, topTeams.Count))
		{
			TeamLeaderboardItemModel item = GetTeamItem(index);
			DisplayLeaderboardItem(item, topTeams[index], index);
			index++;
		}

		//隐藏头10到前50之间头一个组队。
		if (topTeams.Count > 10)
		{
			TeamLeaderboardItemModel inVisibleItem = GetTeamItem(index + invisibleCount);
			inVisibleItem.Visible = false;
			invisibleCount++;
		}

		while (index < Mathf.Min(50, topTeams.Count))
		{
			TeamLeaderboardItemModel item = GetTeamItem(index + invisibleCount);
			DisplayLeaderboardItem(item, topTeams[index], index);
			index++;
		}

		//隐藏头50到之后第一个组队。
		if (topTeams.Count > 50)
		{
			TeamLeaderboardItemModel inVisibleItem = GetTeamItem(index + invisibleCount);
			inVisibleItem.Visible = false;
			invisibleCount++;
		}

		while (index < topTeams.Count)
		{
			TeamLeaderboardItemModel item = GetTeamItem(index + invisibleCount);
			DisplayLeaderboardItem(item, topTeams[index], index);
			index++;
		}

		//隐藏不够显示的。
		for (int i = topTeams.Count + invisibleCount; i < Table.Count; i++)
		{
			TeamLeaderboardItemModel item = Table.GetItem(i);
			item.Visible = false;
		}

		if (grid != null)
		{
			yield return Yielders.EndOfFrame;
			grid.repositionNow = true;
		}

		if (listItemContent != null)
		{
			yield return Yielders.EndOfFrame;
			// Passes the last used row slot: 55 - 1 + 2 = 56 for 55 teams, 4 for 5 teams.
			listItemContent.Init(index - 1 + invisibleCount);
		}

		// Scrolls the view back to its origin after each refresh.
		SpringPanel.Begin(scrollView.gameObject, new Vector3(0f, 0f, 0f), 13f);
	}

	TeamLeaderboardItemModel GetTeamItem(int index)
	{
		TeamLeaderboardItemModel item;

		// Callers ask for consecutive slots starting at 0, so the table grows one row at a time.
		if (Table.Count > index)
		{
			item = Table.GetItem(index);
		}
		else
		{
			item = new TeamLeaderboardItemModel();
			Table.Add(item);
		}
		return item;
	}

	void DisplayLeaderboardItem(TeamLeaderboardItemModel item, SearchTeam dataItem, int index)
	{
		item.Rank = dataItem.Rank;
		item.TeamId = dataItem.TeamId;
		item.TeamName = dataItem.TeamName;
		item.TeamAvatar = dataItem.TeamAvatar;
		// The leaderboard shows season points, not TeamPoint.
		item.TeamPoint = dataItem.SeasonPoint;
		item.TeamMemberCount = dataItem.TeamMemberCount;

		if (dataItem.Rank == 1)
		{
			item.RankColor = First_Color;
			item.IsTop123 = true;
		}
		else if (dataItem.Rank == 2)
		{
			item.RankColor = SecondColor_Color;
			item.IsTop123 = true;
		}
		else if (dataItem.Rank == 3)
		{
			item.RankColor = ThirdColor_Color;
			item.IsTop123 = true;
		}
		else
		{
			item.RankColor = Color.white;
			item.IsTop123 = false;
		}

		if (dataItem.TeamId == Singleton<TeamManager>.inst.TeamId)
		{
			item.NameColor = Color.green;
		}
		else
		{
			item.NameColor = Color.white;
		}

		item.Visible = true;
		item.TeamId = dataItem.TeamId;
		// Uses the team's list position, not the row slot, so spacer rows do not shift the
		// background choice.
		item.BKGSprite = UIDataUtils.GetBottmButtonListItemSprite(index);
	}

	void OnDisable()
	{
		// Mirrors OnEnable so a disabled page stops receiving broadcasts.
		Messenger<List<SearchTeam>>.RemoveListener("UpdateTeamLeaderboard", UpdateTeamLeaderboard);
		Messenger.RemoveListener("UserProfileUpdated", UserProfileUpdated);
	}
}
