/*
 * Holds the profile page's display values as EZData properties a view can bind to, plus the
 * handlers its buttons call. Each value has a private Property<T> field, a getter that hands that
 * object to the binding layer, and a plain accessor that reads through GetValue and writes through
 * SetValue with false as the second argument. ProfilePageLogic's UpdatePage and UpdateReputation
 * write the values, and the tab handlers flip the three Show flags. The navigation handlers go
 * through the PageController singleton and use the BasePage passed to the constructor, so that
 * page has to be supplied before any of them run.
 */
using EZData;
using UnityEngine;
/// <summary>
/// Bindable state for the profile page. ProfilePageLogic fills the fields, and this class's own
/// methods only handle clicks and navigation.
/// </summary>
public class ProfileModel : CommonModel
{
	/// <summary>
	/// The page that owns this model, used for its name and to hide it.
	/// </summary>
	private BasePage View;

	/// <summary>
	/// Copied unchanged from UserProfile.UserAlias on each UpdatePage.
	/// </summary>
	private readonly Property<string> _privateUserAliasProperty = new Property<string>();

	/// <summary>
	/// The binding layer takes this Property object itself. Because the UserAlias accessor below
	/// reads and writes through the same object, a bound view and code using the plain accessor
	/// always see one value.
	/// </summary>
	public Property<string> UserAliasProperty
	{
		get
		{
			return this._privateUserAliasProperty;
		}
	}

	public string UserAlias
	{
		get
		{
			return this.UserAliasProperty.GetValue();
		}
		set
		{
			this.UserAliasProperty.SetValue(value, false);
		}
	}

	/// <summary>
	/// Holds a sprite path from UIDataUtils.GetAvatarSpritePath, not the raw avatar number kept in
	/// UserProfile.
	/// </summary>
	private readonly Property<string> _privateUserAvatarProperty = new Property<string>();

	public Property<string> UserAvatarProperty
	{
		get
		{
			return this._privateUserAvatarProperty;
		}
	}

	public string UserAvatar
	{
		get
		{
			return this.UserAvatarProperty.GetValue();
		}
		set
		{
			this.UserAvatarProperty.SetValue(value, false);
		}
	}

	/// <summary>
	/// This also drives TotalMedalVisible. For example, with TotalMedalVisiblePoint at 1000, a
	/// VSPoint of 999 hides the total medal and 1000 shows it, because the check is greater than or
	/// equal.
	/// </summary>
	private readonly Property<int> _privateVSPointProperty = new Property<int>();

	public Property<int> VSPointProperty
	{
		get
		{
			return this._privateVSPointProperty;
		}
	}

	public int VSPoint
	{
		get
		{
			return this.VSPointProperty.GetValue();
		}
		set
		{
			this.VSPointProperty.SetValue(value, false);
		}
	}

	/// <summary>
	/// ProfilePageLogic clamps this to zero, so a negative season score shows as 0.
	/// </summary>
	private readonly Property<int> _privateSeasonVSPointProperty = new Property<int>();

	public Property<int> SeasonVSPointProperty
	{
		get
		{
			return this._privateSeasonVSPointProperty;
		}
	}

	public int SeasonVSPoint
	{
		get
		{
			return this.SeasonVSPointProperty.GetValue();
		}
		set
		{
			this.SeasonVSPointProperty.SetValue(value, false);
		}
	}

	/// <summary>
	/// ChangeName checks UserProfile.inst.Level directly, not this property, so the rename gate
	/// does not depend on when this value was last refreshed.
	/// </summary>
	private readonly Property<int> _privateLevelProperty = new Property<int>();

	public Property<int> LevelProperty
	{
		get
		{
			return this._privateLevelProperty;
		}
	}

	public int Level
	{
		get
		{
			return this.LevelProperty.GetValue();
		}
		set
		{
			this.LevelProperty.SetValue(value, false);
		}
	}

	private readonly Property<string> _privatePlayerTagProperty = new Property<string>();

	public Property<string> PlayerTagProperty
	{
		get
		{
			return this._privatePlayerTagProperty;
		}
	}

	public string PlayerTag
	{
		get
		{
			return this.PlayerTagProperty.GetValue();
		}
		set
		{
			this.PlayerTagProperty.SetValue(value, false);
		}
	}

