/*
 * Holds the bindable state of the versus room list page and handles its buttons. RoomListPageLogic
 * creates one instance as the view's context, fills Table with RoomItemModel rows, and sets the
 * title and the pinging flag. Search asks that page, through a broadcast message, to rebuild the
 * rows. CreateRoom mirrors RoomItemModel.JoinRoom: the same two gates, then a dialog whose
 * callbacks store a game mode and open the versus page.
 */
using EZData;

public class RoomListModel : Context
{
    private readonly Property<bool> _privateBadPingHintProperty = new Property<bool>();
    private readonly Property<bool> _privatePhotonPingingProperty = new Property<bool>();
    /// <summary>
    /// RoomListPageLogic reuses these rows by index and hides them instead of removing them, so
    /// Count can exceed the number of rooms currently listed.
    /// </summary>
    private readonly Collection<RoomItemModel> _privateTable = new Collection<RoomItemModel>(false);
    private readonly Property<string> _privateSearchTextProperty = new Property<string>();
    private readonly Property<string> _privateVersusRoomTitleProperty = new Property<string>();
    public Property<bool> BadPingHintProperty
    {
        get
        {
            return _privateBadPingHintProperty;
        }
    }

    [Binding]
    public bool BadPingHint
    {
        get
        {
            return BadPingHintProperty.GetValue();
        }
        set
        {
            BadPingHintProperty.SetValue(value);
        }
    }
    public Property<bool> PhotonPingingProperty
    {
        get
        {
            return _privatePhotonPingingProperty;
        }
    }

    [Binding]
    public bool PhotonPinging
    {
        get
        {
            return PhotonPingingProperty.GetValue();
        }
        set
        {
            PhotonPingingProperty.SetValue(value);
        }
    }

    public Collection<RoomItemModel> Table
    {
        get
        {
            return _privateTable;
        }
    }

    /// <summary>
    /// Same gate order as joining: a failed reputation check ends silently, and a plane not ready
    /// for versus mode opens the plane choice page instead.
    /// </summary>
    public void CreateRoom()
    {
        if(!Utils.CheckReputation())
        {
            return;
        }
        if (!Singleton<PlaneRecordMgr>.inst.ReadyForVersusMode())
        {
            MonoSingleton<PageController>.inst.ShowChoosePlanePage();
            return;
        }

        MonoBehaviourSingleton<PhotonDataMgr>.inst.SetUpMyPlayerInfo();

        // Both buttons run the same five steps. They differ only in the game mode stored before
        // CreateRoom is called, and CreateRoom itself takes no mode argument.
        ConfirmDialogPage.Show("CreateRoomTitle", "CreateRoomMsg", "1V1", () =>
        {
            MonoSingleton<BeforeGameInfo>.inst.GameMode = GameModes.PHOTON_VER_1V1;
            UserProfile.inst.TakeSnapshot();
            MonoSingleton<PageController>.inst.HidePage("RoomListAndChatPage");
            MonoSingleton<PageController>.inst.ShowVersusPage();
            MonoSingleton<PhotonMatchingManager>.inst.CreateRoom();
        },"2V2", () =>
        {
            MonoSingleton<BeforeGameInfo>.inst.GameMode = GameModes.PHOTON_VER_2V2;
            UserProfile.inst.TakeSnapshot();
            MonoSingleton<PageController>.inst.HidePage("RoomListAndChatPage");
            MonoSingleton<PageController>.inst.ShowVersusPage();
            MonoSingleton<PhotonMatchingManager>.inst.CreateRoom();
        });
    }


    public void ShowRoomHelpPage()
    {
        MonoSingleton<PageController>.inst.ShowPopPage("VersusRoomInfoPage");
    }

    /// <summary>
    /// Filters nothing itself. RoomListPageLogic listens for "RoomListUpdated" while enabled and
    /// rebuilds the rows using the current SearchText.
    /// </summary>
    public void Search()
    {
        Messenger.Broadcast("RoomListUpdated");
        
    }

    public Property<string> SearchTextProperty
    {
        get
        {
            return _privateSearchTextProperty;
        }
    }

    [Binding]
    public string SearchText
    {
        get
        {
            return SearchTextProperty.GetValue();
        }
        set
        {
            SearchTextProperty.SetValue(value);
        }
    }
    public Property<string> VersusRoomTitleProperty
    {
        get
        {
            return _privateVersusRoomTitleProperty;
        }
    }

    [Binding]
    public string VersusRoomTitle
    {
        get
        {
            return VersusRoomTitleProperty.GetValue();
        }
        set
        {
            VersusRoomTitleProperty.SetValue(value);
        }
    }

}
