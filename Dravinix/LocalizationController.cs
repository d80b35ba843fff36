/*
 * Keeps the game's 42 interface label strings in a data-binding model and fills them with English
 * words shortly after the scene starts. LocalizationModel exposes each label twice: as a
 * Property<string> object for bindings, and as a string property whose getter and setter call
 * GetValue and SetValue on that same object. LocalizationController holds one model in its public
 * field local. Its coroutine Start waits, then calls Init, which writes every label through the
 * string setters, so anything bound to the Property objects sees the new values. Init can be
 * called again later, and it repeats the same assignments on the same model.
 */
using UnityEngine; 
using System.Collections;
using System.Collections.Generic; 
using EZData;

/// <summary>
/// Holds every interface label as an EZData Property so bound widgets refresh when a value is set;
/// each label pairs a read-only Property accessor for binding with a plain string wrapper that
/// reads and writes through it.
/// </summary>
public class LocalizationModel
{ 
    /// <summary>
    /// Each backing Property is readonly so bindings made against it stay valid for the model's
    /// lifetime; only its value changes.
    /// </summary>
    private readonly Property<string> _privateProfileTitleTextProperty = new Property<string> ();

    /// <summary>
    /// Bind widgets to this Property object, not to the string, or they will not see later changes.
    /// </summary>
    public Property<string> ProfileTitleTextProperty {
        // Returns the same object on every call because the field is readonly and set once at
        // construction, so a binding made through this accessor and the ProfileTitleText wrapper
        // always share one stored value.
        get{ return _privateProfileTitleTextProperty; }
    }
    /// <summary>
    /// Setting this goes through SetValue so bound widgets are notified; assigning the backing
    /// field would bypass that.
    /// </summary>
    public string ProfileTitleText {
        // Worked example: after ProfileTitleText = "ProfileTitle", both
        // ProfileTitleTextProperty.GetValue() and ProfileTitleText return "ProfileTitle". The
        // wrapper keeps no copy of its own.
        set{ ProfileTitleTextProperty.SetValue (value); }
        // Reads from the Property on each access instead of caching, so a value set by calling
        // SetValue on ProfileTitleTextProperty directly is returned here as well.
        get{ return ProfileTitleTextProperty.GetValue (); }
    }

    /// <summary>
    /// Every label from here on repeats the same three members: a readonly backing Property, a
    /// getter-only accessor and a string wrapper. A new label needs all three plus an assignment in
    /// Init, or it is never filled.
    /// </summary>
    private readonly Property<string> _privateUserNameTextProperty = new Property<string> ();

    public Property<string> UserNameTextProperty {
        get{ return _privateUserNameTextProperty; }
    }
    /// <summary>
    /// Nothing in the model gives the Property a starting string, so reading this before Init has
    /// run returns the Property's initial value rather than a label.
    /// </summary>
    public string UserNameText {
        set{ UserNameTextProperty.SetValue (value); }
        get{ return UserNameTextProperty.GetValue (); }
    }

    /// <summary>
    /// GoldText and SilverText hold only the caption words that Init sets, "Gold" and "Silver".
    /// Every member of this model is a string label, and none holds a currency amount.
    /// </summary>
    private readonly Property<string> _privateGoldTextProperty = new Property<string> ();

    public Property<string> GoldTextProperty {
        get{ return _privateGoldTextProperty; }
    }
    public string GoldText {
        set{ GoldTextProperty.SetValue (value); }
        get{ return GoldTextProperty.GetValue (); }
    }

    private readonly Property<string> _privateSilverTextProperty = new Property<string> ();

    public Property<string> SilverTextProperty {
        get{ return _privateSilverTextProperty; }
    }
    public string SilverText {
        set{ SilverTextProperty.SetValue (value); }
        get{ return SilverTextProperty.GetValue (); }
    }

    private readonly Property<string> _privateLevelTextProperty = new Property<string> ();

    public Property<string> LevelTextProperty {
        get{ return _privateLevelTextProperty; }
    }
    public string LevelText {
        set{ LevelTextProperty.SetValue (value); }
        get{ return LevelTextProperty.GetValue (); }
    }

    private readonly Property<string> _privateGearTextProperty = new Property<string> ();

    public Property<string> GearTextProperty {
        get{ return _privateGearTextProperty; }
    }
    public string GearText {
        set{ GearTextProperty.SetValue (value); }
        get{ return GearTextProperty.GetValue (); }
    }

    private readonly Property<string> _privateAgilityTextProperty = new Property<string> ();

