// Stand-in for PUN classic's PhotonNetwork: the Photon cloud is not contacted; an in-process "server" serves the one local client.
// Connecting succeeds, rooms live in this process, RPCs and callbacks reach the local scripts, and the server's answers arrive
// through PhotonHandler on a later frame (held while isMessageQueueRunning is off, except in offline mode).
using System;
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;

// The peer of PhotonNetwork; MasterServerAddress is the address given to ConnectToMaster.
public class NetworkingPeer : PhotonPeer
{
    public string MasterServerAddress { get; internal set; }

    // The game's own server plug-in that runs in process, if any (a stand-in of the game's side): it takes the operations
    // of its codes (false for others) and answers with events through ReceiveEvent.
    public Func<byte, Dictionary<byte, object>, bool> ServerPlugin;

    // The game's room plug-in that runs in process, if any: it hears the events that the client raises in an online room,
    // and its joining (Photon's Join event, 255, with the actor number), and answers with events through ReceiveEvent.
    public Action<byte, object> RoomPlugin;

    // Told when this client's connection ends, as a server drops a peer that is gone.
    public Action Disconnected;

    // Sends an operation of the game's own server plug-ins; false when none takes it.
    public bool OpCustom(byte customOpCode, Dictionary<byte, object> customOpParameters, bool sendReliable)
    {
        return PhotonNetwork.connected && ServerPlugin != null && ServerPlugin(customOpCode, customOpParameters);
    }

    // An event of the server to this client, heard on a later frame.
    public void ReceiveEvent(byte eventCode, Dictionary<byte, object> content)
    {
        PhotonNetwork.Answer(() =>
        {
            if (PhotonNetwork.OnEventCall != null)
            {
                PhotonNetwork.OnEventCall(eventCode, content, 0);
            }
        });
    }
}

public static class PhotonNetwork
{
    public const int MAX_VIEW_IDS = 1000;

    public delegate void EventCallback(byte eventCode, Dictionary<byte, object> content, int senderId);

    public static EventCallback OnEventCall;

    // GameObjects that hear the callbacks (OnJoinedRoom ...); null means every script.
    public static HashSet<GameObject> SendMonoMessageTargets;

    public static int sendRate = 20;
    public static int sendRateOnSerialize = 10;
    public static bool autoJoinLobby = true;
    public static bool autoCleanUpPlayerObjects = true;
    public static bool isMessageQueueRunning = true;

    // Who the client says it is when it connects.
    public static AuthenticationValues AuthValues;

    public static readonly NetworkingPeer networkingPeer = new NetworkingPeer();
    public static readonly PhotonPlayer player = new PhotonPlayer();

    private static readonly Dictionary<string, Room> Rooms = new Dictionary<string, Room>();
    private static readonly HashSet<int> UsedViewIds = new HashSet<int>();
    private static ClientState _state = ClientState.PeerCreated;
    private static bool _offlineMode;
    private static string _lastRoomName;
    private static int _lastActor;

    public static Room room { get; private set; }

    public static bool inRoom { get { return room != null; } }

    public static string ServerAddress { get { return networkingPeer.MasterServerAddress; } }

    public static ClientState connectionStateDetailed
    {
        get { return _offlineMode ? (inRoom ? ClientState.Joined : ClientState.ConnectedToMaster) : _state; }
    }

    public static ConnectionStateValue connectionState
    {
        get
        {
            if (_offlineMode || connected)
            {
                return new ConnectionStateValue(2);
            }
            return new ConnectionStateValue(_state == ClientState.ConnectingToMasterserver ? 1 : 0);
        }
    }

    public static bool connected
    {
        get { return _offlineMode || _state == ClientState.ConnectedToMaster || _state == ClientState.JoinedLobby || _state == ClientState.Joined; }
    }

    // Switching it on starts an offline session (OnConnectedToMaster follows); switching it off ends it.
    public static bool offlineMode
    {
        get { return _offlineMode; }
        set
        {
            if (value == _offlineMode)
            {
                return;
            }
            if (value && connected)
            {
                Debug.LogError("Can't start OFFLINE mode while connected!");
                return;
            }
            if (inRoom)
            {
                LeaveRoomNow(false);
            }
            _offlineMode = value;
            if (value)
            {
                Answer(() => SendMonoMessage("OnConnectedToMaster"));
            }
        }
    }

    public static PhotonPlayer[] playerList { get { return inRoom ? room.Players.ToArray() : new PhotonPlayer[0]; } }

    // The room's first player; offline the local player.
    public static PhotonPlayer masterClient
    {
        get { return _offlineMode ? player : (inRoom ? room.Players.FirstOrDefault() : null); }
    }