	/// <summary>
	/// Taken from TeamManager.IsInTeam on every UpdatePage. It decides whether TeamAvatar and
	/// TeamName are rewritten.
	/// </summary>
	private readonly Property<bool> _privateIsInTeamProperty = new Property<bool>();

	public Property<bool> IsInTeamProperty
	{
		get
		{
			return this._privateIsInTeamProperty;
		}
	}

	public bool IsInTeam
	{
		get
		{
			return this.IsInTeamProperty.GetValue();
		}
		set
		{
			this.IsInTeamProperty.SetValue(value, false);
		}
	}

	/// <summary>
	/// True once VSPoint reaches the configured TotalMedalVisiblePoint.
	/// </summary>
	private readonly Property<bool> _privateTotalMedalVisibleProperty = new Property<bool>();

	public Property<bool> TotalMedalVisibleProperty
	{
		get
		{
			return this._privateTotalMedalVisibleProperty;
		}
	}

	public bool TotalMedalVisible
	{
		get
		{
			return this.TotalMedalVisibleProperty.GetValue();
		}
		set
		{
			this.TotalMedalVisibleProperty.SetValue(value, false);
		}
	}

	/// <summary>
	/// TeamAvatar and TeamName are only written while IsInTeam is true.
	/// </summary>
	private readonly Property<string> _privateTeamAvatarProperty = new Property<string>();

	public Property<string> TeamAvatarProperty
	{
		get
		{
			return this._privateTeamAvatarProperty;
		}
	}

	public string TeamAvatar
	{
		get
		{
			return this.TeamAvatarProperty.GetValue();
		}
		set
		{
			this.TeamAvatarProperty.SetValue(value, false);
		}
	}

	/// <summary>
	/// When IsInTeam becomes false, nothing clears TeamName or TeamAvatar, so both keep the last
	/// team's values.
	/// </summary>
	private readonly Property<string> _privateTeamNameProperty = new Property<string>();

	public Property<string> TeamNameProperty
	{
		get
		{
			return this._privateTeamNameProperty;
		}
	}

	public string TeamName
	{
		get
		{
			return this.TeamNameProperty.GetValue();
		}
		set
		{
			this.TeamNameProperty.SetValue(value, false);
		}
	}

	/// <summary>
	/// Taken straight from UserProfile.ExpProgress, not computed from ExpText.
	/// </summary>
	private readonly Property<float> _privateExpProgressProperty = new Property<float>();

	public Property<float> ExpProgressProperty
	{
		get
		{
			return this._privateExpProgressProperty;
		}
	}

	public float ExpProgress
	{
		get
		{
			return this.ExpProgressProperty.GetValue();
		}
		set
		{
			this.ExpProgressProperty.SetValue(value, false);
		}
	}

	/// <summary>
	/// Progress within the current level, shown as "gained / needed". At max level both sides show
	/// the cost of the last step.
	/// </summary>
	private readonly Property<string> _privateExpTextProperty = new Property<string>();

	/// <summary>
	/// For example, with MaxLevel 30, a player at level 30 sees GetLevelUpNeedExp(29) on both sides
	/// of the slash.
	/// </summary>
	public Property<string> ExpTextProperty
	{
		get
		{
			return this._privateExpTextProperty;
		}
	}

	public string ExpText
	{
		get
		{
			return this.ExpTextProperty.GetValue();
		}
		set
		{
			this.ExpTextProperty.SetValue(value, false);
		}
	}

	/// <summary>
	/// Counts owned and hired planes together.
	/// </summary>
	private readonly Property<int> _privatePlaneOwnedCountProperty = new Property<int>();

	/// <summary>
	/// For example, 2 owned planes and 1 hired plane give 3.
	/// </summary>
	public Property<int> PlaneOwnedCountProperty
	{
		get
		{
			return this._privatePlaneOwnedCountProperty;
		}
	}

	public int PlaneOwnedCount
	{
		get
		{
			return this.PlaneOwnedCountProperty.GetValue();
		}
		set
		{
			this.PlaneOwnedCountProperty.SetValue(value, false);
		}
	}

	/// <summary>
	/// A display string "earned/max" over the whole career, not a number.
	/// </summary>
	private readonly Property<string> _privateStarCountProperty = new Property<string>();

	/// <summary>
	/// For example, GetTotalStar returning 12 and GetMaxStarWholeCareer returning 90 give "12/90".
	/// </summary>
	public Property<string> StarCountProperty
	{
		get
		{
			return this._privateStarCountProperty;
		}
	}

