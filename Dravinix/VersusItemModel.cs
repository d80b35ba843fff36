/*
 * Holds the bindable data for one player slot in a versus lobby: identity, alias, points, weapon
 * and plane sprite names, readiness, colour, and flags for kick-out and host display. Each value
 * lives in a readonly EZData.Property field. That field is exposed both as the property object,
 * for binding, and as a plain get/set wrapper that reads and writes through it, so the wrapper and
 * any binding to the property share one value. KickOut asks for confirmation and then removes this
 * slot's player through PhotonMatchingManager.
 */
using UnityEngine;


public class VersusItemModel : CommonItemModel
{
    /// <summary>
    /// The property objects are created once and never replaced, so a binding made to any of them
    /// stays valid for the life of the item; only their values change.
    /// </summary>
    readonly EZData.Property<string> _privatePhotonIdProperty = new EZData.Property<string>();
    readonly EZData.Property<string> _privateAvatarProperty = new EZData.Property<string>();
    readonly EZData.Property<string> _privateAliasProperty = new EZData.Property<string>();
    /// <summary>
    /// VSPoint is filled by VersusModel.BindPlayerInfo, which clamps negative points to 0 before
    /// storing them here.
    /// </summary>
    readonly EZData.Property<int> _privateVSPointProperty = new EZData.Property<int>();
    readonly EZData.Property<string> _privateCannonProperty = new EZData.Property<string>();
    readonly EZData.Property<string> _privateMissileProperty = new EZData.Property<string>();
    readonly EZData.Property<string> _privateMissileGrProperty = new EZData.Property<string>();
    /// <summary>
    /// Plane1 to Plane3 hold texture names and Plane1Name to Plane3Name hold display names;
    /// BindPlayerInfo fills each pair from the same plane entry of a PlayerInfo.
    /// </summary>
    readonly EZData.Property<string> _privatePlane1Property = new EZData.Property<string>();
    readonly EZData.Property<string> _privatePlane2Property = new EZData.Property<string>();
    readonly EZData.Property<string> _privatePlane3Property = new EZData.Property<string>();
    readonly EZData.Property<string> _privatePlane1NameProperty = new EZData.Property<string>();
    readonly EZData.Property<string> _privatePlane2NameProperty = new EZData.Property<string>();
    readonly EZData.Property<string> _privatePlane3NameProperty = new EZData.Property<string>();
    readonly EZData.Property<bool> _privateReadyingProperty = new EZData.Property<bool>();
    readonly EZData.Property<Color> _privateDisplayColorProperty = new EZData.Property<Color>();
    /// <summary>
    /// BindPlayerInfo sets CanbeKickOut true only for the master client in a room that was not
    /// auto-joined, and VersusModel.ClickStart turns it off on the first slots once the game
    /// starts.
    /// </summary>
    readonly EZData.Property<bool> _privateCanbeKickOutProperty = new EZData.Property<bool>();
    /// <summary>
    /// BindPlayerInfo sets HostVivible for the slot whose Photon player is the master client, and
    /// sets it false in auto-joined rooms.
    /// </summary>
    readonly EZData.Property<bool> _privateHostVivibleProperty = new EZData.Property<bool>();

    public EZData.Property<string> PhotonIdProperty
    {
	    get { return _privatePhotonIdProperty; }
    }
	
    /// <summary>
    /// PhotonId holds either a numeric Photon player ID as text or a name starting with Robot_ for
    /// a virtual player; KickOut and BindPlayerInfo both branch on that prefix.
    /// </summary>
    public string PhotonId
    {
	    get { return PhotonIdProperty.GetValue(); }
	    set { PhotonIdProperty.SetValue(value); }
    }
	
    public EZData.Property<string> AvatarProperty
    {
	    get { return _privateAvatarProperty; }
    }
	
    public string Avatar
    {
	    get { return AvatarProperty.GetValue(); }
	    set { AvatarProperty.SetValue(value); }
    }
	
    public EZData.Property<string> AliasProperty
    {
	    get { return _privateAliasProperty; }
    }
	
    public string Alias
    {
	    get { return AliasProperty.GetValue(); }
	    set { AliasProperty.SetValue(value); }
    }
	
    public EZData.Property<int> VSPointProperty
    {
	    get { return _privateVSPointProperty; }
    }
	
    public int VSPoint
    {
	    get { return VSPointProperty.GetValue(); }
	    set { VSPointProperty.SetValue(value); }
    }
	
    public EZData.Property<string> CannonProperty
    {
	    get { return _privateCannonProperty; }
    }
	