    public Property<string> AgilityTextProperty {
        get{ return _privateAgilityTextProperty; }
    }
    public string AgilityText {
        set{ AgilityTextProperty.SetValue (value); }
        get{ return AgilityTextProperty.GetValue (); }
    }

    private readonly Property<string> _privateArmorTextProperty = new Property<string> ();

    public Property<string> ArmorTextProperty {
        get{ return _privateArmorTextProperty; }
    }
    public string ArmorText {
        set{ ArmorTextProperty.SetValue (value); }
        get{ return ArmorTextProperty.GetValue (); }
    }

    /// <summary>
    /// CannonDamageText and MissileDamageText are separate Property objects from CannonText and
    /// MissileText further down. Setting one of them leaves the others unchanged.
    /// </summary>
    private readonly Property<string> _privateCannonDamageTextProperty = new Property<string> ();

    public Property<string> CannonDamageTextProperty {
        get{ return _privateCannonDamageTextProperty; }
    }
    public string CannonDamageText {
        set{ CannonDamageTextProperty.SetValue (value); }
        get{ return CannonDamageTextProperty.GetValue (); }
    }

    private readonly Property<string> _privateMissileDamageTextProperty = new Property<string> ();

    public Property<string> MissileDamageTextProperty {
        get{ return _privateMissileDamageTextProperty; }
    }
    public string MissileDamageText {
        set{ MissileDamageTextProperty.SetValue (value); }
        get{ return MissileDamageTextProperty.GetValue (); }
    }

    private readonly Property<string> _privateCriticalStrikeTextProperty = new Property<string> ();

    public Property<string> CriticalStrikeTextProperty {
        get{ return _privateCriticalStrikeTextProperty; }
    }
    public string CriticalStrikeText {
        set{ CriticalStrikeTextProperty.SetValue (value); }
        get{ return CriticalStrikeTextProperty.GetValue (); }
    }

    private readonly Property<string> _privateFlyTextProperty = new Property<string> ();

    public Property<string> FlyTextProperty {
        get{ return _privateFlyTextProperty; }
    }
    public string FlyText {
        set{ FlyTextProperty.SetValue (value); }
        get{ return FlyTextProperty.GetValue (); }
    }

    private readonly Property<string> _privateAmmoTextProperty = new Property<string> ();

    public Property<string> AmmoTextProperty {
        get{ return _privateAmmoTextProperty; }
    }
    public string AmmoText {
        set{ AmmoTextProperty.SetValue (value); }
        get{ return AmmoTextProperty.GetValue (); }
    }

    /// <summary>
    /// PurchaseAmmoText has its own Property, independent of AmmoText. Changing the ammo caption
    /// does not change the purchase caption.
    /// </summary>
    private readonly Property<string> _privatePurchaseAmmoTextProperty = new Property<string> ();

    public Property<string> PurchaseAmmoTextProperty {
        get{ return _privatePurchaseAmmoTextProperty; }
    }
    public string PurchaseAmmoText {
        set{ PurchaseAmmoTextProperty.SetValue (value); }
        get{ return PurchaseAmmoTextProperty.GetValue (); }
    }

    private readonly Property<string> _privateAvionicTextProperty = new Property<string> ();

    public Property<string> AvionicTextProperty {
        get{ return _privateAvionicTextProperty; }
    }
    public string AvionicText {
        set{ AvionicTextProperty.SetValue (value); }
        get{ return AvionicTextProperty.GetValue (); }
    }

    private readonly Property<string> _privateWingTextProperty = new Property<string> ();

    public Property<string> WingTextProperty {
        get{ return _privateWingTextProperty; }
    }
    public string WingText {
        set{ WingTextProperty.SetValue (value); }
        get{ return WingTextProperty.GetValue (); }
    }

    private readonly Property<string> _privateEngineTextProperty = new Property<string> ();

    public Property<string> EngineTextProperty {
        get{ return _privateEngineTextProperty; }
    }
    public string EngineText {
        set{ EngineTextProperty.SetValue (value); }
        get{ return EngineTextProperty.GetValue (); }
    }

    /// <summary>
    /// PriceText and FreeText are both filled by Init without any condition. Nothing in this model
    /// chooses which of the two a widget shows.
    /// </summary>
    private readonly Property<string> _privatePriceTextProperty = new Property<string> ();

    public Property<string> PriceTextProperty {
        get{ return _privatePriceTextProperty; }
    }
    public string PriceText {
        set{ PriceTextProperty.SetValue (value); }
        get{ return PriceTextProperty.GetValue (); }
    }