    public static bool isMasterClient { get { return masterClient == player; } }

    // The clock of the in-process server in milliseconds.
    public static int ServerTimestamp { get { return Environment.TickCount; } }

    public static double time { get { return _offlineMode ? Time.time : (uint)ServerTimestamp / 1000.0; } }

    // The server runs in this process, so the round trip takes no time.
    public static int GetPing()
    {
        return 0;
    }

    // The clock is this machine's, so there is nothing to fetch.
    public static void FetchServerTimestamp() { }

    // Nothing travels over a wire.
    public static void SendOutgoingCommands() { }

    public static bool ConnectToMaster(string masterServerAddress, int port, string appID, string gameVersion)
    {
        if (_offlineMode)
        {
            Debug.LogWarning("ConnectToMaster() disabled in offline mode");
            return false;
        }
        networkingPeer.MasterServerAddress = masterServerAddress + ":" + port;
        _state = ClientState.ConnectingToMasterserver;
        Answer(EnterMaster);
        return true;
    }

    // On the master server the client goes on into the lobby, or else hears OnConnectedToMaster.
    private static void EnterMaster()
    {
        _state = ClientState.ConnectedToMaster;
        if (autoJoinLobby)
        {
            EnterLobby();
        }
        else
        {
            SendMonoMessage("OnConnectedToMaster");
        }
    }

    private static void EnterLobby()
    {
        _state = ClientState.JoinedLobby;
        SendMonoMessage("OnJoinedLobby");
        SendMonoMessage("OnReceivedRoomListUpdate");
    }

    // Leaves the room (as inactive, so it can be rejoined) and ends the session; offline mode ends too.
    public static void Disconnect()
    {
        bool wasInRoom = inRoom;
        bool wasConnected = connected;
        bool wasOffline = _offlineMode;
        if (wasInRoom)
        {
            LeaveRoomNow(true);
        }
        _offlineMode = false;
        _state = ClientState.Disconnected;
        if (wasConnected)
        {
            if (!wasOffline && networkingPeer.Disconnected != null)
            {
                networkingPeer.Disconnected();
            }
            PhotonHandler.Enqueue(() =>
            {
                if (wasInRoom)
                {
                    SendMonoMessage("OnLeftRoom");
                }
                SendMonoMessage("OnDisconnectedFromPhoton");
            }, wasOffline);
        }
    }

    public static bool JoinLobby(TypedLobby typedLobby = null)
    {
        if (_state != ClientState.ConnectedToMaster)
        {
            return false;
        }
        Answer(EnterLobby);
        return true;
    }

