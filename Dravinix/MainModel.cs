/*
 * Holds the lobby page's display state as bindable values. Each entry pairs a fixed Property<T> or
 * Collection object, handed out so views can bind to it, with a plain get/set wrapper that reads
 * and writes through that same object. Page logic fills the values and bound widgets read them.
 * The model itself computes nothing and keeps no rule linking one entry to another. The user
 * profile is the only plain reference; everything else lives in EZData containers created when the
 * model is built.
 */
using EZData;

/// <summary>
/// Model of the older main page (MainPageLogic): the shown plane, its paging dots and the lobby
/// badges and buttons.
/// </summary>
public class MainModel : CommonModel
{
	/// <summary>
	/// No null check is made: the profile is stored as given and can be swapped later through the
	/// setter.
	/// </summary>
	public MainModel(UserProfile profile)
	{
		Profile = profile;
	}

	/// <summary>
	/// A plain auto-property, not a Property&lt;T&gt;. Assigning a new profile does not touch any
	/// of the bindable values below, so those keep showing whatever was last written to them.
	/// </summary>
	public UserProfile Profile { get; set; }

	/// <summary>
	/// Created once with the model and never replaced, since the field is readonly. Any change has
	/// to happen inside this same NewPlaneFlag object, and anything holding NewPlane keeps seeing
	/// it.
	/// </summary>
	readonly private NewPlaneFlag _privateNewPlane = new NewPlaneFlag();
	public NewPlaneFlag NewPlane { get{ return this._privateNewPlane; } }
	/// <summary>
	/// One collection for the page dots, built with the argument false as written. Callers must add
	/// and remove items on this same instance, because the readonly field cannot be pointed at a
	/// new collection.
	/// </summary>
	readonly private Collection<UIPageIdxDotModel> _privatePageIdxDots = new Collection<UIPageIdxDotModel>(false);
	public Collection<UIPageIdxDotModel> PageIdxDots { get{ return this._privatePageIdxDots; } }
	/// <summary>
	/// Every entry below follows one pattern. A readonly Property&lt;T&gt; is created with no
	/// initial value, and a getter hands out that same object for binding. A wrapper's get calls
	/// GetValue and its set calls SetValue. Writing CurrentPlane and calling
	/// CurrentPlaneProperty.SetValue reach the same store, so code may use either.
	/// </summary>
	readonly private Property<string> _privateCurrentPlaneProperty = new Property<string>();
	public Property<string> CurrentPlaneProperty { get{ return this._privateCurrentPlaneProperty; } }
	public string CurrentPlane{ get{ return this.CurrentPlaneProperty.GetValue(); } set{ this.CurrentPlaneProperty.SetValue(value); } }
	/// <summary>
	/// CurrentPlaneName and PlaneNatSprite are separate strings from CurrentPlane. Nothing here
	/// keeps the three in step, so whoever changes the shown plane must set all of them.
	/// </summary>
	readonly private Property<string> _privateCurrentPlaneNameProperty = new Property<string>();
	public Property<string> CurrentPlaneNameProperty { get{ return this._privateCurrentPlaneNameProperty; } }
	public string CurrentPlaneName{ get{ return this.CurrentPlaneNameProperty.GetValue(); } set{ this.CurrentPlaneNameProperty.SetValue(value); } }
	readonly private Property<string> _privatePlaneNatSpriteProperty = new Property<string>();
	public Property<string> PlaneNatSpriteProperty { get{ return this._privatePlaneNatSpriteProperty; } }
	public string PlaneNatSprite{ get{ return this.PlaneNatSpriteProperty.GetValue(); } set{ this.PlaneNatSpriteProperty.SetValue(value); } }
	/// <summary>
	/// A bare int with no range check. Any bound, such as the number of categories, is up to the
	/// code that writes it.
	/// </summary>
	readonly private Property<int> _privateCurrentCategoryIndexProperty = new Property<int>();
	public Property<int> CurrentCategoryIndexProperty { get{ return this._privateCurrentCategoryIndexProperty; } }
	public int CurrentCategoryIndex{ get{ return this.CurrentCategoryIndexProperty.GetValue(); } set{ this.CurrentCategoryIndexProperty.SetValue(value); } }
	/// <summary>
	/// Holds finished text; the model does no formatting or lookup of its own.
	/// </summary>
	readonly private Property<string> _privateCategoryPlaneInfoProperty = new Property<string>();
	public Property<string> CategoryPlaneInfoProperty { get{ return this._privateCategoryPlaneInfoProperty; } }
	public string CategoryPlaneInfo{ get{ return this.CategoryPlaneInfoProperty.GetValue(); } set{ this.CategoryPlaneInfoProperty.SetValue(value); } }
	/// <summary>
	/// PlaneStateIndex is a bare int. Which number maps to which state is decided outside this
	/// class, and no value is rejected here.
	/// </summary>
	readonly private Property<int> _privatePlaneStateIndexProperty = new Property<int>();
	public Property<int> PlaneStateIndexProperty { get{ return this._privatePlaneStateIndexProperty; } }
	public int PlaneStateIndex{ get{ return this.PlaneStateIndexProperty.GetValue(); } set{ this.PlaneStateIndexProperty.SetValue(value); } }
	/// <summary>
	/// UnlockCond and PushPlaneButtonTxt are display strings written by page logic. They are not
	/// cleared when the plane or its state changes.
	/// </summary>
	readonly private Property<string> _privateUnlockCondProperty = new Property<string>();
	public Property<string> UnlockCondProperty { get{ return this._privateUnlockCondProperty; } }
	public string UnlockCond{ get{ return this.UnlockCondProperty.GetValue(); } set{ this.UnlockCondProperty.SetValue(value); } }
	readonly private Property<string> _privatePushPlaneButtonTxtProperty = new Property<string>();
	public Property<string> PushPlaneButtonTxtProperty { get{ return this._privatePushPlaneButtonTxtProperty; } }
	public string PushPlaneButtonTxt{ get{ return this.PushPlaneButtonTxtProperty.GetValue(); } set{ this.PushPlaneButtonTxtProperty.SetValue(value); } }
	/// <summary>
	/// The cost is split into a number and an icon name. Changing one never updates the other, so
	/// set both together when the price changes.
	/// </summary>
	readonly private Property<int> _privateCostValProperty = new Property<int>();
	public Property<int> CostValProperty { get{ return this._privateCostValProperty; } }
	public int CostVal{ get{ return this.CostValProperty.GetValue(); } set{ this.CostValProperty.SetValue(value); } }
	readonly private Property<string> _privateCostIconProperty = new Property<string>();
	public Property<string> CostIconProperty { get{ return this._privateCostIconProperty; } }
	public string CostIcon{ get{ return this.CostIconProperty.GetValue(); } set{ this.CostIconProperty.SetValue(value); } }
	/// <summary>
	/// PlaneIndex and PlaneSize are stored independently. No relation between them is checked here,
	/// so keep them consistent when the plane list changes.
	/// </summary>
	readonly private Property<int> _privatePlaneIndexProperty = new Property<int>();
	public Property<int> PlaneIndexProperty { get{ return this._privatePlaneIndexProperty; } }
	public int PlaneIndex{ get{ return this.PlaneIndexProperty.GetValue(); } set{ this.PlaneIndexProperty.SetValue(value); } }
	readonly private Property<int> _privatePlaneSizeProperty = new Property<int>();
	public Property<int> PlaneSizeProperty { get{ return this._privatePlaneSizeProperty; } }
	public int PlaneSize{ get{ return this.PlaneSizeProperty.GetValue(); } set{ this.PlaneSizeProperty.SetValue(value); } }
	/// <summary>
	/// The hire entries IsHirePlane, HirePlaneTech and IsFirstHirePlane are independent values.
	/// Clearing IsHirePlane leaves the other two exactly as they were.
	/// </summary>
	readonly private Property<bool> _privateIsHirePlaneProperty = new Property<bool>();
	public Property<bool> IsHirePlaneProperty { get{ return this._privateIsHirePlaneProperty; } }
	public bool IsHirePlane{ get{ return this.IsHirePlaneProperty.GetValue(); } set{ this.IsHirePlaneProperty.SetValue(value); } }
	readonly private Property<string> _privateHirePlaneTechProperty = new Property<string>();
	public Property<string> HirePlaneTechProperty { get{ return this._privateHirePlaneTechProperty; } }
	public string HirePlaneTech{ get{ return this.HirePlaneTechProperty.GetValue(); } set{ this.HirePlaneTechProperty.SetValue(value); } }
	readonly private Property<bool> _privateIsFirstHirePlaneProperty = new Property<bool>();
	public Property<bool> IsFirstHirePlaneProperty { get{ return this._privateIsFirstHirePlaneProperty; } }
	public bool IsFirstHirePlane{ get{ return this.IsFirstHirePlaneProperty.GetValue(); } set{ this.IsFirstHirePlaneProperty.SetValue(value); } }
	/// <summary>
	/// ExpirePlaneTime and ExpireTime are strings, not time values. Any countdown must be formatted
	/// elsewhere and written again each time the shown text should change.
	/// </summary>
	readonly private Property<string> _privateExpirePlaneTimeProperty = new Property<string>();
	public Property<string> ExpirePlaneTimeProperty { get{ return this._privateExpirePlaneTimeProperty; } }
	public string ExpirePlaneTime{ get{ return this.ExpirePlaneTimeProperty.GetValue(); } set{ this.ExpirePlaneTimeProperty.SetValue(value); } }
	readonly private Property<string> _privateExpireTimeProperty = new Property<string>();
	public Property<string> ExpireTimeProperty { get{ return this._privateExpireTimeProperty; } }
	public string ExpireTime{ get{ return this.ExpireTimeProperty.GetValue(); } set{ this.ExpireTimeProperty.SetValue(value); } }
	/// <summary>
	/// Lobby badge flags begin here. Each is its own bool with no link to the others, so showing or
	/// hiding one never changes another.
	/// </summary>
	readonly private Property<bool> _privateNewInRoomProperty = new Property<bool>();
	public Property<bool> NewInRoomProperty { get{ return this._privateNewInRoomProperty; } }
	public bool NewInRoom{ get{ return this.NewInRoomProperty.GetValue(); } set{ this.NewInRoomProperty.SetValue(value); } }
	readonly private Property<bool> _privateNewInShopProperty = new Property<bool>();
	public Property<bool> NewInShopProperty { get{ return this._privateNewInShopProperty; } }
	public bool NewInShop{ get{ return this.NewInShopProperty.GetValue(); } set{ this.NewInShopProperty.SetValue(value); } }
	/// <summary>
	/// Kept apart from NewInRoom; a room badge and this notify flag can disagree unless the caller
	/// sets both.
	/// </summary>
	readonly private Property<bool> _privateChatAndRoomNotifyVisibleProperty = new Property<bool>();
	public Property<bool> ChatAndRoomNotifyVisibleProperty { get{ return this._privateChatAndRoomNotifyVisibleProperty; } }
	public bool ChatAndRoomNotifyVisible{ get{ return this.ChatAndRoomNotifyVisibleProperty.GetValue(); } set{ this.ChatAndRoomNotifyVisibleProperty.SetValue(value); } }
	/// <summary>
	/// HasNewModeOpen, HasLevelRaceReward and VideoADVisible are independent flags, each written
	/// only through its own setter.
	/// </summary>
	readonly private Property<bool> _privateHasNewModeOpenProperty = new Property<bool>();
	public Property<bool> HasNewModeOpenProperty { get{ return this._privateHasNewModeOpenProperty; } }
	public bool HasNewModeOpen{ get{ return this.HasNewModeOpenProperty.GetValue(); } set{ this.HasNewModeOpenProperty.SetValue(value); } }
	readonly private Property<bool> _privateHasLevelRaceRewardProperty = new Property<bool>();
	public Property<bool> HasLevelRaceRewardProperty { get{ return this._privateHasLevelRaceRewardProperty; } }
	public bool HasLevelRaceReward{ get{ return this.HasLevelRaceRewardProperty.GetValue(); } set{ this.HasLevelRaceRewardProperty.SetValue(value); } }
	readonly private Property<bool> _privateVideoADVisibleProperty = new Property<bool>();
	public Property<bool> VideoADVisibleProperty { get{ return this._privateVideoADVisibleProperty; } }
	public bool VideoADVisible{ get{ return this.VideoADVisibleProperty.GetValue(); } set{ this.VideoADVisibleProperty.SetValue(value); } }
	/// <summary>
	/// An int rather than a bool, so it can carry a number. Zero or negative values are stored as
	/// given.
	/// </summary>
	readonly private Property<int> _privateAchievementBadgeProperty = new Property<int>();
	public Property<int> AchievementBadgeProperty { get{ return this._privateAchievementBadgeProperty; } }
	public int AchievementBadge{ get{ return this.AchievementBadgeProperty.GetValue(); } set{ this.AchievementBadgeProperty.SetValue(value); } }
	/// <summary>
	/// GiftVisibleA and GiftVisibleB are separate flags; nothing here makes them exclusive, so both
	/// can be true at once.
	/// </summary>
	readonly private Property<bool> _privateGiftVisibleAProperty = new Property<bool>();
	public Property<bool> GiftVisibleAProperty { get{ return this._privateGiftVisibleAProperty; } }
	public bool GiftVisibleA{ get{ return this.GiftVisibleAProperty.GetValue(); } set{ this.GiftVisibleAProperty.SetValue(value); } }
	readonly private Property<bool> _privateGiftVisibleBProperty = new Property<bool>();
	public Property<bool> GiftVisibleBProperty { get{ return this._privateGiftVisibleBProperty; } }
	public bool GiftVisibleB{ get{ return this.GiftVisibleBProperty.GetValue(); } set{ this.GiftVisibleBProperty.SetValue(value); } }
	/// <summary>
	/// DailyBounsVisible and SpecialDailyBounsVisible are independent. SpecialDateType is an int
	/// kept beside them with no check against either flag.
	/// </summary>
	readonly private Property<bool> _privateDailyBounsVisibleProperty = new Property<bool>();
	public Property<bool> DailyBounsVisibleProperty { get{ return this._privateDailyBounsVisibleProperty; } }
	public bool DailyBounsVisible{ get{ return this.DailyBounsVisibleProperty.GetValue(); } set{ this.DailyBounsVisibleProperty.SetValue(value); } }
	readonly private Property<bool> _privateSpecialDailyBounsVisibleProperty = new Property<bool>();
	public Property<bool> SpecialDailyBounsVisibleProperty { get{ return this._privateSpecialDailyBounsVisibleProperty; } }
	public bool SpecialDailyBounsVisible{ get{ return this.SpecialDailyBounsVisibleProperty.GetValue(); } set{ this.SpecialDailyBounsVisibleProperty.SetValue(value); } }
	readonly private Property<int> _privateSpecialDateTypeProperty = new Property<int>();
	public Property<int> SpecialDateTypeProperty { get{ return this._privateSpecialDateTypeProperty; } }
	public int SpecialDateType{ get{ return this.SpecialDateTypeProperty.GetValue(); } set{ this.SpecialDateTypeProperty.SetValue(value); } }
	/// <summary>
	/// Any int is stored, including zero or negative amounts; the model does not hide anything when
	/// the amount is zero.
	/// </summary>
	readonly private Property<int> _privateIAPBonusAmountProperty = new Property<int>();
	public Property<int> IAPBonusAmountProperty { get{ return this._privateIAPBonusAmountProperty; } }
	public int IAPBonusAmount{ get{ return this.IAPBonusAmountProperty.GetValue(); } set{ this.IAPBonusAmountProperty.SetValue(value); } }
	/// <summary>
	/// PvpBounsVisible is separate from the daily bonus flags above.
	/// </summary>
	readonly private Property<bool> _privatePvpBounsVisibleProperty = new Property<bool>();
	public Property<bool> PvpBounsVisibleProperty { get{ return this._privatePvpBounsVisibleProperty; } }
	public bool PvpBounsVisible{ get{ return this.PvpBounsVisibleProperty.GetValue(); } set{ this.PvpBounsVisibleProperty.SetValue(value); } }
	/// <summary>
	/// There are four numbered HasPushPlane flags and four matching HasNewPushPlane flags. Each one
	/// is set on its own, so a HasNew flag stays true after its HasPushPlane flag is cleared unless
	/// the caller clears both.
	/// </summary>
	readonly private Property<bool> _privateHasPushPlaneProperty = new Property<bool>();
	public Property<bool> HasPushPlaneProperty { get{ return this._privateHasPushPlaneProperty; } }
	public bool HasPushPlane{ get{ return this.HasPushPlaneProperty.GetValue(); } set{ this.HasPushPlaneProperty.SetValue(value); } }
	readonly private Property<bool> _privateHasPushPlane2Property = new Property<bool>();
	public Property<bool> HasPushPlane2Property { get{ return this._privateHasPushPlane2Property; } }
	public bool HasPushPlane2{ get{ return this.HasPushPlane2Property.GetValue(); } set{ this.HasPushPlane2Property.SetValue(value); } }
	readonly private Property<bool> _privateHasPushPlane3Property = new Property<bool>();
	public Property<bool> HasPushPlane3Property { get{ return this._privateHasPushPlane3Property; } }
	public bool HasPushPlane3{ get{ return this.HasPushPlane3Property.GetValue(); } set{ this.HasPushPlane3Property.SetValue(value); } }
	readonly private Property<bool> _privateHasPushPlane4Property = new Property<bool>();
	public Property<bool> HasPushPlane4Property { get{ return this._privateHasPushPlane4Property; } }
	public bool HasPushPlane4{ get{ return this.HasPushPlane4Property.GetValue(); } set{ this.HasPushPlane4Property.SetValue(value); } }
	readonly private Property<bool> _privateHasNewPushPlaneProperty = new Property<bool>();
	public Property<bool> HasNewPushPlaneProperty { get{ return this._privateHasNewPushPlaneProperty; } }
	public bool HasNewPushPlane{ get{ return this.HasNewPushPlaneProperty.GetValue(); } set{ this.HasNewPushPlaneProperty.SetValue(value); } }
	readonly private Property<bool> _privateHasNewPushPlane2Property = new Property<bool>();
	public Property<bool> HasNewPushPlane2Property { get{ return this._privateHasNewPushPlane2Property; } }
	public bool HasNewPushPlane2{ get{ return this.HasNewPushPlane2Property.GetValue(); } set{ this.HasNewPushPlane2Property.SetValue(value); } }
	readonly private Property<bool> _privateHasNewPushPlane3Property = new Property<bool>();
	public Property<bool> HasNewPushPlane3Property { get{ return this._privateHasNewPushPlane3Property; } }
	public bool HasNewPushPlane3{ get{ return this.HasNewPushPlane3Property.GetValue(); } set{ this.HasNewPushPlane3Property.SetValue(value); } }
	readonly private Property<bool> _privateHasNewPushPlane4Property = new Property<bool>();
	public Property<bool> HasNewPushPlane4Property { get{ return this._privateHasNewPushPlane4Property; } }
	public bool HasNewPushPlane4{ get{ return this.HasNewPushPlane4Property.GetValue(); } set{ this.HasNewPushPlane4Property.SetValue(value); } }
	/// <summary>
	/// Air, Army and Navy each have a Has flag and a HasNew flag. They are kept apart from the
	/// numbered push-plane flags, and none is derived from another.
	/// </summary>
	readonly private Property<bool> _privateHasAirPushPlaneProperty = new Property<bool>();
	public Property<bool> HasAirPushPlaneProperty { get{ return this._privateHasAirPushPlaneProperty; } }
	public bool HasAirPushPlane{ get{ return this.HasAirPushPlaneProperty.GetValue(); } set{ this.HasAirPushPlaneProperty.SetValue(value); } }
	readonly private Property<bool> _privateHasNewAirPushPlaneProperty = new Property<bool>();
	public Property<bool> HasNewAirPushPlaneProperty { get{ return this._privateHasNewAirPushPlaneProperty; } }
	public bool HasNewAirPushPlane{ get{ return this.HasNewAirPushPlaneProperty.GetValue(); } set{ this.HasNewAirPushPlaneProperty.SetValue(value); } }
	readonly private Property<bool> _privateHasArmyPushPlaneProperty = new Property<bool>();
	public Property<bool> HasArmyPushPlaneProperty { get{ return this._privateHasArmyPushPlaneProperty; } }
	public bool HasArmyPushPlane{ get{ return this.HasArmyPushPlaneProperty.GetValue(); } set{ this.HasArmyPushPlaneProperty.SetValue(value); } }
	readonly private Property<bool> _privateHasNewArmyPushPlaneProperty = new Property<bool>();
	public Property<bool> HasNewArmyPushPlaneProperty { get{ return this._privateHasNewArmyPushPlaneProperty; } }
	public bool HasNewArmyPushPlane{ get{ return this.HasNewArmyPushPlaneProperty.GetValue(); } set{ this.HasNewArmyPushPlaneProperty.SetValue(value); } }
	readonly private Property<bool> _privateHasNavyPushPlaneProperty = new Property<bool>();
	public Property<bool> HasNavyPushPlaneProperty { get{ return this._privateHasNavyPushPlaneProperty; } }
	public bool HasNavyPushPlane{ get{ return this.HasNavyPushPlaneProperty.GetValue(); } set{ this.HasNavyPushPlaneProperty.SetValue(value); } }
	readonly private Property<bool> _privateHasNewNavyPushPlaneProperty = new Property<bool>();
	public Property<bool> HasNewNavyPushPlaneProperty { get{ return this._privateHasNewNavyPushPlaneProperty; } }
	public bool HasNewNavyPushPlane{ get{ return this.HasNewNavyPushPlaneProperty.GetValue(); } set{ this.HasNewNavyPushPlaneProperty.SetValue(value); } }
	/// <summary>
	/// HasPremium is not computed from the four typed premium flags that follow. Callers must set
	/// it to match them.
	/// </summary>
	readonly private Property<bool> _privateHasPremiumProperty = new Property<bool>();
	public Property<bool> HasPremiumProperty { get{ return this._privateHasPremiumProperty; } }
	public bool HasPremium{ get{ return this.HasPremiumProperty.GetValue(); } set{ this.HasPremiumProperty.SetValue(value); } }
	/// <summary>
	/// HasXPPremium, HasGoldPremium, HasArmorPremium and HasAttackPremium are independent bools;
	/// turning one on changes neither HasPremium nor the others.
	/// </summary>
	readonly private Property<bool> _privateHasXPPremiumProperty = new Property<bool>();
	public Property<bool> HasXPPremiumProperty { get{ return this._privateHasXPPremiumProperty; } }
	public bool HasXPPremium{ get{ return this.HasXPPremiumProperty.GetValue(); } set{ this.HasXPPremiumProperty.SetValue(value); } }
	readonly private Property<bool> _privateHasGoldPremiumProperty = new Property<bool>();
	public Property<bool> HasGoldPremiumProperty { get{ return this._privateHasGoldPremiumProperty; } }
	public bool HasGoldPremium{ get{ return this.HasGoldPremiumProperty.GetValue(); } set{ this.HasGoldPremiumProperty.SetValue(value); } }
	readonly private Property<bool> _privateHasArmorPremiumProperty = new Property<bool>();
	public Property<bool> HasArmorPremiumProperty { get{ return this._privateHasArmorPremiumProperty; } }
	public bool HasArmorPremium{ get{ return this.HasArmorPremiumProperty.GetValue(); } set{ this.HasArmorPremiumProperty.SetValue(value); } }
	readonly private Property<bool> _privateHasAttackPremiumProperty = new Property<bool>();
	public Property<bool> HasAttackPremiumProperty { get{ return this._privateHasAttackPremiumProperty; } }
	public bool HasAttackPremium{ get{ return this.HasAttackPremiumProperty.GetValue(); } set{ this.HasAttackPremiumProperty.SetValue(value); } }
	/// <summary>
	/// Push-pack button visibility is separate from the special pack's sprite and name strings.
	/// Hiding a button leaves those strings in place for the next time it is shown.
	/// </summary>
	readonly private Property<bool> _privatePushPackButtonVisibleProperty = new Property<bool>();
	public Property<bool> PushPackButtonVisibleProperty { get{ return this._privatePushPackButtonVisibleProperty; } }
	public bool PushPackButtonVisible{ get{ return this.PushPackButtonVisibleProperty.GetValue(); } set{ this.PushPackButtonVisibleProperty.SetValue(value); } }
	readonly private Property<bool> _privateSpecialPushPackButtonVisibleProperty = new Property<bool>();
	public Property<bool> SpecialPushPackButtonVisibleProperty { get{ return this._privateSpecialPushPackButtonVisibleProperty; } }
	public bool SpecialPushPackButtonVisible{ get{ return this.SpecialPushPackButtonVisibleProperty.GetValue(); } set{ this.SpecialPushPackButtonVisibleProperty.SetValue(value); } }
	/// <summary>
	/// SpecialPushPackSprite, SpecialPushName and SpecialPushSprite are three unrelated strings.
	/// Updating the special offer means writing each one.
	/// </summary>
	readonly private Property<string> _privateSpecialPushPackSpriteProperty = new Property<string>();
	public Property<string> SpecialPushPackSpriteProperty { get{ return this._privateSpecialPushPackSpriteProperty; } }
	public string SpecialPushPackSprite{ get{ return this.SpecialPushPackSpriteProperty.GetValue(); } set{ this.SpecialPushPackSpriteProperty.SetValue(value); } }
	readonly private Property<string> _privateSpecialPushNameProperty = new Property<string>();
	public Property<string> SpecialPushNameProperty { get{ return this._privateSpecialPushNameProperty; } }
	public string SpecialPushName{ get{ return this.SpecialPushNameProperty.GetValue(); } set{ this.SpecialPushNameProperty.SetValue(value); } }
	readonly private Property<string> _privateSpecialPushSpriteProperty = new Property<string>();
	public Property<string> SpecialPushSpriteProperty { get{ return this._privateSpecialPushSpriteProperty; } }
	public string SpecialPushSprite{ get{ return this.SpecialPushSpriteProperty.GetValue(); } set{ this.SpecialPushSpriteProperty.SetValue(value); } }
	/// <summary>
	/// A bool written by page logic; the model does not derive it from the profile.
	/// </summary>
	readonly private Property<bool> _privateIsEquipmentLockedProperty = new Property<bool>();
	public Property<bool> IsEquipmentLockedProperty { get{ return this._privateIsEquipmentLockedProperty; } }
	public bool IsEquipmentLocked{ get{ return this.IsEquipmentLockedProperty.GetValue(); } set{ this.IsEquipmentLockedProperty.SetValue(value); } }
	/// <summary>
	/// NewSeasonVisible is independent of VSPoint and of the PvP bonus flag.
	/// </summary>
	readonly private Property<bool> _privateNewSeasonVisibleProperty = new Property<bool>();
	public Property<bool> NewSeasonVisibleProperty { get{ return this._privateNewSeasonVisibleProperty; } }
	public bool NewSeasonVisible{ get{ return this.NewSeasonVisibleProperty.GetValue(); } set{ this.NewSeasonVisibleProperty.SetValue(value); } }
	/// <summary>
	/// A plain int copied in by page logic. The model keeps no link to whatever source the value
	/// came from, so it must be written again when that source changes.
	/// </summary>
	readonly private Property<int> _privateVSPointProperty = new Property<int>();
	public Property<int> VSPointProperty { get{ return this._privateVSPointProperty; } }
	public int VSPoint{ get{ return this.VSPointProperty.GetValue(); } set{ this.VSPointProperty.SetValue(value); } }
}