    private readonly Property<string> _privateFreeTextProperty = new Property<string> ();

    public Property<string> FreeTextProperty {
        get{ return _privateFreeTextProperty; }
    }
    public string FreeText {
        set{ FreeTextProperty.SetValue (value); }
        get{ return FreeTextProperty.GetValue (); }
    }

    private readonly Property<string> _privateBuyTextProperty = new Property<string> ();

    public Property<string> BuyTextProperty {
        get{ return _privateBuyTextProperty; }
    }
    public string BuyText {
        set{ BuyTextProperty.SetValue (value); }
        get{ return BuyTextProperty.GetValue (); }
    }

    private readonly Property<string> _privateCannonTextProperty = new Property<string> ();

    public Property<string> CannonTextProperty {
        get{ return _privateCannonTextProperty; }
    }
    public string CannonText {
        set{ CannonTextProperty.SetValue (value); }
        get{ return CannonTextProperty.GetValue (); }
    }

    private readonly Property<string> _privateMissileTextProperty = new Property<string> ();

    public Property<string> MissileTextProperty {
        get{ return _privateMissileTextProperty; }
    }
    public string MissileText {
        set{ MissileTextProperty.SetValue (value); }
        get{ return MissileTextProperty.GetValue (); }
    }

    private readonly Property<string> _privateEquipTextProperty = new Property<string> ();

    public Property<string> EquipTextProperty {
        get{ return _privateEquipTextProperty; }
    }
    public string EquipText {
        set{ EquipTextProperty.SetValue (value); }
        get{ return EquipTextProperty.GetValue (); }
    }

    /// <summary>
    /// EquipTextProperty and EquipedTextProperty are distinct objects, so a widget that shows the
    /// equipped state must bind to EquipedTextProperty, not to EquipTextProperty.
    /// </summary>
    private readonly Property<string> _privateEquipedTextProperty = new Property<string> ();

    public Property<string> EquipedTextProperty {
        get{ return _privateEquipedTextProperty; }
    }
    public string EquipedText {
        set{ EquipedTextProperty.SetValue (value); }
        get{ return EquipedTextProperty.GetValue (); }
    }

    private readonly Property<string> _privateCreateTextProperty = new Property<string> ();

    public Property<string> CreateTextProperty {
        get{ return _privateCreateTextProperty; }
    }
    public string CreateText {
        set{ CreateTextProperty.SetValue (value); }
        get{ return CreateTextProperty.GetValue (); }
    }

    private readonly Property<string> _privateLockedTextProperty = new Property<string> ();

    public Property<string> LockedTextProperty {
        get{ return _privateLockedTextProperty; }
    }
    public string LockedText {
        set{ LockedTextProperty.SetValue (value); }
        get{ return LockedTextProperty.GetValue (); }
    }

    private readonly Property<string> _privateChallengeTextProperty = new Property<string> ();

    public Property<string> ChallengeTextProperty {
        get{ return _privateChallengeTextProperty; }
    }
    public string ChallengeText {
        set{ ChallengeTextProperty.SetValue (value); }
        get{ return ChallengeTextProperty.GetValue (); }
    }

    private readonly Property<string> _privateMissionTextProperty = new Property<string> ();

    public Property<string> MissionTextProperty {
        get{ return _privateMissionTextProperty; }
    }
    public string MissionText {
        set{ MissionTextProperty.SetValue (value); }
        get{ return MissionTextProperty.GetValue (); }
    }

    private readonly Property<string> _privateVersusTextProperty = new Property<string> ();

    public Property<string> VersusTextProperty {
        get{ return _privateVersusTextProperty; }
    }
    public string VersusText {
        set{ VersusTextProperty.SetValue (value); }
        get{ return VersusTextProperty.GetValue (); }
    }

    private readonly Property<string> _privateGameModelTextProperty = new Property<string> ();

    public Property<string> GameModelTextProperty {
        get{ return _privateGameModelTextProperty; }
    }
    public string GameModelText {
        set{ GameModelTextProperty.SetValue (value); }
        get{ return GameModelTextProperty.GetValue (); }
    }

    private readonly Property<string> _privateGameCenterTextProperty = new Property<string> ();

    public Property<string> GameCenterTextProperty {
        get{ return _privateGameCenterTextProperty; }
    }
    public string GameCenterText {
        set{ GameCenterTextProperty.SetValue (value); }
        get{ return GameCenterTextProperty.GetValue (); }
    }

    private readonly Property<string> _privateOnlineTextProperty = new Property<string> ();

