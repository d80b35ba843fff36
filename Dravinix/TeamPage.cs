/*
 * Shows a team's details and ranked member list through a TeamModel that Awake binds as the view
 * context. The team is either one passed in the page data or the player's own. OnBringIn picks the
 * team, ShowTeam fills the model and sets the edit, upgrade and join flags, and a coroutine
 * rebuilds the member rows sorted by title and then by points. While enabled, the page listens for
 * UpdateTeam, which opens the chat page on the team tab once the player is in a team, and for
 * ShowPopupButtonPanel broadcasts sent by member rows.
 */
using System;
using UnityEngine;
using Dravinix;
using System.Collections;
using System.Collections.Generic;

public class TeamPage : SubInnerPage {

	private TeamModel model;
	public TeamPopupButtonsPage teamPopupButtonsPage;
	public UIGrid grid;
	public UIScrollView scrollView;
	public SpringPanel springPanel;

	/// <summary>
	/// Scroll view's local position saved in OnCreate; after each refresh the list springs back to
	/// it.
	/// </summary>
	Vector3 springPosition = Vector3.zero;

	void Awake ()
	{
		model = new TeamModel(this);
		View.SetContext(model);
	}

	void OnEnable()
	{
		Messenger.AddListener("UpdateTeam", UpdateTeam);
		Messenger<Vector3, int, int>.AddListener("ShowPopupButtonPanel", ShowPopupButtonPanel);
	}

	void OnDisable()
	{
		// Removing the listeners here pairs with OnEnable, so a disabled page stops reacting to
		// broadcasts.
		Messenger.RemoveListener("UpdateTeam", UpdateTeam);
		Messenger<Vector3, int, int>.RemoveListener("ShowPopupButtonPanel", ShowPopupButtonPanel);
	}

	void ShowPopupButtonPanel(Vector3 pos, int id, int teamId)
	{
		// Only x and y of the row's position are kept for the anchor.
		pos.z = 0;
		teamPopupButtonsPage.anchor.position = pos;
		teamPopupButtonsPage.Init(id, teamId, pageName);
	}

	void UpdateTeam()
	{
		// Acts only when the player is in a team; it then opens RoomListAndChatPage on the Team
		// subpage with myTeam.
		if (Singleton<TeamManager>.inst.IsInTeam)
		{
			MonoSingleton<PageController>.inst.ShowPopPage
			(
				"RoomListAndChatPage",
				iTween.Hash
				(
					"SubPage", (int)SubPageEnum.Team,
					"Team", Singleton<TeamManager>.inst.myTeam
				)
			);
		}
	}

	public override void OnCreate(System.Collections.Hashtable data)
	{
		springPosition = scrollView.transform.localPosition;
	}

	public override void OnBringIn (System.Collections.Hashtable data)
	{
		// A Team in the data gets the other-team title and must come with a FromPage string, which
		// is cast without a check. With no Team in the data and no team of the player's own, the
		// model keeps what it last showed.
		if (data.ContainsKey("Team"))
		{
			model.Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("OtherTeamInfoTitle");
			string fromPage = (string)data["FromPage"];
			// Opened from the chat or leaderboard page there is no back button; from any other
			// page, back leads to team search.
			if (fromPage == "RoomListAndChatPage" || fromPage == "LeaderboardPage")
			{
				model.BackButtonVisible = false;
			}
			else
			{
				model.BackButtonVisible = true;
			}
			Team team = (Team)data["Team"];
			ShowTeam(team);
		}
		else if (Singleton<TeamManager>.inst.IsInTeam)
		{
			ShowTeam(Singleton<TeamManager>.inst.myTeam);
		}
	}

	void ShowTeam(Team team)
	{
		model.UpdateModel(team);
		// Rows are filled in a coroutine because it waits for frame ends before repositioning the
		// grid and springing the scroll view.
		StartCoroutine(UpdateTeamMemberList(team.TeamMembers, team.id));
		// Edit and upgrade flags can be on only for the player's own team; when viewing another team
		// they are turned off.
		if (team.id == Singleton<TeamManager>.inst.TeamId)
		{
			model.TeamEditable = (Singleton<TeamManager>.inst.TeamTitle == TeamTitleEnum.TITLE_COMMANDER || Singleton<TeamManager>.inst.TeamTitle == TeamTitleEnum.TITLE_DEPUTYCOMMANDER);
			model.UpgradeTeamVisible = model.TeamEditable && Singleton<TeamManager>.inst.TeamUpgradeable;
		}
		else
		{
			model.TeamEditable = false;
			model.UpgradeTeamVisible = false;
		}
		model.JoinButtonVisible = !Singleton<TeamManager>.inst.IsInTeam;
		model.CanJoin = true;
		if(model.JoinButtonVisible && UserProfile.inst.Level < 6)model.CanJoin = false;
	}

