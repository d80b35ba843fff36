/*
 * Fills a TeamMemberInfoModel from a TeamMemberProfile that arrives as a message, and binds the
 * model to the page's view. Awake creates the model, sets it as the View's context and subscribes
 * to UpdateTeamMemberProfile; OnDestroy unsubscribes. Each message stores the profile and runs
 * InitPage. InitPage copies fields, derives plane, star and PVP figures, and resolves the team's
 * name and avatar, either from the player's own team or from the team search lists.
 */
using UnityEngine;

public class TeamMemberInfoPageLogic : CommonPage
{
	/// <summary>
	/// Static, so the model is reachable without a page reference. Each Awake replaces it with a
	/// new one.
	/// </summary>
	public static TeamMemberInfoModel teamMemberInfoModel;
	private static TeamMemberInfoPageLogic _inst;

	private TeamMemberProfile profile;

	void Awake()
	{
		teamMemberInfoModel = new TeamMemberInfoModel ();
		View.SetContext (teamMemberInfoModel);
		Messenger<TeamMemberProfile>.AddListener("UpdateTeamMemberProfile", UpdateTeamMemberProfile);
	}

	void OnDestroy()
	{
		Messenger<TeamMemberProfile>.RemoveListener("UpdateTeamMemberProfile", UpdateTeamMemberProfile);
	}

	void UpdateTeamMemberProfile(TeamMemberProfile profile)
	{
		// InitPage reads this field, so a profile must have arrived before InitPage runs.
		this.profile = profile;

		InitPage ();
	}

	public override void InitPage ()
	{
		teamMemberInfoModel.UserAlias = profile.UserAlias;
		teamMemberInfoModel.UserAvatar = profile.UserAvatar;
		teamMemberInfoModel.PlayerTag = profile.PlayerTag;
		teamMemberInfoModel.VSPoint = profile.VSPoint;
		teamMemberInfoModel.CareerFlyTime = profile.CareerFlyTime;
		teamMemberInfoModel.PVPFlyTime = profile.PVPFlyTime;
		teamMemberInfoModel.Level = profile.Level;
		teamMemberInfoModel.ExpProgress = profile.ExpProgress;

		// A null hire dictionary is replaced with an empty one, so the sum below adds zero hires;
		// e.g. 3 owned planes and no hires give "3".
		if(profile.HirePlanes == null)
		{
			profile.HirePlanes = new System.Collections.Generic.Dictionary<string, int>();
		}

		teamMemberInfoModel.PlaneOwned = (profile.OwnerPlanes.Count + profile.HirePlanes.Count).ToString();
		// Earned stars come from the member's loaded career records and the maximum from
		// CareerTaskMgr; e.g. 12 and 30 give "12/30".
		teamMemberInfoModel.StartNum = TeamMemberCareerRecordMgr.Inst.GetTotalStar () + "/" + DataMgrSingleton<CareerTaskMgr>.Inst.GetMaxStarWholeCareer ();
		teamMemberInfoModel.PVPWinCount = profile.PVP1WinCount + profile.PVP2WinCount;
		teamMemberInfoModel.PVPCount = profile.PVP1Count + profile.PVP2Count;

		// Casts the stored object to bool, so the ShowBackButton entry must hold a bool.
		bool backButtonVisible = (bool)MonoSingleton<TempData>.inst.Get ("ShowBackButton");
		teamMemberInfoModel.BackButtonVisible = backButtonVisible;

		// For a member of the player's own team, the title key and the team data come from
		// TeamManager.
		if (profile.TeamId == Singleton<TeamManager>.inst.TeamId)
		{
			teamMemberInfoModel.Title = MonoSingleton<LanguageManager>.inst.GetValue("TeamMemberProfileTitle");
			teamMemberInfoModel.TeamAvatar = Singleton<TeamManager>.inst.TeamAvatar;
			teamMemberInfoModel.TeamName = Singleton<TeamManager>.inst.TeamName;
		}
		else
		{
			teamMemberInfoModel.Title = MonoSingleton<LanguageManager>.inst.GetValue("OtherTeamMemberProfileTitle");

			// Defaults used when the team is found in neither list: an empty name and avatar "11".
			string teamName = string.Empty;
			string teamAvatar = "11";

			for(int i = 0; i < Singleton<TeamSearchResultManager>.inst.CanJoinedTeamList.Count; i ++)
			{
				if(Singleton<TeamSearchResultManager>.inst.CanJoinedTeamList[i].TeamId == profile.TeamId)
				{
					teamName = Singleton<TeamSearchResultManager>.inst.CanJoinedTeamList[i].TeamName;
					teamAvatar = Singleton<TeamSearchResultManager>.inst.CanJoinedTeamList[i].TeamAvatar;
					break;
				}
			}

			// Both lists are searched, and a match in SearchTeamList overwrites one found in
			// CanJoinedTeamList.
			for(int i = 0; i < Singleton<TeamSearchResultManager>.inst.SearchTeamList.Count; i ++)
			{
				if(Singleton<TeamSearchResultManager>.inst.SearchTeamList[i].TeamId == profile.TeamId)
				{
					teamName = Singleton<TeamSearchResultManager>.inst.SearchTeamList[i].TeamName;
					teamAvatar = Singleton<TeamSearchResultManager>.inst.SearchTeamList[i].TeamAvatar;
					break;
				}
			}
			teamMemberInfoModel.TeamAvatar = teamAvatar; 
			teamMemberInfoModel.TeamName = teamName;
		}
	}
}