    public Property<string> OnlineTextProperty {
        get{ return _privateOnlineTextProperty; }
    }
    public string OnlineText {
        set{ OnlineTextProperty.SetValue (value); }
        get{ return OnlineTextProperty.GetValue (); }
    }

    private readonly Property<string> _privateInviteFriendTextProperty = new Property<string> ();

    public Property<string> InviteFriendTextProperty {
        get{ return _privateInviteFriendTextProperty; }
    }
    public string InviteFriendText {
        set{ InviteFriendTextProperty.SetValue (value); }
        get{ return InviteFriendTextProperty.GetValue (); }
    }

    private readonly Property<string> _privateAutoMatchTextProperty = new Property<string> ();

    public Property<string> AutoMatchTextProperty {
        get{ return _privateAutoMatchTextProperty; }
    }
    public string AutoMatchText {
        set{ AutoMatchTextProperty.SetValue (value); }
        get{ return AutoMatchTextProperty.GetValue (); }
    }

    /// <summary>
    /// Unlike the other labels, Rank, VSPoint and VSPointInfo carry no "Text" suffix, so their
    /// Property names are RankProperty, VSPointProperty and VSPointInfoProperty.
    /// </summary>
    private readonly Property<string> _privateRankProperty = new Property<string> ();

    public Property<string> RankProperty {
        get{ return _privateRankProperty; }
    }
    public string Rank {
        set{ RankProperty.SetValue (value); }
        get{ return RankProperty.GetValue (); }
    }

    /// <summary>
    /// VSPoint and VSPointInfo are independent Properties, so setting VSPoint does not touch
    /// VSPointInfo. Like Rank, their wrapper names drop the Text suffix, and Init assigns them
    /// under these exact names.
    /// </summary>
    private readonly Property<string> _privateVSPointProperty = new Property<string> ();

    public Property<string> VSPointProperty {
        get{ return _privateVSPointProperty; }
    }
    public string VSPoint {
        set{ VSPointProperty.SetValue (value); }
        get{ return VSPointProperty.GetValue (); }
    }

    private readonly Property<string> _privateVSPointInfoProperty = new Property<string> ();

    public Property<string> VSPointInfoProperty {
        get{ return _privateVSPointInfoProperty; }
    }
    public string VSPointInfo {
        set{ VSPointInfoProperty.SetValue (value); }
        get{ return VSPointInfoProperty.GetValue (); }
    }

    private readonly Property<string> _privateLeaderboardTextProperty = new Property<string> ();

    public Property<string> LeaderboardTextProperty {
        get{ return _privateLeaderboardTextProperty; }
    }
    public string LeaderboardText {
        set{ LeaderboardTextProperty.SetValue (value); }
        get{ return LeaderboardTextProperty.GetValue (); }
    }

    private readonly Property<string> _privateAchievementTextProperty = new Property<string> ();

    public Property<string> AchievementTextProperty {
        get{ return _privateAchievementTextProperty; }
    }
    public string AchievementText {
        set{ AchievementTextProperty.SetValue (value); }
        get{ return AchievementTextProperty.GetValue (); }
    }

    /// <summary>
    /// Init sets the last three labels in a different order from their declarations here: MaxSpeed,
    /// then RotateSpeed, then LockDistance. The order is harmless because each setter writes only
    /// its own Property.
    /// </summary>
    private readonly Property<string> _privateMaxSpeedTextProperty = new Property<string> ();

    public Property<string> MaxSpeedTextProperty {
        get{ return _privateMaxSpeedTextProperty; }
    }
    public string MaxSpeedText {
        set{ MaxSpeedTextProperty.SetValue (value); }
        get{ return MaxSpeedTextProperty.GetValue (); }
    }

    private readonly Property<string> _privateLockDistanceTextProperty = new Property<string> ();

    public Property<string> LockDistanceTextProperty {
        get{ return _privateLockDistanceTextProperty; }
    }
    public string LockDistanceText {
        set{ LockDistanceTextProperty.SetValue (value); }
        get{ return LockDistanceTextProperty.GetValue (); }
    }

    private readonly Property<string> _privateRotateSpeedTextProperty = new Property<string> ();

    public Property<string> RotateSpeedTextProperty {
        get{ return _privateRotateSpeedTextProperty; }
    }
    public string RotateSpeedText {
        set{ RotateSpeedTextProperty.SetValue (value); }
        get{ return RotateSpeedTextProperty.GetValue (); }
    }
}

