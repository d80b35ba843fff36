/*
 * Exposes each piece of in-flight display state twice: as a Property object that a view binds to,
 * and as a plain C# property whose getter and setter go through that object's GetValue and
 * SetValue. Game code can therefore write plain values while bound widgets see each change. Weapon
 * counts come in as ints through write-only setters, which turn them into text with
 * UIDataUtils.GetWeaponAmmount and keep only the text. The one behaviour beyond storage is
 * OnTapFightStatus. It reads the public gameMode field and a BeforeGameInfo singleton to decide
 * whether to ask the PageController singleton for the fight score page, so gameMode must be set
 * before a tap for the check to see the current mode.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using EZData;
using MyDebug;

/// <summary>
/// Binding context for the in-flight display; each value is a Property so the bound NGUI widgets
/// update when it is set.
/// </summary>
public class HUDPageContext : Context
{
	/// <summary>
	/// The backing field is readonly, so the Property instance never changes and any binding that
	/// took it from LeftMissileIconColorProperty keeps receiving updates for the life of this
	/// context.
	/// </summary>
	private readonly Property<Color> _privateLeftMissileIconColorProperty = new Property<Color>();
	/// <summary>
	/// Returns the Property object itself rather than its value; this is the member a binding
	/// attaches to, while LeftMissileIconColor below is for code.
	/// </summary>
	public Property<Color> LeftMissileIconColorProperty { get { return _privateLeftMissileIconColorProperty; } }
	/// <summary>
	/// Both accessors go straight to the one Property, so a value set here and one set through
	/// LeftMissileIconColorProperty.SetValue are the same value, and the last write wins.
	/// </summary>
	public Color LeftMissileIconColor
	{
		get { return LeftMissileIconColorProperty.GetValue(); }

		set { LeftMissileIconColorProperty.SetValue(value); }
	}

	/// <summary>
	/// Same field, accessor and wrapper pattern as the left icon colour; the right colour is a
	/// separate Property, so the two sides can be tinted independently.
	/// </summary>
	private readonly Property<Color> _privateRightMissileIconColorProperty = new Property<Color>();
	public Property<Color> RightMissileIconColorProperty { get { return _privateRightMissileIconColorProperty; } }
	public Color RightMissileIconColor
	{
		get { return RightMissileIconColorProperty.GetValue(); }

		set { RightMissileIconColorProperty.SetValue(value); }
	}

	/// <summary>
	/// All three missile icon colours are stored whatever DisplayTwoMissile holds; nothing here
	/// links them, so the caller sets the ones the current layout uses.
	/// </summary>
	private readonly Property<Color> _privateMissileIconColorProperty = new Property<Color>();
	public Property<Color> MissileIconColorProperty { get { return _privateMissileIconColorProperty; } }
	public Color MissileIconColor
	{
		get { return MissileIconColorProperty.GetValue(); }

		set { MissileIconColorProperty.SetValue(value); }
	}

	/// <summary>
	/// The Gr colours mirror the three missile icon colours above one for one, with their own left,
	/// right and single values and their own count set through MissileGrLeftAmount.
	/// </summary>
	private readonly Property<Color> _privateLeftMissileGrIconColorProperty = new Property<Color>();
	public Property<Color> LeftMissileGrIconColorProperty { get { return _privateLeftMissileGrIconColorProperty; } }
	public Color LeftMissileGrIconColor
	{
		get { return LeftMissileGrIconColorProperty.GetValue(); }

		set { LeftMissileGrIconColorProperty.SetValue(value); }
	}

	private readonly Property<Color> _privateRightMissileGrIconColorProperty = new Property<Color>();
	public Property<Color> RightMissileGrIconColorProperty { get { return _privateRightMissileGrIconColorProperty; } }
	public Color RightMissileGrIconColor
	{
		get { return RightMissileGrIconColorProperty.GetValue(); }

		set { RightMissileGrIconColorProperty.SetValue(value); }
	}

	private readonly Property<Color> _privateMissileGrIconColorProperty = new Property<Color>();
	public Property<Color> MissileGrIconColorProperty { get { return _privateMissileGrIconColorProperty; } }
	public Color MissileGrIconColor
	{
		get { return MissileGrIconColorProperty.GetValue(); }

		set { MissileGrIconColorProperty.SetValue(value); }
	}

	/// <summary>
	/// Remaining lives shown by the life icons; the three life icon colours below are set
	/// separately.
	/// </summary>
	private readonly Property<int> _privateRestLifeCntProperty = new Property<int>();
	/// <summary>
	/// Nothing here ties RestLifeCnt to IsLifeIconVisible or to the life icon colours; changing the
	/// count recolours nothing, so the caller must update each value it needs.
	/// </summary>
	public Property<int> RestLifeCntProperty { get { return _privateRestLifeCntProperty; } }
	public int RestLifeCnt
	{
		get { return RestLifeCntProperty.GetValue(); }
		set { RestLifeCntProperty.SetValue(value); }
	}

	/// <summary>
	/// Shows or hides the life icons as a whole, independent of RestLifeCnt; a count of zero does
	/// not hide them by itself.
	/// </summary>
	private readonly Property<bool> _privateIsLifeIconVisibleProperty = new Property<bool>();
	public Property<bool> IsLifeIconVisibleProperty { get { return _privateIsLifeIconVisibleProperty; } }
	public bool IsLifeIconVisible
	{
		get { return IsLifeIconVisibleProperty.GetValue(); }
		set { IsLifeIconVisibleProperty.SetValue(value); }
	}

	/// <summary>
	/// One Property per life icon, so each of the three icons can be coloured on its own.
	/// </summary>
	private readonly Property<Color> _privateLifeIconColor1Property = new Property<Color>();
	public Property<Color> LifeIconColor1Property { get { return _privateLifeIconColor1Property; } }
	public Color LifeIconColor1
	{
		get { return LifeIconColor1Property.GetValue(); }
		set { LifeIconColor1Property.SetValue(value); }
	}

	private readonly Property<Color> _privateLifeIconColor2Property = new Property<Color>();
	public Property<Color> LifeIconColor2Property { get { return _privateLifeIconColor2Property; } }
	public Color LifeIconColor2
	{
		get { return LifeIconColor2Property.GetValue(); }

		set { LifeIconColor2Property.SetValue(value); }
	}

	private readonly Property<Color> _privateLifeIconColor3Property = new Property<Color>();
	public Property<Color> LifeIconColor3Property { get { return _privateLifeIconColor3Property; } }
	public Color LifeIconColor3
	{
		get { return LifeIconColor3Property.GetValue(); }

		set { LifeIconColor3Property.SetValue(value); }
	}

    /// <summary>
    /// The four labels are plain strings set whole by the caller; this class does no formatting or
    /// checking of them.
    /// </summary>
    private readonly Property<string> _privateLabelTopLeftProperty = new Property<string>();
    public Property<string> LabelTopLeftProperty { get { return _privateLabelTopLeftProperty; } }
    public string LabelTopLeft
    {
        get { return LabelTopLeftProperty.GetValue(); }

        set { LabelTopLeftProperty.SetValue(value); }
    }

    private readonly Property<string> _privateLabelTopRightProperty = new Property<string>();
    public Property<string> LabelTopRightProperty { get { return _privateLabelTopRightProperty; } }
    public string LabelTopRight
    {
        get { return LabelTopRightProperty.GetValue(); }

        set { LabelTopRightProperty.SetValue(value); }
    }

    private readonly Property<string> _privateLabelTopMiddleProperty = new Property<string>();
    public Property<string> LabelTopMiddleProperty { get { return _privateLabelTopMiddleProperty; } }
    public string LabelTopMiddle
    {
        get { return LabelTopMiddleProperty.GetValue(); }

        set { LabelTopMiddleProperty.SetValue(value); }
    }

    private readonly Property<string> _privateLabelBottomMiddleProperty = new Property<string>();
    public Property<string> LabelBottomMiddleProperty { get { return _privateLabelBottomMiddleProperty; } }
    public string LabelBottomMiddle
    {
        get { return LabelBottomMiddleProperty.GetValue(); }

        set { LabelBottomMiddleProperty.SetValue(value); }
    }

    /// <summary>
    /// Name kept as spelled, since the view binds to the member by this name.
    /// </summary>
    private readonly Property<bool> _privateVisableTopMiddleLabelProperty = new Property<bool>();
    /// <summary>
    /// Only the top middle label has its own visibility flag; the other three labels have none in
    /// this context.
    /// </summary>
    public Property<bool> VisableTopMiddleLabelProperty { get { return _privateVisableTopMiddleLabelProperty; } }
    public bool VisableTopMiddleLabel
    {
        get { return VisableTopMiddleLabelProperty.GetValue(); }
        set { VisableTopMiddleLabelProperty.SetValue(value); }
    }

    /// <summary>
    /// Colour for the top missile label text, held apart from the missile icon colours above, so
    /// changing an icon colour leaves the label as it was.
    /// </summary>
    private readonly Property<Color> _privateColorLabelTopMissleProperty = new Property<Color>();
    public Property<Color> ColorLabelTopMissleProperty { get { return _privateColorLabelTopMissleProperty; } }
    public Color ColorLabelTopMissle
    {
        get { return ColorLabelTopMissleProperty.GetValue(); }
        set { ColorLabelTopMissleProperty.SetValue(value); }
    }

    /// <summary>
    /// Speed and Height are whole numbers; any rounding from the flight values happens in the
    /// caller.
    /// </summary>
    private readonly Property<int> _privateSpeedProperty = new Property<int>();
    /// <summary>
    /// SpeedIcon and AltitudeIcon near the end of the class hold the matching icon strings, set
    /// apart from these numbers.
    /// </summary>
    public Property<int> SpeedProperty { get { return _privateSpeedProperty; } }
    public int Speed
    {
        get { return SpeedProperty.GetValue(); }
        set { SpeedProperty.SetValue(value); }
    }

    private readonly Property<int> _privateHeightProperty = new Property<int>();
    /// <summary>
    /// Height is stored the same way as Speed, as a whole number with no unit attached here.
    /// </summary>
    public Property<int> HeightProperty { get { return _privateHeightProperty; } }
    public int Height
    {
        get { return HeightProperty.GetValue(); }
        set { HeightProperty.SetValue(value); }
    }

	/// <summary>
	/// FightStatus holds the main status text; its colour, hint text and visibility live in the
	/// next three values, and each must be set on its own.
	/// </summary>
	private readonly Property<string> _privateFightStatusProperty = new Property<string>();
	public Property<string> FightStatusProperty { get { return _privateFightStatusProperty; } }
	public string FightStatus
	{
		get { return FightStatusProperty.GetValue(); }

		set { FightStatusProperty.SetValue(value); }
	}

	private readonly Property<Color> _privateFightStatusColorProperty = new Property<Color>();
	public Property<Color> FightStatusColorProperty { get { return _privateFightStatusColorProperty; } }
	public Color FightStatusColor
	{
		get { return FightStatusColorProperty.GetValue(); }

		set { FightStatusColorProperty.SetValue(value); }
	}

	private readonly Property<string> _privateFightStatusHintProperty = new Property<string>();
	public Property<string> FightStatusHintProperty { get { return _privateFightStatusHintProperty; } }
	public string FightStatusHint
	{
		get { return FightStatusHintProperty.GetValue(); }

		set { FightStatusHintProperty.SetValue(value); }
	}

	/// <summary>
	/// Clearing this flag leaves the stored status text, colour and hint as they were, so nothing
	/// needs to be set again before showing it once more.
	/// </summary>
	private readonly Property<bool> _privateShowFightStatusProperty = new Property<bool>();
	public Property<bool> ShowFightStatusProperty { get { return _privateShowFightStatusProperty; } }
	public bool ShowFightStatus
	{
		get { return ShowFightStatusProperty.GetValue(); }
		set { ShowFightStatusProperty.SetValue(value); }
	}

	/// <summary>
	/// Chooses between the large and small main fight status box in the view.
	/// </summary>
	private readonly Property<bool> _privateBigMajorFSBoxProperty = new Property<bool>();
	public Property<bool> BigMajorFSBoxProperty { get { return _privateBigMajorFSBoxProperty; } }
	public bool BigMajorFSBox
	{
		get { return BigMajorFSBoxProperty.GetValue(); }
		set { BigMajorFSBoxProperty.SetValue(value); }
	}

    /// <summary>
    /// MinorFS and MinorFSHint are a second status text and hint, parallel to FightStatus and
    /// FightStatusHint, with ShowMinorFS as their own visibility flag; unlike the main status, they
    /// have no colour value here.
    /// </summary>
    private readonly Property<string> _privateMinorFSProperty = new Property<string>();
    public Property<string> MinorFSProperty { get { return _privateMinorFSProperty; } }
    public string MinorFS
    {
        get { return MinorFSProperty.GetValue(); }

        set { MinorFSProperty.SetValue(value); }
    }

    private readonly Property<string> _privateMinorFSHintProperty = new Property<string>();
    public Property<string> MinorFSHintProperty { get { return _privateMinorFSHintProperty; } }
    public string MinorFSHint
    {
        get { return MinorFSHintProperty.GetValue(); }

        set { MinorFSHintProperty.SetValue(value); }
    }

    private readonly Property<bool> _privateShowMinorFSProperty = new Property<bool>();
    public Property<bool> ShowMinorFSProperty { get { return _privateShowMinorFSProperty; } }
    public bool ShowMinorFS
    {
        get { return ShowMinorFSProperty.GetValue(); }
        set { ShowMinorFSProperty.SetValue(value); }
    }

    /// <summary>
    /// EnableMissile is a plain flag for the view; nothing in this class checks it before accepting
    /// missile counts or colours.
    /// </summary>
    private readonly Property<bool> _privateEnableMissileProperty = new Property<bool>();
    public Property<bool> EnableMissileProperty { get { return _privateEnableMissileProperty; } }
    public bool EnableMissile
    {
        get { return EnableMissileProperty.GetValue(); }
        set { EnableMissileProperty.SetValue(value); }
    }

    /// <summary>
    /// PremiumExp and TestFly are set by the caller and only passed on to bound widgets; this class
    /// reads neither of them.
    /// </summary>
    private readonly Property<bool> _privatePremiumExpProperty = new Property<bool>();
    public Property<bool> PremiumExpProperty { get { return _privatePremiumExpProperty; } }
    public bool PremiumExp
    {
        get { return PremiumExpProperty.GetValue(); }
        set { PremiumExpProperty.SetValue(value); }
    }

    private readonly Property<bool> _privateTestFlyProperty = new Property<bool>();
    public Property<bool> TestFlyProperty { get { return _privateTestFlyProperty; } }
    public bool TestFly
    {
        get { return TestFlyProperty.GetValue(); }
        set { TestFlyProperty.SetValue(value); }
    }

    /// <summary>
    /// DFMColor and OpenDFM are separate values, and setting one does not change the other.
    /// </summary>
    private readonly Property<Color> _privateDFMColorProperty = new Property<Color>();
    public Property<Color> DFMColorProperty { get { return _privateDFMColorProperty; } }
    public Color DFMColor
    {
        get { return DFMColorProperty.GetValue(); }

        set { DFMColorProperty.SetValue(value); }
    }

    /// <summary>
    /// Fill value for the cannon heat bar, which reads it as a float.
    /// </summary>
    private readonly Property<float> _privateCannonHeatBarValProperty = new Property<float>();
    /// <summary>
    /// No clamp is applied here, so a value outside the range the bar fills is stored as given.
    /// </summary>
    public Property<float> CannonHeatBarValProperty { get { return _privateCannonHeatBarValProperty; } }
    public float CannonHeatBarVal
    {
        get { return CannonHeatBarValProperty.GetValue(); }
        set { CannonHeatBarValProperty.SetValue(value); }
    }

    /// <summary>
    /// The speed up and speed down button colours are independent, so the caller decides whether
    /// both show the same colour or different ones.
    /// </summary>
    private readonly Property<Color> _privateSpeedUpBtnColorProperty = new Property<Color>();
    public Property<Color> SpeedUpBtnColorProperty { get { return _privateSpeedUpBtnColorProperty; } }
    public Color SpeedUpBtnColor
    {
        get { return SpeedUpBtnColorProperty.GetValue(); }

        set { SpeedUpBtnColorProperty.SetValue(value); }
    }

    private readonly Property<Color> _privateSpeedDownBtnColorProperty = new Property<Color>();
    public Property<Color> SpeedDownBtnColorProperty { get { return _privateSpeedDownBtnColorProperty; } }
    public Color SpeedDownBtnColor
    {
        get { return SpeedDownBtnColorProperty.GetValue(); }

        set { SpeedDownBtnColorProperty.SetValue(value); }
    }

    /// <summary>
    /// Write-only: the count is turned into display text by UIDataUtils.GetWeaponAmmount and only
    /// the text is bound, so no count can be read back.
    /// </summary>
    public int MissileLeftAmount
    {
        // Each set converts the count at once and assigns it through MissileLeftAmountStr, so
        // bound labels update in the same call; setting 3, for example, stores whatever
        // GetWeaponAmmount returns for 3, and the int itself is discarded.
        set { MissileLeftAmountStr = UIDataUtils.GetWeaponAmmount(value); }
    }

    /// <summary>
    /// Can also be set directly with text; that skips GetWeaponAmmount, and whichever of the two
    /// setters ran last decides what is shown.
    /// </summary>
    private readonly Property<string> _privateMissileLeftAmountStrProperty = new Property<string>();
    public Property<string> MissileLeftAmountStrProperty { get { return _privateMissileLeftAmountStrProperty; } }
    public string MissileLeftAmountStr
    {
        get { return MissileLeftAmountStrProperty.GetValue(); }
        set { MissileLeftAmountStrProperty.SetValue(value); }
    }

    public int MissileGrLeftAmount
    {
        // Same conversion as MissileLeftAmount, written to MissileGrLeftAmountStr instead, so the
        // two missile counts never share a label.
        set { MissileGrLeftAmountStr = UIDataUtils.GetWeaponAmmount(value); }
    }

    private readonly Property<string> _privateMissileGrLeftAmountStrProperty = new Property<string>();
    public Property<string> MissileGrLeftAmountStrProperty { get { return _privateMissileGrLeftAmountStrProperty; } }
    public string MissileGrLeftAmountStr
    {
        get { return MissileGrLeftAmountStrProperty.GetValue(); }
        set { MissileGrLeftAmountStrProperty.SetValue(value); }
    }

    /// <summary>
    /// Same conversion as the missile counts, kept in CannonLeftAmountStr.
    /// </summary>
    public int CannonLeftAmount
    {
        set { CannonLeftAmountStr = UIDataUtils.GetWeaponAmmount(value); }
    }

    /// <summary>
    /// Like the missile count strings, this one can be written directly or through
    /// CannonLeftAmount, and the last write is kept.
    /// </summary>
    private readonly Property<string> _privateCannonLeftAmountStrProperty = new Property<string>();
    public Property<string> CannonLeftAmountStrProperty { get { return _privateCannonLeftAmountStrProperty; } }
    public string CannonLeftAmountStr
    {
        get { return CannonLeftAmountStrProperty.GetValue(); }
        set { CannonLeftAmountStrProperty.SetValue(value); }
    }

	/// <summary>
	/// Switches between one missile counter and the left/right pair.
	/// </summary>
	private readonly Property<bool> _privateDisplayTwoMissileProperty = new Property<bool>();
	/// <summary>
	/// Only the flag is stored; the missile icon colours and count strings stay set whatever it
	/// holds.
	/// </summary>
	public Property<bool> DisplayTwoMissileProperty { get { return _privateDisplayTwoMissileProperty; } }
	public bool DisplayTwoMissile
	{
		get { return DisplayTwoMissileProperty.GetValue(); }

		set { DisplayTwoMissileProperty.SetValue(value); }
    }
    
    /// <summary>
    /// OpenDFM is a bool kept next to DFMColor; flipping it leaves the stored colour unchanged.
    /// </summary>
    private readonly Property<bool> _privateOpenDFMProperty = new Property<bool>();
    public Property<bool> OpenDFMProperty { get { return _privateOpenDFMProperty; } }
	public bool OpenDFM
	{
		get { return OpenDFMProperty.GetValue(); }

		set { OpenDFMProperty.SetValue(value); }
	}

    /// <summary>
    /// Name kept as spelled, since the view binds to the member by this name; WifiWarnningTime goes
    /// with it.
    /// </summary>
    private readonly Property<bool> _privateWifiWarnningProperty = new Property<bool>();
    public Property<bool> WifiWarnningProperty { get { return _privateWifiWarnningProperty; } }
    public bool WifiWarnning
    {
        get { return WifiWarnningProperty.GetValue(); }
        set { WifiWarnningProperty.SetValue(value); }
    }

    /// <summary>
    /// The time is a plain int with no unit fixed here, and setting it does not turn WifiWarnning
    /// on or off; the caller sets both.
    /// </summary>
    private readonly Property<int> _privateWifiWarnningTimeProperty = new Property<int>();
    public Property<int> WifiWarnningTimeProperty { get { return _privateWifiWarnningTimeProperty; } }
    public int WifiWarnningTime
    {
        get { return WifiWarnningTimeProperty.GetValue(); }
        set { WifiWarnningTimeProperty.SetValue(value); }
    }

    /// <summary>
    /// Set by the caller; OnTapFightStatus reads it to tell which modes have a score page.
    /// </summary>
    public GameModes gameMode;

    /// <summary>
    /// The score page opens only in PvP or in the duel and scuffle modes; in other modes the tap
    /// does nothing.
    /// </summary>
    public void OnTapFightStatus()
    {
        // PvpMode is checked first and short-circuits the mode test, so in PvP the page opens
        // whatever gameMode holds; outside PvP, DUEL or SCUFFLE opens it and every other mode
        // leaves the tap with no effect. Every tap reads MonoSingleton<BeforeGameInfo>.inst, and
        // MonoSingleton<PageController>.inst is read only when the page opens.
        if (MonoSingleton<BeforeGameInfo>.inst.PvpMode || gameMode == GameModes.DUEL || gameMode == GameModes.SCUFFLE)
            MonoSingleton<PageController>.inst.ShowFightScorePage(false);
    }

    /// <summary>
    /// AltitudeIcon and SpeedIcon are strings set whole by the caller; this class does no lookup or
    /// checking on them.
    /// </summary>
    private readonly Property<string> _privateAltitudeIconProperty = new Property<string>();
    public Property<string> AltitudeIconProperty { get { return _privateAltitudeIconProperty; } }
    public string AltitudeIcon
    {
        get { return AltitudeIconProperty.GetValue(); }
        set { AltitudeIconProperty.SetValue(value); }
    }

    /// <summary>
    /// Changing SpeedIcon does not touch Speed, and changing AltitudeIcon does not touch Height;
    /// each icon and its number are updated separately.
    /// </summary>
    private readonly Property<string> _privateSpeedIconProperty = new Property<string>();
    public Property<string> SpeedIconProperty { get { return _privateSpeedIconProperty; } }
    public string SpeedIcon
    {
        get { return SpeedIconProperty.GetValue(); }
        set { SpeedIconProperty.SetValue(value); }
    }
}
