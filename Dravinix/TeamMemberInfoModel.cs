/*
 * Holds the bindable values for a team member's profile page. Each value lives in a readonly
 * EZData Property field. A public ...Property getter exposes that field, and a plain property with
 * the same base name reads and writes through GetValue and SetValue. The four Task setters also
 * pass their string to TeamMemberCareerRecordMgr under a game mode, so assigning them loads career
 * records as a side effect. ClickBack hands navigation to the PageController singleton.
 */
using UnityEngine;
using EZData;

public class TeamMemberInfoModel : Context
{
	/// <summary>
	/// The fields are readonly, so each Property object is created once and never replaced. A view
	/// bound to one keeps seeing every later SetValue for the model's lifetime.
	/// </summary>
	private readonly Property<string> _privateTitleProperty = new Property<string>();
	private readonly Property<string> _privateUserAliasProperty = new Property<string>();
	private readonly Property<string> _privateUserAvatarProperty = new Property<string>();
	private readonly Property<int> _privateVSPointProperty = new Property<int>();
	private readonly Property<string> _privatePlayerTagProperty = new Property<string>();
	private readonly Property<string> _privateTeamAvatarProperty = new Property<string>();
	private readonly Property<string> _privateTeamNameProperty = new Property<string>();
	private readonly Property<int> _privateLevelProperty = new Property<int>();
	/// <summary>
	/// Fraction of progress toward the next level, which TeamMemberProfile derives from raw
	/// experience through ExpDataMgr.
	/// </summary>
	private readonly Property<float> _privateExpProgressProperty = new Property<float>();
	/// <summary>
	/// Text rather than a number, because the page logic writes the count of owned plus hired
	/// planes as a string.
	/// </summary>
	private readonly Property<string> _privatePlaneOwnedProperty = new Property<string>();
	/// <summary>
	/// Text because the page logic stores "earned/max" stars here, e.g. 12 earned of 30 gives
	/// "12/30".
	/// </summary>
	private readonly Property<string> _privateStartNumProperty = new Property<string>();
	/// <summary>
	/// Win count and match count both hold sums of the PVP1 and PVP2 figures, computed by the page
	/// logic.
	/// </summary>
	private readonly Property<int> _privatePVPWinCountProperty = new Property<int>();
	private readonly Property<int> _privatePVPCountProperty = new Property<int> ();
	private readonly Property<string> _privateTaskBossProperty = new Property<string>();
	private readonly Property<string> _privateTaskCannonOnlyProperty = new Property<string>();
	private readonly Property<string> _privateTaskDuelProperty = new Property<string>();
	private readonly Property<string> _privateTaskScuffleProperty = new Property<string>();
	/// <summary>
	/// Both fly times are copied unchanged from the profile.
	/// </summary>
	private readonly Property<int> _privatePVPFlyTimeProperty = new Property<int>();
	private readonly Property<int> _privateCareerFlyTimeProperty = new Property<int> ();
	private readonly Property<bool> _privateBackButtonVisibleProperty = new Property<bool>();

	/// <summary>
	/// Returns the Property object itself so a view can bind to it; Title below only moves the
	/// value.
	/// </summary>
	public Property<string> TitleProperty
	{
		get
		{
			return _privateTitleProperty;
		}
	}

	/// <summary>
	/// Goes through TitleProperty in both directions, so a set here reaches anything bound to
	/// TitleProperty. Every other plain property in this class follows the same pattern.
	/// </summary>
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

	public Property<string> UserAliasProperty
	{
		get
		{
			return _privateUserAliasProperty;
		}
	}

	public string UserAlias
	{
		get
		{
			return UserAliasProperty.GetValue();
		}
		set
		{
			UserAliasProperty.SetValue(value);
		}
	}

	public Property<string> UserAvatarProperty
	{
		get
		{
			return _privateUserAvatarProperty;
		}
	}

	public string UserAvatar
	{
		get
		{
			return UserAvatarProperty.GetValue();
		}
		set
		{
			UserAvatarProperty.SetValue(value);
		}
	}

	public Property<int> VSPointProperty
	{
		get
		{
			return _privateVSPointProperty;
		}
	}

	public int VSPoint
	{
		get
		{
			return VSPointProperty.GetValue();
		}
		set
		{
			VSPointProperty.SetValue(value);
		}
	}

	public Property<string> PlayerTagProperty
	{
		get
		{
			return _privatePlayerTagProperty;
		}
	}

	public string PlayerTag
	{
		get
		{
			return PlayerTagProperty.GetValue();
		}
		set
		{
			PlayerTagProperty.SetValue(value);
		}
	}

	public Property<string> TeamAvatarProperty
	{
		get
		{
			return _privateTeamAvatarProperty;
		}
	}

	public string TeamAvatar
	{
		get
		{
			return TeamAvatarProperty.GetValue();
		}
		set
		{
			TeamAvatarProperty.SetValue(value);
		}
	}

	public Property<string> TeamNameProperty
	{
		get
		{
			return _privateTeamNameProperty;
		}
	}

	public string TeamName
	{
		get
		{
			return TeamNameProperty.GetValue();
		}
		set
		{
			TeamNameProperty.SetValue(value);
		}
	}

