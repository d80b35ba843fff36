/*
 * Backs the team information page as a bindable context. TeamPage creates it with itself as the
 * view, UpdateModel copies a Team's fields into display values, and TeamPage then fills
 * TeamMemberList and the button flags. The other public methods are button handlers that open
 * pages or dialogs, leave the team, pay for a team size upgrade, or ask to join the shown team.
 * UpdateModel has to run before ClickJoin, because joining uses the stored Team and TeamId.
 */
using UnityEngine;
using EZData;


public class TeamModel : Context {
	/// <summary>
	/// Page that owns this model; ClickBack and ClickClose hide it.
	/// </summary>
	private BasePage View;
	/// <summary>
	/// Id and object of the team last passed to UpdateModel; they keep their defaults, 0 and null,
	/// until that first call.
	/// </summary>
	private int TeamId;
	private Team Team;

	public TeamModel(BasePage page)
	{
		View = page;
	}

	private readonly Property<string> _privateTitleProperty = new Property<string>();

	public Property<string> TitleProperty
	{
		get { return _privateTitleProperty; }
	}

	public string Title
	{
		get { return TitleProperty.GetValue(); }
		set { TitleProperty.SetValue(value); }
	}

	private readonly Property<string> _privateTeamNameProperty = new Property<string>();
	public Property<string> TeamNameProperty
	{
		get { return _privateTeamNameProperty; }
	}
	public string TeamName
	{
		get { return TeamNameProperty.GetValue(); }
		set { TeamNameProperty.SetValue(value); }
	}

	private readonly Property<string> _privateTeamTagProperty = new Property<string>();
	public Property<string> TeamTagProperty
	{
		get { return _privateTeamTagProperty; }
	}
	public string TeamTag
	{
		get { return TeamTagProperty.GetValue(); }
		set { TeamTagProperty.SetValue(value); }
	}
	
	private readonly Property<string> _privateTeamDescProperty = new Property<string>();
	public Property<string> TeamDescProperty
	{
		get { return _privateTeamDescProperty; }
	}
	public string TeamDesc
	{
		get { return TeamDescProperty.GetValue(); }
		set { TeamDescProperty.SetValue(value); }
	}

	private readonly Property<int> _privateTeamPointProperty = new Property<int>();
	public Property<int> TeamPointProperty
	{
		get { return _privateTeamPointProperty; }
	}
	public int TeamPoint
	{
		get { return TeamPointProperty.GetValue(); }
		set { TeamPointProperty.SetValue(value); }
	}

	private readonly Property<string> _privateTeamTypeProperty = new Property<string>();
	public Property<string> TeamTypeProperty
	{
		get { return _privateTeamTypeProperty; }
	}
	public string TeamType
	{
		get { return TeamTypeProperty.GetValue(); }
		set { TeamTypeProperty.SetValue(value); }
	}

	private readonly Property<string> _privateTeamAvatarProperty = new Property<string>();
	public Property<string> TeamAvatarProperty
	{
		get { return _privateTeamAvatarProperty; }
	}
	public string TeamAvatar
	{
		get { return TeamAvatarProperty.GetValue(); }
		set { TeamAvatarProperty.SetValue(value); }
	}

	private readonly Property<string> _privateTeamMemberCountProperty = new Property<string>();
	public Property<string> TeamMemberCountProperty
	{
		get { return _privateTeamMemberCountProperty; }
	}
	public string TeamMemberCount
	{
		get { return TeamMemberCountProperty.GetValue(); }
		set { TeamMemberCountProperty.SetValue(value); }
	}
	
	/// <summary>
	/// TeamPage reuses rows by index across refreshes and hides the surplus ones rather than
	/// removing them.
	/// </summary>
	private readonly Collection<TeamMemberItem> _privateTeamMemberList = new Collection<TeamMemberItem>(false);
	public Collection<TeamMemberItem> TeamMemberList
	{
		get { return _privateTeamMemberList; }
	}

