/*
 * Backs the versus mode selection page with bindable values: an introduction text and, for each of
 * the 1v1 and 2v2 modes, a status line, a lock flag and a lock hint. VersusModePageLogic.InitPage
 * fills these from the player's level and win counts. The Click1V1 and Click2V2 handlers start the
 * chosen mode unless it is locked.
 */
using UnityEngine;
using EZData;

public class VersusModeModel : CommonModel
{
    readonly EZData.Property<string> _privateIntroduceProperty = new EZData.Property<string>();
    readonly EZData.Property<string> _privateStatus1v1Property = new EZData.Property<string>();
    readonly EZData.Property<string> _privateStatus2v2Property = new EZData.Property<string>();
    /// <summary>
    /// IsLocked1v1 and IsLocked2v2 feed the display and also gate the click handlers; clicking a
    /// locked mode does nothing at all.
    /// </summary>
    readonly EZData.Property<bool> _privateIsLocked1v1Property = new EZData.Property<bool>();
    readonly EZData.Property<bool> _privateIsLocked2v2Property = new EZData.Property<bool>();
    /// <summary>
    /// Lock hints are written only while a mode is locked and status lines only while it is
    /// unlocked, so the text for the other state may remain from an earlier InitPage.
    /// </summary>
    readonly EZData.Property<string> _privateLockHint1v1Property = new EZData.Property<string>();
    readonly EZData.Property<string> _privateLockHint2v2Property = new EZData.Property<string>();

    public EZData.Property<string> IntroduceProperty
    {
	    get { return _privateIntroduceProperty; }
    }
	
    public string Introduce
    {
	    get { return IntroduceProperty.GetValue(); }
	    set { IntroduceProperty.SetValue(value); }
    }
	
    public EZData.Property<string> Status1v1Property
    {
	    get { return _privateStatus1v1Property; }
    }
	
    public string Status1v1
    {
	    get { return Status1v1Property.GetValue(); }
	    set { Status1v1Property.SetValue(value); }
    }
	
    public EZData.Property<string> Status2v2Property
    {
	    get { return _privateStatus2v2Property; }
    }
	
    public string Status2v2
    {
	    get { return Status2v2Property.GetValue(); }
	    set { Status2v2Property.SetValue(value); }
    }
	
    public EZData.Property<bool> IsLocked1v1Property
    {
	    get { return _privateIsLocked1v1Property; }
    }
	
    public bool IsLocked1v1
    {
	    get { return IsLocked1v1Property.GetValue(); }
	    set { IsLocked1v1Property.SetValue(value); }
    }
	
    public EZData.Property<bool> IsLocked2v2Property
    {
	    get { return _privateIsLocked2v2Property; }
    }
	
    public bool IsLocked2v2
    {
	    get { return IsLocked2v2Property.GetValue(); }
	    set { IsLocked2v2Property.SetValue(value); }
    }
	
    public EZData.Property<string> LockHint1v1Property
    {
	    get { return _privateLockHint1v1Property; }
    }
	
    public string LockHint1v1
    {
	    get { return LockHint1v1Property.GetValue(); }
	    set { LockHint1v1Property.SetValue(value); }
    }
	
    public EZData.Property<string> LockHint2v2Property
    {
	    get { return _privateLockHint2v2Property; }
    }
	
    public string LockHint2v2
    {
	    get { return LockHint2v2Property.GetValue(); }
	    set { LockHint2v2Property.SetValue(value); }
    }
	
    public VersusModeModel()
    {
    }
	
    /// <summary>
    /// When the mode is unlocked, the user profile snapshot is taken first, then the game mode is
    /// recorded on BeforeGameInfo, and only then is the versus page shown, so the mode is already
    /// set when the page opens. Click2V2 follows the same steps with PHOTON_VER_2V2.
    /// </summary>
    public void Click1V1()
    {
	    if (!IsLocked1v1) {
		    UserProfile.inst.TakeSnapshot ();
		    MonoSingleton<BeforeGameInfo>.inst.GameMode = GameModes.PHOTON_VER_1V1;
		    MonoSingleton<PageController>.inst.ShowVersusPage ();
	    }
    }
	
    public void Click2V2()
    {
	    if (!IsLocked2v2) {
		    UserProfile.inst.TakeSnapshot ();
		    MonoSingleton<BeforeGameInfo>.inst.GameMode = GameModes.PHOTON_VER_2V2;
		    MonoSingleton<PageController>.inst.ShowVersusPage ();
	    }
    }
	
	
}