	public string StarCount
	{
		get
		{
			return this.StarCountProperty.GetValue();
		}
		set
		{
			this.StarCountProperty.SetValue(value, false);
		}
	}

	/// <summary>
	/// Wins and matches both add up the two modes, PVP1 and PVP2.
	/// </summary>
	private readonly Property<int> _privatePVPWinCountProperty = new Property<int>();

	public Property<int> PVPWinCountProperty
	{
		get
		{
			return this._privatePVPWinCountProperty;
		}
	}

	public int PVPWinCount
	{
		get
		{
			return this.PVPWinCountProperty.GetValue();
		}
		set
		{
			this.PVPWinCountProperty.SetValue(value, false);
		}
	}

	/// <summary>
	/// For example, PVP1Count 10 and PVP2Count 5 give 15, the same way PVPWinCount adds the two win
	/// counts.
	/// </summary>
	private readonly Property<int> _privatePVPCountProperty = new Property<int>();

	public Property<int> PVPCountProperty
	{
		get
		{
			return this._privatePVPCountProperty;
		}
	}

	public int PVPCount
	{
		get
		{
			return this.PVPCountProperty.GetValue();
		}
		set
		{
			this.PVPCountProperty.SetValue(value, false);
		}
	}

	/// <summary>
	/// Formatted time text, not a raw duration.
	/// </summary>
	private readonly Property<string> _privateCareerFlyTimeProperty = new Property<string>();

	public Property<string> CareerFlyTimeProperty
	{
		get
		{
			return this._privateCareerFlyTimeProperty;
		}
	}

	public string CareerFlyTime
	{
		get
		{
			return this.CareerFlyTimeProperty.GetValue();
		}
		set
		{
			this.CareerFlyTimeProperty.SetValue(value, false);
		}
	}

	private readonly Property<string> _privatePVPFlyTimeProperty = new Property<string>();

	public Property<string> PVPFlyTimeProperty
	{
		get
		{
			return this._privatePVPFlyTimeProperty;
		}
	}

	public string PVPFlyTime
	{
		get
		{
			return this.PVPFlyTimeProperty.GetValue();
		}
		set
		{
			this.PVPFlyTimeProperty.SetValue(value, false);
		}
	}

	/// <summary>
	/// Empty when that favourite slot is unset. The matching Nat icon is only written when the slot
	/// is set.
	/// </summary>
	private readonly Property<string> _privatePlane1Property = new Property<string>();

	public Property<string> Plane1Property
	{
		get
		{
			return this._privatePlane1Property;
		}
	}

	public string Plane1
	{
		get
		{
			return this.Plane1Property.GetValue();
		}
		set
		{
			this.Plane1Property.SetValue(value, false);
		}
	}

	/// <summary>
	/// UpdatePage only sets Plane1 to empty when the slot is cleared, so Plane1Nat still holds the
	/// icon from the last time the slot was set. Plane2Nat and Plane3Nat work the same way.
	/// </summary>
	private readonly Property<string> _privatePlane1NatProperty = new Property<string>();

	public Property<string> Plane1NatProperty
	{
		get
		{
			return this._privatePlane1NatProperty;
		}
	}

	public string Plane1Nat
	{
		get
		{
			return this.Plane1NatProperty.GetValue();
		}
		set
		{
			this.Plane1NatProperty.SetValue(value, false);
		}
	}

	private readonly Property<string> _privatePlane2Property = new Property<string>();

	public Property<string> Plane2Property
	{
		get
		{
			return this._privatePlane2Property;
		}
	}

	public string Plane2
	{
		get
		{
			return this.Plane2Property.GetValue();
		}
		set
		{
			this.Plane2Property.SetValue(value, false);
		}
	}

	private readonly Property<string> _privatePlane2NatProperty = new Property<string>();

	public Property<string> Plane2NatProperty
	{
		get
		{
			return this._privatePlane2NatProperty;
		}
	}

	public string Plane2Nat
	{
		get
		{
			return this.Plane2NatProperty.GetValue();
		}
		set
		{
			this.Plane2NatProperty.SetValue(value, false);
		}
	}

	private readonly Property<string> _privatePlane3Property = new Property<string>();

	public Property<string> Plane3Property
	{
		get
		{
			return this._privatePlane3Property;
		}
	}

	public string Plane3
	{
		get
		{
			return this.Plane3Property.GetValue();
		}
		set
		{
			this.Plane3Property.SetValue(value, false);
		}
	}

