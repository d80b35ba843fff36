/*
 * Holds one row of the versus room list as bindable values and turns a click on that row into a
 * confirmed room join. Each value lives in a private EZData Property<T>. A public ...Property
 * accessor exposes that Property object, and a [Binding] wrapper reads and writes it through
 * GetValue and SetValue. RoomListPageLogic fills these rows from the server's room list. JoinRoom
 * later reads them to build the dialog text and to pick the room and game mode.
 */
using UnityEngine;
using EZData;

public class RoomItemModel : CommonItemModel
{
    /// <summary>
    /// Plain field, not a bound property, so the view never sees it. RoomListPageLogic sets it to
    /// PHOTON_VER_1V1 or PHOTON_VER_2V2, and JoinRoom copies it into BeforeGameInfo.
    /// </summary>
    public GameModes GameMode;

    /// <summary>
    /// The backing fields are readonly, so each accessor below returns the same Property object for
    /// the whole life of the item.
    /// </summary>
    private readonly Property<string> _privateRoomNameProperty = new Property<string>();
    private readonly Property<string> _privateRoomRealNameProperty = new Property<string>();
    private readonly Property<string> _privateCountProperty = new Property<string>();
    private readonly Property<string> _privateOwnerNameProperty = new Property<string>();
    private readonly Property<string> _privateOwnerAvatarProperty = new Property<string>();
    private readonly Property<int> _privateOwnerLevelProperty = new Property<int>();
    private readonly Property<Color> _privateBGColorProperty = new Property<Color>();
    private readonly Property<bool> _privateVisibleProperty = new Property<bool>();
    private readonly Property<string> _privateBKGSpriteProperty = new Property<string>();
    
    public Property<string> RoomNameProperty
    {
        get
        {
            return _privateRoomNameProperty;
        }
    }

    [Binding]
    public string RoomName
    {
        get
        {
            return RoomNameProperty.GetValue();
        }
        set
        {
            RoomNameProperty.SetValue(value);
        }
    }
    /// <summary>
    /// Full room name as the server lists it. JoinRoom passes this one, not the shortened RoomName,
    /// to the matching manager.
    /// </summary>
    public Property<string> RoomRealNameProperty
    {
        get
        {
            return _privateRoomRealNameProperty;
        }
    }

    [Binding]
    public string RoomRealName
    {
        get
        {
            return RoomRealNameProperty.GetValue();
        }
        set
        {
            RoomRealNameProperty.SetValue(value);
        }
    }
    /// <summary>
    /// Players over capacity as text, built by RoomListPageLogic as playerCount + "/" + maxPlayers,
    /// so a room holding 1 of 2 players reads "1/2".
    /// </summary>
    public Property<string> CountProperty
    {
        get
        {
            return _privateCountProperty;
        }
    }

    [Binding]
    public string Count
    {
        get
        {
            return CountProperty.GetValue();
        }
        set
        {
            CountProperty.SetValue(value);
        }
    }
    public Property<string> OwnerNameProperty
    {
        get
        {
            return _privateOwnerNameProperty;
        }
    }

    [Binding]
    public string OwnerName
    {
        get
        {
            return OwnerNameProperty.GetValue();
        }
        set
        {
            OwnerNameProperty.SetValue(value);
        }
    }
    public Property<string> OwnerAvatarProperty
    {
        get
        {
            return _privateOwnerAvatarProperty;
        }
    }

    [Binding]
    public string OwnerAvatar
    {
        get
        {
            return OwnerAvatarProperty.GetValue();
        }
        set
        {
            OwnerAvatarProperty.SetValue(value);
        }
    }
    public Property<int> OwnerLevelProperty
    {
        get
        {
            return _privateOwnerLevelProperty;
        }
    }

    [Binding]
    public int OwnerLevel
    {
        get
        {
            return OwnerLevelProperty.GetValue();
        }
        set
        {
            OwnerLevelProperty.SetValue(value);
        }
    }
    public Property<Color> BGColorProperty
    {
        get
        {
            return _privateBGColorProperty;
        }
    }

    [Binding]
    public Color BGColor
    {
        get
        {
            return BGColorProperty.GetValue();
        }
        set
        {
            BGColorProperty.SetValue(value);
        }
    }
    /// <summary>
    /// When the room list shrinks, rows are hidden rather than removed, so this flag decides
    /// whether a reused row shows at all.
    /// </summary>
    public Property<bool> VisibleProperty
    {
        get
        {
            return _privateVisibleProperty;
        }
    }

    [Binding]
    public bool Visible
    {
        get
        {
            return VisibleProperty.GetValue();
        }
        set
        {
            VisibleProperty.SetValue(value);
        }
    }
    public Property<string> BKGSpriteProperty
    {
        get
        {
            return _privateBKGSpriteProperty;
        }
    }

    [Binding]
    public string BKGSprite
    {
        get
        {
            return BKGSpriteProperty.GetValue();
        }
        set
        {
            BKGSpriteProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Two gates run before anything else: a reputation check that simply aborts, and a plane check
    /// that sends the player to the plane choice page instead. The player info is set up and the
    /// dialog shown only when both pass.
    /// </summary>
    public void JoinRoom()
    {
        if (!Utils.CheckReputation())
        {
            return;
        }
        if (!Singleton<PlaneRecordMgr>.inst.ReadyForVersusMode())
        {
            MonoSingleton<PageController>.inst.ShowChoosePlanePage();
            return;
        }

        MonoBehaviourSingleton<PhotonDataMgr>.inst.SetUpMyPlayerInfo();

        // The message is formatted now from owner, room name and count, but the Ok callback reads
        // GameMode and RoomRealName from this item at the moment Ok is pressed. Cancel has no
        // callback, so declining only closes the dialog.
        ConfirmDialogPage.Show("JoinRoomTitle", MonoBehaviourSingleton<LanguageManager>.inst.GetValue("RoomMsg", new object[] { OwnerName, RoomName, Count }), "Cancel", null,
            "Ok", () =>
            {
                // The steps run in this order: mode stored, profile snapshot taken, list page
                // hidden, versus page shown, and only then the join request is sent.
                MonoSingleton<BeforeGameInfo>.inst.GameMode = GameMode;
                UserProfile.inst.TakeSnapshot();
                MonoSingleton<PageController>.inst.HidePage("RoomListAndChatPage");
                MonoSingleton<PageController>.inst.ShowVersusPage();
                MonoSingleton<PhotonMatchingManager>.inst.JoinRoom(RoomRealName);
            });
    }
}