    // Rooms of the lobby with players in them; in process only the local client makes rooms.
    public static RoomInfo[] GetRoomList()
    {
        return Rooms.Values.Where(r => r.open && r.visible && r.playerCount > 0).ToArray<RoomInfo>();
    }

    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        if (!CanEnterRoom())
        {
            return false;
        }
        roomName = roomName ?? Guid.NewGuid().ToString();
        Answer(() =>
        {
            if (Rooms.ContainsKey(roomName))
            {
                SendMonoMessage("OnPhotonCreateRoomFailed", new object[] { (short)32766, "A game with the specified id already exist." });
                return;
            }
            var created = new Room(roomName, roomOptions ?? new RoomOptions());
            Rooms[roomName] = created;
            Enter(created, created.NextActorNumber());
            SendMonoMessage("OnCreatedRoom");
            SendMonoMessage("OnJoinedRoom");
        });
        return true;
    }

    public static bool JoinRoom(string roomName)
    {
        if (!CanEnterRoom())
        {
            return false;
        }
        Answer(() =>
        {
            Room found;
            if (!Rooms.TryGetValue(roomName, out found))
            {
                JoinFailed(32758, "Game does not exist");
            }
            else if (!found.open || (found.maxPlayers > 0 && found.playerCount >= found.maxPlayers))
            {
                JoinFailed(32765, "Game closed or full");
            }
            else
            {
                Enter(found, found.NextActorNumber());
                SendMonoMessage("OnJoinedRoom");
            }
        });
        return true;
    }

    // Only the local client makes rooms here, so no room of another player is ever found.
    public static bool JoinRandomRoom(Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers, Enum matchingType, TypedLobby typedLobby, string sqlLobbyFilter)
    {
        if (!CanEnterRoom())
        {
            return false;
        }
        Answer(() => SendMonoMessage("OnPhotonRandomJoinFailed", new object[] { (short)32760, "No match found" }));
        return true;
    }

    // Goes back into a room left as inactive, under the old actor number.
    public static bool ReJoinRoom(string roomName, bool rejoin = true)
    {
        if (!CanEnterRoom())
        {
            return false;
        }
        Answer(() =>
        {
            Room found;
            if (!Rooms.TryGetValue(roomName, out found) || !found.InactiveActors.Remove(_lastActor))
            {
                JoinFailed(32758, "Game does not exist");
                return;
            }
            Enter(found, _lastActor);
            SendMonoMessage("OnJoinedRoom");
        });
        return true;
    }

    public static bool ReconnectAndRejoin()
    {
        if (_lastRoomName == null || _offlineMode)
        {
            return false;
        }
        _state = ClientState.ConnectedToMaster;
        return ReJoinRoom(_lastRoomName);
    }

    public static bool LeaveRoom(bool becomeInactive = true)
    {
        if (!inRoom)
        {
            return false;
        }
        LeaveRoomNow(becomeInactive);
        Answer(() =>
        {
            SendMonoMessage("OnLeftRoom");
            if (!_offlineMode)
            {
                EnterMaster();
            }
        });
        return true;
    }

    private static void LeaveRoomNow(bool becomeInactive)
    {
        room.Players.Remove(player);
        if (_offlineMode)
        {
            Rooms.Remove(room.name);
        }
        else if (becomeInactive)
        {
            room.InactiveActors.Add(player.ID);
        }
        else if (room.playerCount == 0 && room.InactiveActors.Count == 0)
        {
            Rooms.Remove(room.name);
        }
        room = null;
        player.ID = -1;
        _state = ClientState.ConnectedToMaster;
    }

    private static bool CanEnterRoom()
    {
        if (inRoom || !connected)
        {
            Debug.LogError("Can't enter a room now, client state: " + connectionStateDetailed);
            return false;
        }
        return true;
    }

    private static void Enter(Room target, int actorNumber)
    {
        // The room left before holds no one else, so it closes once the client moves on.
        if (_lastRoomName != null && _lastRoomName != target.name)
        {
            Rooms.Remove(_lastRoomName);
        }
        player.ID = actorNumber;
        target.Players.Add(player);
        room = target;
        _lastRoomName = target.name;
        _lastActor = actorNumber;
        _state = ClientState.Joined;
        if (!_offlineMode && networkingPeer.RoomPlugin != null)
        {
            networkingPeer.RoomPlugin(255, actorNumber);
        }
    }

    private static void JoinFailed(short code, string message)
    {
        SendMonoMessage("OnPhotonJoinRoomFailed", new object[] { code, message });
    }

    public static int AllocateViewID()
    {
        return AllocateViewID(player.ID);
    }

    // A view ID is ownerId * MAX_VIEW_IDS plus a free number below MAX_VIEW_IDS.
    public static int AllocateViewID(int ownerId)
    {
        for (int i = 1; i < MAX_VIEW_IDS; i++)
        {
            int id = ownerId * MAX_VIEW_IDS + i;
            if (UsedViewIds.Add(id))
            {
                return id;
            }
        }
        throw new Exception("AllocateViewID() failed. User " + ownerId + " is out of view IDs.");
    }

    // Sends an event to the room: the game's room plug-in hears it online; no other player is there in process.
    public static bool RaiseEvent(byte eventCode, object eventContent, bool sendReliable, RaiseEventOptions options)
    {
        if (!inRoom)
        {
            Debug.LogWarning("RaiseEvent() failed. Your event is not being sent! Check if your are in a Room.");
            return false;
        }
        if (!_offlineMode && networkingPeer.RoomPlugin != null)
        {
            networkingPeer.RoomPlugin(eventCode, eventContent);
        }
        return true;
    }

    // Calls the callback on the listening scripts (PUN's SendMonoMessage); several arguments arrive as one object[].
    internal static void SendMonoMessage(string methodName, params object[] parameters)
    {
        IEnumerable<GameObject> targets = SendMonoMessageTargets ??
            UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Select(m => m.gameObject).Distinct();
        object value = parameters.Length == 0 ? null : parameters.Length == 1 ? parameters[0] : parameters;
        foreach (GameObject go in targets.ToArray())
        {
            if (go != null)
            {
                go.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    // Queues an answer of the server; offline answers are not held by isMessageQueueRunning.
    internal static void Answer(Action answer)
    {
        PhotonHandler.Enqueue(answer, _offlineMode);
    }

    // Sets the given keys, removing those whose value is null.
    internal static void Merge(Hashtable target, Hashtable changes)
    {
        if (changes == null)
        {
            return;
        }
        foreach (KeyValuePair<object, object> pair in changes)
        {
            if (pair.Value == null)
            {
                target.Remove(pair.Key);
            }
            else
            {
                target[pair.Key] = pair.Value;
            }
        }
    }
}