	private readonly Property<string> _privatePlane3NatProperty = new Property<string>();

	public Property<string> Plane3NatProperty
	{
		get
		{
			return this._privatePlane3NatProperty;
		}
	}

	public string Plane3Nat
	{
		get
		{
			return this.Plane3NatProperty.GetValue();
		}
		set
		{
			this.Plane3NatProperty.SetValue(value, false);
		}
	}

	/// <summary>
	/// Set for all three slots, even when the plane name is empty.
	/// </summary>
	private readonly Property<string> _privatePlaneTexture1Property = new Property<string>();

	public Property<string> PlaneTexture1Property
	{
		get
		{
			return this._privatePlaneTexture1Property;
		}
	}

	public string PlaneTexture1
	{
		get
		{
			return this.PlaneTexture1Property.GetValue();
		}
		set
		{
			this.PlaneTexture1Property.SetValue(value, false);
		}
	}

	private readonly Property<string> _privatePlaneTexture2Property = new Property<string>();

	public Property<string> PlaneTexture2Property
	{
		get
		{
			return this._privatePlaneTexture2Property;
		}
	}

	public string PlaneTexture2
	{
		get
		{
			return this.PlaneTexture2Property.GetValue();
		}
		set
		{
			this.PlaneTexture2Property.SetValue(value, false);
		}
	}

	private readonly Property<string> _privatePlaneTexture3Property = new Property<string>();

	public Property<string> PlaneTexture3Property
	{
		get
		{
			return this._privatePlaneTexture3Property;
		}
	}

	public string PlaneTexture3
	{
		get
		{
			return this.PlaneTexture3Property.GetValue();
		}
		set
		{
			this.PlaneTexture3Property.SetValue(value, false);
		}
	}

	/// <summary>
	/// ShowPlanes, ShowInfo and ShowCredit act as tabs: the Click methods keep exactly one of them
	/// true.
	/// </summary>
	private readonly Property<bool> _privateShowPlanesProperty = new Property<bool>();

	public Property<bool> ShowPlanesProperty
	{
		get
		{
			return this._privateShowPlanesProperty;
		}
	}

	public bool ShowPlanes
	{
		get
		{
			return this.ShowPlanesProperty.GetValue();
		}
		set
		{
			this.ShowPlanesProperty.SetValue(value, false);
		}
	}

	private readonly Property<bool> _privateShowInfoProperty = new Property<bool>();

	public Property<bool> ShowInfoProperty
	{
		get
		{
			return this._privateShowInfoProperty;
		}
	}

	public bool ShowInfo
	{
		get
		{
			return this.ShowInfoProperty.GetValue();
		}
		set
		{
			this.ShowInfoProperty.SetValue(value, false);
		}
	}

	private readonly Property<bool> _privateShowCreditProperty = new Property<bool>();

	public Property<bool> ShowCreditProperty
	{
		get
		{
			return this._privateShowCreditProperty;
		}
	}

	public bool ShowCredit
	{
		get
		{
			return this.ShowCreditProperty.GetValue();
		}
		set
		{
			this.ShowCreditProperty.SetValue(value, false);
		}
	}

	private readonly Property<bool> _privateBackButtonVisibleProperty = new Property<bool>();

	public Property<bool> BackButtonVisibleProperty
	{
		get
		{
			return this._privateBackButtonVisibleProperty;
		}
	}

	public bool BackButtonVisible
	{
		get
		{
			return this.BackButtonVisibleProperty.GetValue();
		}
		set
		{
			this.BackButtonVisibleProperty.SetValue(value, false);
		}
	}

	/// <summary>
	/// Refreshed every second by UpdateReputation while its timer runs.
	/// </summary>
	private readonly Property<int> _privateReputationValueProperty = new Property<int>();

	/// <summary>
	/// UpdateReputation writes this before it adds the local +10 for a due delivery, and then it
	/// cancels its own timer. The raised value therefore appears only when UpdateReputation runs
	/// again, for example through UpdatePage on the next UserProfileUpdated.
	/// </summary>
	public Property<int> ReputationValueProperty
	{
		get
		{
			return this._privateReputationValueProperty;
		}
	}

	public int ReputationValue
	{
		get
		{
			return this.ReputationValueProperty.GetValue();
		}
		set
		{
			this.ReputationValueProperty.SetValue(value, false);
		}
	}