    public string Cannon
    {
	    get { return CannonProperty.GetValue(); }
	    set { CannonProperty.SetValue(value); }
    }
	
    public EZData.Property<string> MissileProperty
    {
	    get { return _privateMissileProperty; }
    }
	
    public string Missile
    {
	    get { return MissileProperty.GetValue(); }
	    set { MissileProperty.SetValue(value); }
    }

    public EZData.Property<string> MissileGrProperty
    {
        get { return _privateMissileGrProperty; }
    }

    public string MissileGr
    {
        get { return MissileGrProperty.GetValue(); }
        set { MissileGrProperty.SetValue(value); }
    }
    
    public EZData.Property<string> Plane1Property
    {
	    get { return _privatePlane1Property; }
    }
	
    public string Plane1
    {
	    get { return Plane1Property.GetValue(); }
	    set { Plane1Property.SetValue(value); }
    }
	
    public EZData.Property<string> Plane2Property
    {
	    get { return _privatePlane2Property; }
    }
	
    public string Plane2
    {
	    get { return Plane2Property.GetValue(); }
	    set { Plane2Property.SetValue(value); }
    }
	
    public EZData.Property<string> Plane3Property
    {
	    get { return _privatePlane3Property; }
    }
	
    public string Plane3
    {
	    get { return Plane3Property.GetValue(); }
	    set { Plane3Property.SetValue(value); }
    }
	
    public EZData.Property<string> Plane1NameProperty
    {
	    get { return _privatePlane1NameProperty; }
    }
    
    public string Plane1Name
    {
	    get { return Plane1NameProperty.GetValue(); }
	    set { Plane1NameProperty.SetValue(value); }
    }
	
    public EZData.Property<string> Plane2NameProperty
    {
	    get { return _privatePlane2NameProperty; }
    }
	
    public string Plane2Name
    {
	    get { return Plane2NameProperty.GetValue(); }
	    set { Plane2NameProperty.SetValue(value); }
    }
	
    public EZData.Property<string> Plane3NameProperty
    {
	    get { return _privatePlane3NameProperty; }
    }
	
    public string Plane3Name
    {
	    get { return Plane3NameProperty.GetValue(); }
	    set { Plane3NameProperty.SetValue(value); }
    }
	
    public EZData.Property<bool> ReadyingProperty
    {
	    get { return _privateReadyingProperty; }
    }
	
    public bool Readying
    {
	    get { return ReadyingProperty.GetValue(); }
	    set { ReadyingProperty.SetValue(value); }
    }
	
    public EZData.Property<Color> DisplayColorProperty
    {
	    get { return _privateDisplayColorProperty; }
    }
	
    public Color DisplayColor
    {
	    get { return DisplayColorProperty.GetValue(); }
	    set { DisplayColorProperty.SetValue(value); }
    }
	
    public EZData.Property<bool> CanbeKickOutProperty
    {
	    get { return _privateCanbeKickOutProperty; }
    }
	
    public bool CanbeKickOut
    {
	    get { return CanbeKickOutProperty.GetValue(); }
	    set { CanbeKickOutProperty.SetValue(value); }
    }
	
    public EZData.Property<bool> HostVivibleProperty
    {
	    get { return _privateHostVivibleProperty; }
    }
	
    public bool HostVivible
    {
	    get { return HostVivibleProperty.GetValue(); }
	    set { HostVivibleProperty.SetValue(value); }
    }
	
    public VersusItemModel()
    {
    }
	
    /// <summary>
    /// The removal runs inside the callback handed to the confirmation page next to the OK label,
    /// so nothing happens until that callback is invoked. PhotonId is read at that moment, not when
    /// KickOut is called.
    /// </summary>
    public void KickOut()
    {
        MyDebug.Debug.Log("KickOut");
	    MonoSingleton<PageController>.inst.ShowConfirmDialogPage ("KickOutTitle",
		                                                          "KickOutMsg",
		                                                          "Cancel",
		                                                          null,
		                                                          "OK",
		                                                          ()=>{
		// Robot_ ids go to KickOutVirtualPlayer as strings, and any other id is parsed as an int
		// for ServerKickOutPlayer. A non-numeric id such as "abc" would make int.Parse throw
		// FormatException inside the callback.
		if (!PhotonId.StartsWith ("Robot_")) {
			MonoSingleton<PhotonMatchingManager>.inst.ServerKickOutPlayer (int.Parse (PhotonId));
		} else {
			MonoSingleton<PhotonMatchingManager>.inst.KickOutVirtualPlayer (PhotonId);
		}
		
	}, false, false, true);
    }
}