	/// <summary>
	/// TeamPage sets this only for the player's own team when their title is commander or deputy
	/// commander.
	/// </summary>
	private readonly Property<bool> _privateTeamEditableProperty = new Property<bool>();
	public Property<bool> TeamEditableProperty
	{
		get { return _privateTeamEditableProperty; }
	}
	public bool TeamEditable
	{
		get { return TeamEditableProperty.GetValue(); }
		set { TeamEditableProperty.SetValue(value); }
	}

	private readonly Property<bool> _privateUpgradeTeamVisibleProperty = new Property<bool>();
	public Property<bool> UpgradeTeamVisibleProperty
	{
		get { return _privateUpgradeTeamVisibleProperty; }
	}
	public bool UpgradeTeamVisible
	{
		get { return UpgradeTeamVisibleProperty.GetValue(); }
		set { UpgradeTeamVisibleProperty.SetValue(value); }
	}
	
	/// <summary>
	/// Shown only while the player belongs to no team; CanJoin is then cleared below level 6 even
	/// though the button stays visible.
	/// </summary>
	private readonly Property<bool> _privateJoinButtonVisibleProperty = new Property<bool>();
	public Property<bool> JoinButtonVisibleProperty
	{
		get { return _privateJoinButtonVisibleProperty; }
	}
	public bool JoinButtonVisible
	{
		get { return JoinButtonVisibleProperty.GetValue(); }
		set { JoinButtonVisibleProperty.SetValue(value); }
	}

	private readonly Property<bool> _privateBackButtonVisibleProperty = new Property<bool>();
	public Property<bool> BackButtonVisibleProperty
	{
		get { return _privateBackButtonVisibleProperty; }
	}
	public bool BackButtonVisible
	{
		get { return BackButtonVisibleProperty.GetValue(); }
		set { BackButtonVisibleProperty.SetValue(value); }
	}

	/// <summary>
	/// Hides this page and then reopens the team search page, whereas ClickClose only hides it.
	/// </summary>
	public void ClickBack()
	{
		View.Hide();
		MonoSingleton<PageController>.inst.ShowPopPage("SearchTeamPage", null);
	}

	public void ClickClose()
	{
		View.Hide();
	}
	
	private readonly Property<bool> _privateCanJoinProperty = new Property<bool>();
	public Property<bool> CanJoinProperty
	{
		get { return _privateCanJoinProperty; }
	}
	public bool CanJoin
	{
		get { return CanJoinProperty.GetValue(); }
		set { CanJoinProperty.SetValue(value); }
	}

	public void UpdateModel(Team team)
	{
		this.Team = team;
		TeamId = team.id;
		TeamName = team.TeamName;
		TeamDesc = team.TeamDesc;
		// Adds a leading "#" for display, so tag ABC shows as "#ABC".
		TeamTag = "#" + team.TeamTag;
		TeamType = UIDataUtils.GetTeamType((int)team.TeamType);
		TeamAvatar = team.TeamAvatar;
		// Member count is shown as text, e.g. TeamMemberCount 12 and TeamCount 30 give "12/30".
		TeamMemberCount = team.TeamMemberCount+"/"+team.TeamCount;
		TeamPoint = team.SeasonPoint;
	}