	private readonly Property<string> _privateReputationMsgProperty = new Property<string>();

	public Property<string> ReputationMsgProperty
	{
		get
		{
			return this._privateReputationMsgProperty;
		}
	}

	public string ReputationMsg
	{
		get
		{
			return this.ReputationMsgProperty.GetValue();
		}
		set
		{
			this.ReputationMsgProperty.SetValue(value, false);
		}
	}

	/// <summary>
	/// Only rewritten while a reputation delivery is pending, so afterwards it keeps its last text.
	/// </summary>
	private readonly Property<string> _privateReputationDeliverMsgProperty = new Property<string>();

	public Property<string> ReputationDeliverMsgProperty
	{
		get
		{
			return this._privateReputationDeliverMsgProperty;
		}
	}

	public string ReputationDeliverMsg
	{
		get
		{
			return this.ReputationDeliverMsgProperty.GetValue();
		}
		set
		{
			this.ReputationDeliverMsgProperty.SetValue(value, false);
		}
	}

	/// <summary>
	/// ChangeAvatar, ClickBack and ClickClose all dereference this page, so the argument must not
	/// be null for those handlers to work.
	/// </summary>
	public ProfileModel(BasePage page)
	{
		this.View = page;
	}

	public void ClickPlanes()
	{
		// All three flags are written on every call, so the tab that was open before is cleared
		// whichever one it was.
		this.ShowPlanes = true;
		this.ShowInfo = false;
		this.ShowCredit = false;
	}

	public void ClickCredit()
	{
		// The chosen flag is written first, so between these statements two tab flags can be true
		// at once. Only the state after the last assignment keeps the one-tab rule.
		this.ShowCredit = true;
		this.ShowPlanes = false;
		this.ShowInfo = false;
	}

	public void ClickInfo()
	{
		// Besides the button, ProfilePageLogic.OnBringIn calls this after UpdatePage, which resets
		// the tab each time the page is brought in.
		this.ShowInfo = true;
		this.ShowCredit = false;
		this.ShowPlanes = false;
	}

	/// <summary>
	/// Reopens this same page as a popup, asking for sub page 1 and inner page 2.
	/// </summary>
	public void ChangeAvatar()
	{
		// iTween.Hash turns the alternating key and value pairs into a Hashtable. Because
		// SubInnerPage is present, ProfileControllerPage.OnCreate keeps 2 instead of filling in
		// its default of 1. The page is named through View.pageName, so this reopens whichever
		// page owns the model.
		MonoSingleton<PageController>.inst.ShowPopPage(this.View.pageName, iTween.Hash(new object[]
		{
			"SubPage",
			1,
			"SubInnerPage",
			2
		}));
	}

	public void ShowReputationRule()
	{
		// Opened with no parameters, so the rule page receives nothing from this model.
		MonoSingleton<PageController>.inst.ShowPopPage("ReputationRulePage", null);
	}

	public void ClickBack()
	{
		// The profile page is hidden before TeamInfoPage is shown as a popup, so the back action
		// replaces this page with the team page instead of stacking on it.
		this.View.Hide();
		MonoSingleton<PageController>.inst.ShowPopPage("TeamInfoPage", null);
	}

	public void ClickClose()
	{
		// Hides the owning page and opens nothing in its place, unlike ClickBack.
		this.View.Hide();
	}

	/// <summary>
	/// Renaming unlocks at level 5. Below that, a locked notice is shown and a different button
	/// sound plays.
	/// </summary>
	public void ChangeName()
	{
		if (UserProfile.inst.Level >= 5)
		{
			// InputPage also gets null parameters. The return after the sound keeps the locked
			// dialog and its sound from also running.
			MonoSingleton<PageController>.inst.ShowPopPage("InputPage", null);
			xUIBtnSound.PlayClip(xUIBtnSound.BtnClip.BtnClip01);
			return;
		}
		// The 5 passed into ChangeNameLockMsg must stay equal to the level check above.
		ConfirmDialogPage.Show("FunctionLocked", MonoBehaviourSingleton<LanguageManager>.inst.GetValue("ChangeNameLockMsg", new object[]
		{
			5
		}), "OK", null, false, null, true, false);
		// This sound plays only on the locked path, after the dialog has been requested.
		xUIBtnSound.PlayClip(xUIBtnSound.BtnClip.BtnClip07);
	}
}