/// <summary>
/// Owns the single LocalizationModel that interface bindings read from and fills it with the label
/// strings.
/// </summary>
public class LocalizationController : MonoSingleton<LocalizationController> {
	/// <summary>
	/// Bindings should target this instance; replacing it would leave widgets bound to the old
	/// model.
	/// </summary>
	public  LocalizationModel local = new LocalizationModel ();

	/// <summary>
	/// Waits 0.1 seconds of scaled time before filling the labels, so bindings set up in other
	/// Start methods are in place when the values arrive and pick up the change notifications.
	/// </summary>
	IEnumerator Start()
	{
		// WaitForSeconds counts scaled time, so while Time.timeScale is 0 this wait does not
		// finish and Init is not reached from Start.
		yield return new WaitForSeconds (0.1f);
        // Start runs once for this component, so this is the only automatic fill. Any later call
        // to Init, from anywhere, writes the same strings and sends change notifications again.
        Init();
	}
	
	/// <summary>
	/// Public so labels can be refilled at any time; each assignment notifies bound widgets again.
	/// </summary>
	public  void Init()
	{
		// Values are the English label strings; every Property of the model gets one here, so a
		// new label needs a line here too or it stays unset.
		local.GoldText = "Gold";
		// No label depends on another, so the order of these assignments only decides which bound
		// widget is refreshed first, and lines can be reordered freely.
		local.SilverText="Silver";
		// Strings are stored exactly as written, with no spacing or formatting added here. For
		// example, ProfileTitleText holds "ProfileTitle" as one word.
		local.ProfileTitleText="ProfileTitle";
 
		// The value for each wrapper is its own name with the Text suffix removed, so GearText
		// receives "Gear" and UserNameText receives "UserName".
		local.GearText="Gear";
		local.UserNameText="UserName";
		local.LevelText="Level";
		local.AgilityText="Agility";
		local.ArmorText="Armor";
		// CannonDamage and MissileDamage are set here, well before Cannon and Missile further
		// down. Each pair writes different Properties, so the gap between them changes nothing.
		local.CannonDamageText="CannonDamage";
		local.MissileDamageText="MissileDamage";
		 
		local.CriticalStrikeText="CriticalStrike";
		 
		local.FlyText="Fly";
		  
		// AmmoText and PurchaseAmmoText are filled back to back, but each is a separate assignment
		// to its own Property.
		local.AmmoText="Ammo";

		local.PurchaseAmmoText="PurchaseAmmo";
		 
		local.EngineText="Engine";
		 
		local.WingText="Wing";
		 
		local.AvionicText="Avionic";
		 
		// Price, Free and Buy are set in sequence. Because each uses its own setter, a widget
		// bound to BuyTextProperty is refreshed only by the Buy line.
		local.PriceText="Price";
		 
		local.FreeText="Free";
		 
		local.BuyText="Buy";

		local.MissileText="Missile";

		local.CannonText="Cannon";
		 
		local.CreateText="Create";
		 
		local.EquipText="Equip";
		 
		local.LockedText="Locked";
		 
		// The label string keeps the same spelling as the member name.
		local.EquipedText="Equiped";
		 
		// Challenge, Mission and Versus follow one another, and each write raises a notification
		// only for its own Property.
		local.ChallengeText="Challenge";

		local.MissionText="Mission";
		 
		local.VersusText="Versus";

		local.GameModelText="GameModel";
		 
		// GameCenterText and GameModelText are separate members with different strings,
		// "GameCenter" and "GameModel"; confusing them would bind a widget to the wrong caption.
		local.GameCenterText="GameCenter";

		local.OnlineText="Online";

		local.InviteFriendText="InviteFriend";
		 
		local.AutoMatchText="AutoMatch";
		 
		// Rank, VSPoint and VSPointInfo are written through their wrappers without the Text
		// suffix, and each stored string matches its member name exactly.
		local.Rank="Rank";
		 
		local.VSPoint="VSPoint";

		local.VSPointInfo="VSPointInfo";

		// Leaderboard and Achievement are assigned one after the other with no dependency between
		// them.
		local.LeaderboardText="Leaderboard";
		local.AchievementText="Achievement";

		local.MaxSpeedText="MaxSpeed";
		 
		local.RotateSpeedText="RotateSpeed";

		// This is the last assignment. Once Init returns, all 42 Properties hold a string, and
		// bindings keep showing those values until some setter runs again.
		local.LockDistanceText="LockDistance";
	}



	/// <summary>
	/// Nothing to free; the model lives as long as the singleton.
	/// </summary>
	public override void Release ()
	{
	}
}
