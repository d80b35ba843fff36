// Stand-in for PUN classic's room and player types (RoomInfo, Room, RoomOptions, PhotonPlayer), kept in process for the one local client.
using System.Collections.Generic;
using ExitGames.Client.Photon;

public class RoomInfo
{
    public string name { get; protected set; }
    public bool open { get; set; }
    public bool visible { get; set; }
    public int maxPlayers { get; protected set; }
    public int playerCount { get { return Players.Count; } }
    public Hashtable customProperties { get; private set; }

    internal readonly List<PhotonPlayer> Players = new List<PhotonPlayer>();

    protected RoomInfo()
    {
        customProperties = new Hashtable();
    }
}

public class Room : RoomInfo
{
    // Actor numbers of players who left as inactive and may rejoin.
    internal readonly HashSet<int> InactiveActors = new HashSet<int>();
    private int _lastActor;

    internal Room(string roomName, RoomOptions options)
    {
        name = roomName;
        open = options.isOpen;
        visible = options.isVisible;
        maxPlayers = options.MaxPlayers;
        PhotonNetwork.Merge(customProperties, options.CustomRoomProperties);
    }

    internal int NextActorNumber()
    {
        return ++_lastActor;
    }

    // Sets or (with a null value) removes room properties; every player hears OnPhotonCustomRoomPropertiesChanged.
    public void SetCustomProperties(Hashtable propertiesToSet)
    {
        PhotonNetwork.Merge(customProperties, propertiesToSet);
        PhotonNetwork.Answer(() => PhotonNetwork.SendMonoMessage("OnPhotonCustomRoomPropertiesChanged", propertiesToSet));
    }
}

public class RoomOptions
{
    public bool isOpen = true;
    public bool isVisible = true;
    public byte MaxPlayers;
    public Hashtable CustomRoomProperties;
    public string[] customRoomPropertiesForLobby;

    public int maxPlayers { get { return MaxPlayers; } set { MaxPlayers = (byte)value; } }
    public Hashtable customRoomProperties { get { return CustomRoomProperties; } set { CustomRoomProperties = value; } }
}

public class PhotonPlayer
{
    // The actor number in the room; -1 outside a room.
    public int ID { get; internal set; }
    public string name { get; set; }
    public Hashtable customProperties { get; private set; }

    public bool isMasterClient { get { return PhotonNetwork.masterClient == this; } }

    internal PhotonPlayer()
    {
        ID = -1;
        name = string.Empty;
        customProperties = new Hashtable();
    }

    // Sets or (with a null value) removes player properties; in a room every player hears OnPhotonPlayerPropertiesChanged.
    public void SetCustomProperties(Hashtable propertiesToSet)
    {
        PhotonNetwork.Merge(customProperties, propertiesToSet);
        if (PhotonNetwork.inRoom)
        {
            PhotonNetwork.Answer(() => PhotonNetwork.SendMonoMessage("OnPhotonPlayerPropertiesChanged", new object[] { this, propertiesToSet }));
        }
    }

    // The player of the current room with that actor number, or null.
    public static PhotonPlayer Find(int ID)
    {
        return System.Array.Find(PhotonNetwork.playerList, p => p.ID == ID);
    }

    public override string ToString()
    {
        return "#" + ID.ToString("00") + " '" + name + "'";
    }
}