	public Property<int> LevelProperty
	{
		get
		{
			return _privateLevelProperty;
		}
	}

	public int Level
	{
		get
		{
			return LevelProperty.GetValue();
		}
		set
		{
			LevelProperty.SetValue(value);
		}
	}

	public Property<float> ExpProgressProperty
	{
		get
		{
			return _privateExpProgressProperty;
		}
	}

	public float ExpProgress
	{
		get
		{
			return ExpProgressProperty.GetValue();
		}
		set
		{
			ExpProgressProperty.SetValue(value);
		}
	}

	public Property<string> PlaneOwnedProperty
	{
		get
		{
			return _privatePlaneOwnedProperty;
		}
	}

	public string PlaneOwned
	{
		get
		{
			return PlaneOwnedProperty.GetValue();
		}
		set
		{
			PlaneOwnedProperty.SetValue(value);
		}
	}

	public Property<string> StartNumProperty
	{
		get
		{
			return _privateStartNumProperty;
		}
	}

	public string StartNum
	{
		get
		{
			return StartNumProperty.GetValue();
		}
		set
		{
			StartNumProperty.SetValue(value);
		}
	}

	public Property<int> PVPWinCountProperty
	{
		get
		{
			return _privatePVPWinCountProperty;
		}
	}

	public int PVPWinCount
	{
		get
		{
			return PVPWinCountProperty.GetValue();
		}
		set
		{
			PVPWinCountProperty.SetValue(value);
		}
	}

	public Property<int> PVPCountProperty
	{
		get
		{
			return _privatePVPCountProperty;
		}
	}

	public int PVPCount
	{
		get
		{
			return PVPCountProperty.GetValue();
		}
		set
		{
			PVPCountProperty.SetValue(value);
		}
	}

	public Property<string> TaskBossProperty
	{
		get
		{
			return _privateTaskBossProperty;
		}
	}

	public string TaskBoss
	{
		get
		{
			return TaskBossProperty.GetValue();
		}
		set
		{
			// The value is stored in the bound Property first, then the same string is handed to
			// the record manager.
			TaskBossProperty.SetValue(value);
			// Loads the BOSS career record from this string each time the property is assigned.
			TeamMemberCareerRecordMgr.Inst.LoadRecord(GameModes.BOSS, value);
		}
	}

	public Property<string> TaskCannonOnlyProperty
	{
		get
		{
			return _privateTaskCannonOnlyProperty;
		}
	}

	public string TaskCannonOnly
	{
		get
		{
			return TaskCannonOnlyProperty.GetValue();
		}
		set
		{
			TaskCannonOnlyProperty.SetValue(value);
			// Same as TaskBoss, but under CANNON_ONLY.
			TeamMemberCareerRecordMgr.Inst.LoadRecord(GameModes.CANNON_ONLY, value);
		}
	}

	public Property<string> TaskDuelProperty
	{
		get
		{
			return _privateTaskDuelProperty;
		}
	}

	public string TaskDuel
	{
		get
		{
			return TaskDuelProperty.GetValue();
		}
		set
		{
			TaskDuelProperty.SetValue(value);
			// Same as TaskBoss, but under DUEL.
			TeamMemberCareerRecordMgr.Inst.LoadRecord(GameModes.DUEL, value);
		}
	}

	public Property<string> TaskScuffleProperty
	{
		get
		{
			return _privateTaskScuffleProperty;
		}
	}

	public string TaskScuffle
	{
		get
		{
			return TaskScuffleProperty.GetValue();
		}
		set
		{
			TaskScuffleProperty.SetValue(value);
			// Same as TaskBoss, but under SCUFFLE.
			TeamMemberCareerRecordMgr.Inst.LoadRecord(GameModes.SCUFFLE, value);
		}
	}

	public Property<int> PVPFlyTimeProperty
	{
		get
		{
			return _privatePVPFlyTimeProperty;
		}
	}

	public int PVPFlyTime
	{
		get
		{
			return PVPFlyTimeProperty.GetValue();
		}
		set
		{
			PVPFlyTimeProperty.SetValue(value);
		}
	}

	public Property<int> CareerFlyTimeProperty
	{
		get
		{
			return _privateCareerFlyTimeProperty;
		}
	}

	public int CareerFlyTime
	{
		get
		{
			return CareerFlyTimeProperty.GetValue();
		}
		set
		{
			CareerFlyTimeProperty.SetValue(value);
		}
	}

	/// <summary>
	/// Invoked from the view. It calls ClickSecondMask first, then ShowOtherTeamInfoPage, in that
	/// order.
	/// </summary>
	public void ClickBack()
	{
		MonoSingleton<PageController>.inst.ClickSecondMask();
		MonoSingleton<PageController>.inst.ShowOtherTeamInfoPage();
	}

	public Property<bool> BackButtonVisibleProperty
	{
		get
		{
			return _privateBackButtonVisibleProperty;
		}
	}

	/// <summary>
	/// The page logic sets this from the ShowBackButton temp value every time the page is
	/// initialised.
	/// </summary>
	public bool BackButtonVisible
	{
		get
		{
			return BackButtonVisibleProperty.GetValue();
		}
		set
		{
			BackButtonVisibleProperty.SetValue(value);
		}
	}
}
