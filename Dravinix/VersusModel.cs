/*
 * Backs the versus lobby page. It holds the local player's profile, the game mode, the room name,
 * loadout sprites and button state as bindable EZData properties, and BindPlayerInfo fills each
 * player slot's VersusItemModel from a PlayerInfo. Player slots live in the inherited Table and
 * Table2 lists, which Clear and ClickStart walk or index as VersusItemModel. Leaving the lobby by
 * the back button, a kick-out or a lost connection broadcasts QuitMatch with the current GameMode,
 * marks every slot not ready, hides the page and then opens the next page.
 */
using UnityEngine;
using System;
using System.Security.Principal;

using EZData;

public class VersusModel : CommonModel
{
	private readonly EZData.Property<int> _privateVSPointProperty = new EZData.Property<int>();		
		
	private readonly EZData.Property<string> _privateVSIconNameProperty = new EZData.Property<string>();		
		
	private readonly EZData.Property<bool> _privateIsBeginningProperty = new EZData.Property<bool>();		
		
	private readonly EZData.Property<string> _privateCannonSpriteProperty = new EZData.Property<string>();		
		
	private readonly EZData.Property<string> _privateMissileSpriteProperty = new EZData.Property<string>();		
		
	private readonly EZData.Property<string> _privateMissileGrSpriteProperty = new EZData.Property<string>();		
		
	private readonly EZData.Property<string> _privatePlaneSprite1Property = new EZData.Property<string>();		
		
	private readonly EZData.Property<string> _privatePlaneSprite2Property = new EZData.Property<string>();		
		
	private readonly EZData.Property<string> _privatePlaneSprite3Property = new EZData.Property<string>();		
		
	private readonly EZData.Property<string> _privatePlane1NameProperty = new EZData.Property<string>();		
		
	private readonly EZData.Property<string> _privatePlane2NameProperty = new EZData.Property<string>();		
		
	private readonly EZData.Property<string> _privatePlane3NameProperty = new EZData.Property<string>();		
		
	private readonly EZData.Property<string> _privateMatchBeginTextProperty = new EZData.Property<string>();		
		
	private readonly EZData.Property<string> _privateRoomNameProperty = new EZData.Property<string>();		
	
	private readonly EZData.Property<bool> _privateHostVivibleProperty = new EZData.Property<bool>();		
		
		public VersusModel(UserProfile profile)
		{
			Profile = profile;
		}
		
		public UserProfile Profile { get; set; }
		
		/// <summary>
		/// GameMode is a plain property rather than an EZData one, and here it is used only as the
		/// payload of the QuitMatch broadcast.
		/// </summary>
		public GameModes GameMode{ get; set; }
		
		public EZData.Property<int> VSPointProperty
		{
			get { return _privateVSPointProperty; }
		}
		
		public int VSPoint
		{
			get { return VSPointProperty.GetValue(); }
			set { VSPointProperty.SetValue(value); }
		}	
		
		public EZData.Property<string> VSIconNameProperty
		{
			get { return _privateVSIconNameProperty; }
		}
		
		public string VSIconName
		{
			get { return VSIconNameProperty.GetValue(); }
			set { VSIconNameProperty.SetValue(value); }
		}	
		
		public EZData.Property<bool> IsBeginningProperty
		{
			get { return _privateIsBeginningProperty; }
		}
		
		public bool IsBeginning
		{
			get { return IsBeginningProperty.GetValue(); }
			set { IsBeginningProperty.SetValue(value); }
		}	
		
		public EZData.Property<string> CannonSpriteProperty
		{
			get { return _privateCannonSpriteProperty; }
		}
		
		public string CannonSprite
		{
			get { return CannonSpriteProperty.GetValue(); }
			set { CannonSpriteProperty.SetValue(value); }
		}	
		
		public EZData.Property<string> MissileSpriteProperty
		{
			get { return _privateMissileSpriteProperty; }
		}
		
		public string MissileSprite
		{
			get { return MissileSpriteProperty.GetValue(); }
			set { MissileSpriteProperty.SetValue(value); }
		}	
		public EZData.Property<string> MissileGrSpriteProperty
		{
			get { return _privateMissileGrSpriteProperty; }
		}
		
		public string MissileGrSprite
		{
			get { return MissileGrSpriteProperty.GetValue(); }
			set { MissileGrSpriteProperty.SetValue(value); }
		}	
		public EZData.Property<string> PlaneSprite1Property
		{
			get { return _privatePlaneSprite1Property; }
		}
		
		public string PlaneSprite1
		{
			get { return PlaneSprite1Property.GetValue(); }
			set { PlaneSprite1Property.SetValue(value); }
		}	
		