	/// <summary>
	/// Shows a confirmation dialog with the upgrade gold price from config passed as CostVal. On Ok
	/// it checks that gold cost: if there is enough, TeamManager performs the upgrade; if not, the
	/// need-more-money page opens with the missing amount and OnTapTryToUseDiamond as its callback.
	/// </summary>
	public void ShowUpgradeTeamPage()
	{
		UpgradeTeamScalePageLogic.Show
		(
			"UpgradeTeamScaleTitle",
			"UpgradeTeamScaleTip",
			"Cancel",
			null,
			"Ok",
			() =>
			{
				Cost cost = new Cost(CostType.gold, DataMgrSingleton<GameEtcCfgMgr>.Inst.UpgradeTeamGold);
				bool isMoneyEnough = CostHelper.IsMoneyEnough(cost, false);
				if (isMoneyEnough)
				{
					//捐款
					Singleton<TeamManager>.inst.UpdateTeamScale();
				}
				else
				{
					//钱不够，金币充值页面
					Cost missingCost = CostHelper.MissingCost(cost);
					MonoSingleton<PageController>.inst.ShowNeedMoreMoneyPage(missingCost, OnTapTryToUseDiamond);
				}
			},
			iTween.Hash("CostVal", DataMgrSingleton<GameEtcCfgMgr>.Inst.UpgradeTeamGold)
		);

	}

	/// <summary>
	/// Callback of the need-more-money page. It repeats the check for the same gold cost with
	/// IsMoneyEnough's second argument set to true. If the player is still short, the page opens
	/// again priced in diamonds by CalDiamondForMissing, with no callback, so the chain stops here.
	/// </summary>
	private void OnTapTryToUseDiamond()
	{
		Cost cost = new Cost(CostType.gold, DataMgrSingleton<GameEtcCfgMgr>.Inst.UpgradeTeamGold);
		bool isMoneyEnough = CostHelper.IsMoneyEnough(cost, true);
		if (isMoneyEnough)
		{
			//捐款
			Singleton<TeamManager>.inst.UpdateTeamScale();
		}
		else
		{
			//钱不够，金币充值页面
			Cost missingCost = CostHelper.MissingCost(cost);
			int diamond = CostHelper.CalDiamondForMissing(missingCost);
			MonoSingleton<PageController>.inst.ShowNeedMoreMoneyPage(CostType.diamond, diamond, null);
		}
	}

	public void ShowEditTeamPage()
	{
		MonoSingleton<PageController>.inst.ShowPopPage("EditTeamPage", null);
	}

	public void ShowSearchTeamPage()
	{
		MonoSingleton<PageController>.inst.ShowPopPage("SearchTeamPage", null);
	}

	/// <summary>
	/// The player leaves the team only when they confirm with Ok; Cancel does nothing.
	/// </summary>
	public void ShowLeftTeamConfirm()
	{
		ConfirmDialogPage.Show("LeftTeam", "ConfirmLeftTeam",
			"Cancel", null,
			"Ok", ()=> {
			Singleton<TeamManager>.inst.LeftTeam();
		});
	}

	public void ShowTeamLeaderboardPage()
	{
		MonoSingleton<PageController>.inst.ShowPopPage("TeamLeaderboardPage", null);
	}

	/// <summary>
	/// This level 6 gate matches the one TeamPage uses to clear CanJoin. Below it, a
	/// function-locked dialog shows TeamLockMsg with 6 filled in, and no request is sent.
	/// </summary>
	public void ClickJoin()
	{
		if(UserProfile.inst.Level < 6)
		{
			string tip = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("TeamLockMsg", 6);
			ConfirmDialogPage.Show("FunctionLocked", tip, "OK", null);
			return;
		}
		int r, v;
		// A negative SeasonVSPoint falls back to the overall VSPoint; e.g. season -1 with overall
		// 850 is checked as 850.
		var point = UserProfile.inst.SeasonVSPoint < 0 ? UserProfile.inst.VSPoint : UserProfile.inst.SeasonVSPoint;
		// On failure r picks the localized reason key "JoinTeamFailed_" followed by r, and v fills
		// that message's format value.
		if (TeamManager.CanJoin(UserProfile.inst.id, point, Team, out r, out v))
		{
			Singleton<TeamManager>.inst.RequestJoinTeam(TeamId, "JoinTeamMsg");
		}
		else
		{
			ConfirmDialogPage.Show("Tip", MonoBehaviourSingleton<LanguageManager>.inst.GetValue("JoinTeamFailed_"+r,v), "OK", null);
		}
	}
}