	/// <summary>
	/// Groups members by title (commander, deputy, officer, teammate), sorts each group by VSPoint
	/// from highest to lowest, and joins the groups in that order. A teammate with 900 points
	/// therefore still follows an officer with 100. Members with any other title get no row.
	/// </summary>
	private IEnumerator UpdateTeamMemberList(Dictionary<int, TeamMember> TeamMembers, int teamId)
	{
		Dictionary<int, int> allCommander = new Dictionary<int, int>();
		Dictionary<int, int> allDeputyCommander = new Dictionary<int, int>();
		Dictionary<int, int> allOfficer = new Dictionary<int, int>();
		Dictionary<int, int> allTeammate = new Dictionary<int, int>();
		foreach (var item in TeamMembers)
		{
			if (item.Value.TeamTitle == Dravinix.TeamTitleEnum.TITLE_COMMANDER)
				allCommander.Add(item.Key, item.Value.VSPoint);
            else if(item.Value.TeamTitle == Dravinix.TeamTitleEnum.TITLE_DEPUTYCOMMANDER)
				allDeputyCommander.Add(item.Key, item.Value.VSPoint);
            else if(item.Value.TeamTitle == Dravinix.TeamTitleEnum.TITLE_OFFICER)
				allOfficer.Add(item.Key, item.Value.VSPoint);
            else if(item.Value.TeamTitle == Dravinix.TeamTitleEnum.TITLE_TEAMMATE)
				allTeammate.Add(item.Key, item.Value.VSPoint);
		}

		List<int> sortedKeys = new List<int>();
		sortedKeys.AddRange(DictionarySort(allCommander));
		sortedKeys.AddRange(DictionarySort(allDeputyCommander));
		sortedKeys.AddRange(DictionarySort(allOfficer));
		sortedKeys.AddRange(DictionarySort(allTeammate));

		for (int i = 0; i < sortedKeys.Count; i++)
		{
			TeamMember item = TeamMembers[sortedKeys[i]];
			TeamMemberItem memberItem;
			// Existing rows are reused by index and new ones appended, so the collection never
			// shrinks.
			if (model.TeamMemberList.Count > i)
			{
				memberItem = model.TeamMemberList.GetItem(i);
			}
			else
			{
				memberItem = new TeamMemberItem();
				model.TeamMemberList.Add(memberItem);
			}
			memberItem.id = sortedKeys[i];
			memberItem.TeamId = teamId;
			memberItem.UserAlias = item.UserAlias;
			memberItem.Level = item.Level;
			// Negative points are shown as 0.
			memberItem.VSPoint = item.VSPoint < 0 ? 0 : item.VSPoint;
			memberItem.TeamTitle = UIDataUtils.GetTeamTitle((int)item.TeamTitle);
			memberItem.BKGColor = UIDataUtils.GetTeamItemColor(i);
			memberItem.BKGSprite = UIDataUtils.GetBottmButtonListItemSprite(i);
			// The local player's own row is tagged differently from everyone else's.
			if(item.id == UserProfile.inst.id)
			{	
				memberItem.Tag = "Untagged";
			}
			else
			{
				memberItem.Tag = "TeamMember";
			}
			memberItem.Visible = true;
		}
		// Rows beyond this team's size are hidden; e.g. 8 rows left from before and 5 members now
		// hides rows 5 to 7.
		for (int i = sortedKeys.Count; i < model.TeamMemberList.Count; i++)
		{
			TeamMemberItem memberItem = model.TeamMemberList.GetItem(i);
			memberItem.Visible = false;
		}

		if (grid != null)
		{
			// Waits until the frame ends so the updated rows are in place before the grid
			// repositions; the spring back to the saved position waits one more frame.
			yield return Yielders.EndOfFrame;
			grid.repositionNow = true;
		}
		if (springPanel)
		{
			yield return Yielders.EndOfFrame;
			SpringPanel.Begin(scrollView.gameObject, springPosition, 13f);
		}

	}

	/// <summary>
	/// Returns the keys ordered by value, highest first; an empty dictionary gives an empty list.
	/// List.Sort is not stable, so members with equal points have no fixed order.
	/// </summary>
	private List<int> DictionarySort(Dictionary<int, int> dic)
	{
		List<int> list = new List<int>();
		if (dic.Count > 0)
		{
			List<KeyValuePair<int, int>> lstDic = new List<KeyValuePair<int, int>>(dic);
			lstDic.Sort(delegate(KeyValuePair<int, int> s1, KeyValuePair<int, int> s2) { return s2.Value.CompareTo(s1.Value); });
			for (int i = 0; i < lstDic.Count; i++)
			{
				list.Add(lstDic[i].Key);
			}
			return list;
		}
		return list;
	}

 
}