		public EZData.Property<string> PlaneSprite2Property
		{
			get { return _privatePlaneSprite2Property; }
		}
		
		public string PlaneSprite2
		{
			get { return PlaneSprite2Property.GetValue(); }
			set { PlaneSprite2Property.SetValue(value); }
		}	
		
		public EZData.Property<string> PlaneSprite3Property
		{
			get { return _privatePlaneSprite3Property; }
		}
		
		public string PlaneSprite3
		{
			get { return PlaneSprite3Property.GetValue(); }
			set { PlaneSprite3Property.SetValue(value); }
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
		
		public EZData.Property<string> MatchBeginTextProperty
		{
			get { return _privateMatchBeginTextProperty; }
		}
		
		public string MatchBeginText
		{
			get { return MatchBeginTextProperty.GetValue(); }
			set { MatchBeginTextProperty.SetValue(value); }
		}	
		
		public EZData.Property<string> RoomNameProperty
		{
			get { return _privateRoomNameProperty; }
		}
		
		public string RoomName
		{
			get { return RoomNameProperty.GetValue(); }
			set { RoomNameProperty.SetValue(value); }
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

		/// <summary>
		/// A null info only clears Readying; every other field of the item keeps its previous
		/// value, so an emptied slot still holds the last player's data until it is bound again.
		/// </summary>
		public void BindPlayerInfo(VersusItemModel item,PlayerInfo info)
		{
			if (info != null) {
				// The avatar is kept only if it parses as an integer no larger than OpenAvatarNum;
				// otherwise "1" is used. With OpenAvatarNum 5, "3" stays "3", while "7" and "abc"
				// both become "1".
				int tempAvatar = 1;
				bool avatarOK = false;
				if(int.TryParse (info.avatar, out tempAvatar)
					&& tempAvatar <= DataMgrSingleton<GameEtcCfgMgr>.Inst.OpenAvatarNum ){
					avatarOK = true;
				}
				item.Avatar = avatarOK ? info.avatar : "1";
				item.PhotonId = info.photonId;
				item.Readying = true;
				item.Alias = info.alias;
				// Negative points are shown as 0, so -20 becomes 0 while 150 stays 150.
				item.VSPoint = info.vspoint < 0 ? 0 : info.vspoint;
				
				item.Plane1 = UIDataUtils.GetPlaneTexture (info.plane1);
				item.Plane2 = UIDataUtils.GetPlaneTexture (info.plane2);
				item.Plane3 = UIDataUtils.GetPlaneTexture (info.plane3);

				item.Plane1Name = LocalizeUtils.GetPlaneName(info.plane1);
				item.Plane2Name = LocalizeUtils.GetPlaneName(info.plane2);
				item.Plane3Name = LocalizeUtils.GetPlaneName(info.plane3);

				item.Cannon = UIDataUtils.GetWeaponSprite (info.cannonName);
				item.Missile = UIDataUtils.GetWeaponSprite (info.missileName);
				item.MissileGr = UIDataUtils.GetWeaponSprite (info.missileGrName);
				// In auto-joined rooms HostVivible is set false. Otherwise a real player gets true
				// only when PhotonPlayer.Find locates that player as master client. A Robot_ id
				// skips both branches and leaves the value the item already had.
				if (MonoSingleton<PhotonMatchingManager>.inst.autoJoinRoom) {//是匹配上的配对
					item.HostVivible = false;
				} else if(!info.photonId.StartsWith ("Robot_")){
					PhotonPlayer newPlayer = PhotonPlayer.Find (int.Parse (info.photonId));
					if(newPlayer != null && newPlayer.isMasterClient)
					{
						item.HostVivible = true;
					}else
					{
						item.HostVivible = false;
					}
				}

				// Kick-out is offered only when the local client is master and the room was not
				// auto-joined. Every other case sets it false, which also covers a slot that is
				// bound again.
				if(PhotonNetwork.isMasterClient){
					if (MonoSingleton<PhotonMatchingManager>.inst.autoJoinRoom) {
						item.CanbeKickOut = false;
					} else {
						item.CanbeKickOut = true;
						MyDebug.Debug.Log ("CanbeKickOut");
					}
				}
				else {
					item.CanbeKickOut = false;
				}
			} else {
				item.Readying = false;
			}
		}

		/// <summary>
		/// Every entry of Table and Table2 is cast to VersusItemModel, so any other item type there
		/// would throw InvalidCastException. Only Readying is reset; the other slot fields are left
		/// as they are.
		/// </summary>
		void Clear ()
		{
			for (int i = 0; i < Table.Count; i ++) {
				VersusItemModel model = (VersusItemModel)Table.GetItem (i);
				model.Readying = false;
			}

			for (int i = 0; i < Table2.Count; i ++) {
				VersusItemModel model = (VersusItemModel)Table2.GetItem (i);
				model.Readying = false;
			}
		}	
		
		/// <summary>
		/// QuitMatch is broadcast before the slots are cleared and the page is hidden. An
		/// auto-joined match disconnects from Photon and returns to the game mode page. Otherwise
		/// the room is left only if PhotonNetwork.inRoom is true, and the room list page is shown.
		/// </summary>
		public void ClickBack ()
		{
			Messenger<GameModes>.Broadcast ("QuitMatch", GameMode);
			Clear ();
			MonoSingleton<PageController>.inst.HideVersusPage ();
			if (MonoSingleton<PhotonMatchingManager>.inst.autoJoinRoom) {
				MonoSingleton<PhotonMatchingManager>.inst.Disconnect ();
				MonoSingleton<PageController>.inst.ShowGameModePage ();
			} else {
				if (PhotonNetwork.inRoom) {
					MonoSingleton<PhotonMatchingManager>.inst.LeftRoom ();
				}
				MonoSingleton<PageController>.inst.ShowRoomListAndChatPage ();
			}
		}

		/// <summary>
		/// Unlike ClickBack, this leaves no room and does not disconnect, and it shows the room
		/// list page whatever autoJoinRoom says.
		/// </summary>
		public void BeKickOut(){
			Messenger<GameModes>.Broadcast ("QuitMatch", GameMode);
			Clear ();
			MonoSingleton<PageController>.inst.HideVersusPage ();
			MonoSingleton<PageController>.inst.ShowRoomListAndChatPage ();
		}

		/// <summary>
		/// PhotonMatchingManager.Reset runs before the page is hidden, and autoJoinRoom is read
		/// after that reset, so the destination page depends on the value Reset leaves behind.
		/// </summary>
		public void DisconnetFromPhoton(){
			Messenger<GameModes>.Broadcast ("QuitMatch", GameMode);
			Clear ();
			MonoSingleton<PhotonMatchingManager>.inst.Reset ();
			MonoSingleton<PageController>.inst.HideVersusPage ();
			if (MonoSingleton<PhotonMatchingManager>.inst.autoJoinRoom) {
				MonoSingleton<PageController>.inst.ShowGameModePage ();
			} else {
				MonoSingleton<PageController>.inst.ShowRoomListAndChatPage ();
			}
		}

		/// <summary>
		/// ClickStart uses RightButtonVisible to hide the right button as soon as the game has been
		/// started.
		/// </summary>
		private readonly EZData.Property<bool> _privateRightButtonVisibleProperty = new EZData.Property<bool>();		
		
		private readonly EZData.Property<string> _privateRightButtonLabelProperty = new EZData.Property<string>();		
		
		private readonly EZData.Property<bool> _privateIsButtonProperty = new EZData.Property<bool>();		
		
		public EZData.Property<bool> RightButtonVisibleProperty
		{
			get { return _privateRightButtonVisibleProperty; }
		}
		
		public bool RightButtonVisible
		{
			get { return RightButtonVisibleProperty.GetValue(); }
			set { RightButtonVisibleProperty.SetValue(value); }
		}	
		
		public EZData.Property<string> RightButtonLabelProperty
		{
			get { return _privateRightButtonLabelProperty; }
		}
		
		public string RightButtonLabel
		{
			get { return RightButtonLabelProperty.GetValue(); }
			set { RightButtonLabelProperty.SetValue(value); }
		}	
		
		public EZData.Property<bool> IsButtonProperty
		{
			get { return _privateIsButtonProperty; }
		}
		
		public bool IsButton
		{
			get { return IsButtonProperty.GetValue(); }
			set { IsButtonProperty.SetValue(value); }
		}	
		
		public void ClickStart()
		{
			MonoSingleton<PhotonMatchingManager>.inst.StartGame ();
			// After StartGame, kick-out is turned off on the first item of Table and the first
			// three items of Table2. Table must therefore hold at least one item and Table2 at
			// least three when the start button is clicked.
			RightButtonVisible = false;
			((VersusItemModel)Table.GetItem (0)).CanbeKickOut = false;
			((VersusItemModel)Table2.GetItem (0)).CanbeKickOut = false;
			((VersusItemModel)Table2.GetItem (1)).CanbeKickOut = false;
			((VersusItemModel)Table2.GetItem (2)).CanbeKickOut = false;

		}

		public void ClickInfo()
		{
		}
}
