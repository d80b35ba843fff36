/*
 * A Unity component that outlives scene loads and owns the client's group-lobby state in static
 * fields, so every caller shares one Group and one DisplayGroupList. Outgoing changes go to
 * PhotonClient.Request as a GroupCode with a parameter dictionary. The server answers with an
 * event of the same code, which OnEvent routes: battle-room codes go to OnRoomEvent, and the
 * others update Group or the list, raise the matching event, and then report the result to
 * PhotonClient.OnAnswer. A MatchSuccess event saves the room for a rejoin and calls
 * JoinOrCreateRoom, whose _roomToCreate lets the join-failed callback create the room instead.
 * Photon's connection and room callbacks are passed on to PhotonClient and to the static events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dravinix;
using UnityEngine;
using Photon.LoadBalancing.MasterServer.Group;
using GroupCode = Photon.LoadBalancing.MasterServer.Group.EventCode;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Photon
{
    /// <summary>
    /// Photon on this client: keeps the player's group of the group lobby and the lobby's group
    /// list from the group events, changes the group through PhotonClient, remembers the battle room
    /// for a rejoin, and passes Photon's callbacks on as events. One lives across logins.
    /// </summary>
    public class PhotonPlugin : MonoBehaviour
    {
        /// <summary>
        /// Sent with SubscribeGroupList to name the lobby whose group list this client follows.
        /// </summary>
        public const string GroupLobbyName = "GroupLobby";
        /// <summary>
        /// PlayerPrefs key whose value is "host|port|room". EnterMatchRoom writes it,
        /// HasUnfinishedBattle parses it, and ClearLastPhotonRoom removes it.
        /// </summary>
        private const string LastPhotonRoomKey = "LastPhotonRoom";

        /// <summary>
        /// The group this client is in, null outside one.
        /// </summary>
        public static JoinedGroup Group { get; private set; }

        /// <summary>
        /// The open groups of the lobby, newest first.
        /// </summary>
        public static List<DisplayGroup> DisplayGroupList = new List<DisplayGroup>();

        /// <summary>
        /// Raised with the sender's nickname and the chat text, both taken from the echoed
        /// ChatInGroup event.
        /// </summary>
        public static event Action<string, string> OnChatEvent;
        public static event Action OnGroupUpdateEvent;
        public static event Action OnGroupListUpdateEvent;
        public static event Action OnLeaveGroupEvent;
        public static event Action OnDisconnectedFromPhotonEvent;
        public static event Action OnJoinedRoomEvent;
        public static event Action OnLeftRoomEvent;
        /// <summary>
        /// Both failure events pass Photon's codeAndMsg array on unchanged; its first element is
        /// the error code as a short.
        /// </summary>
        public static event Action<object[]> OnPhotonJoinRoomFailedEvent;
        public static event Action<object[]> OnPhotonCreateRoomFailedEvent;

        /// <summary>
        /// Non-null only between JoinOrCreateRoom and that join's result, which marks the join as a
        /// match join. OnJoinedRoom and OnPhotonJoinRoomFailed both reset it.
        /// </summary>
        private static string _roomToCreate;

        /// <summary>
        /// EnterMatchRoom splits this on ':' and takes the first part as the host and the last part
        /// as the port.
        /// </summary>
        public static string MasterServerAddress
        {
            get { return PhotonNetwork.ServerAddress; }
        }

        private void Awake()
        {
            // Keeps the object alive across scene changes, so group events keep arriving during
            // battle loading.
            DontDestroyOnLoad(gameObject);
            // OnEvent is static; this subscription is paired with the removal in OnDestroy.
            PhotonNetwork.OnEventCall += OnEvent;
        }

        private void OnDestroy()
        {
            PhotonNetwork.OnEventCall -= OnEvent;
        }

        public void SetAuth()
        {
            // Photon sends these authentication values when it connects, so this must run before
            // connecting for the server to see this user id.
            PhotonNetwork.AuthValues = new AuthenticationValues(Identifys.UserId);
        }

        public static bool IsMasterUser()
        {
            // False outside a group, because Group is null then.
            return Group != null && Group.MasterUserId == Identifys.UserId;
        }

        public static void ChangeGameMode(GameMode gameMode)
        {
            // Group-wide settings are sent under GroupProperties. The mode goes as an int and the
            // terrain as a byte, matching the conversions JoinedGroup's getters apply when reading
            // them back.
            ChangeGroupProperties(new Dictionary<byte, object> { [GroupPropertiesKey.GameMode] = (int)gameMode });
        }

        public static void ChangeGameTime(int gameTime)
        {
            ChangeGroupProperties(new Dictionary<byte, object> { [GroupPropertiesKey.GameTime] = gameTime });
        }

        public static void ChangeTerrain(TerrainName terrainName)
        {
            ChangeGroupProperties(new Dictionary<byte, object> { [GroupPropertiesKey.Terrain] = (byte)terrainName });
        }

        public static void ChangeGameTimeAndTerrain(int gameTime, TerrainName terrainName)
        {
            // Both keys go in one request, so the server gets a single UpdateGroup carrying both
            // changes.
            ChangeGroupProperties(new Dictionary<byte, object> { [GroupPropertiesKey.GameTime] = gameTime, [GroupPropertiesKey.Terrain] = (byte)terrainName });
        }

        /// <summary>
        /// The planes the player brings, with their coats and the match factors they give in the mode.
        /// </summary>
        public static void ChangePlanes(int[] planeIds, GameMode gameMode)
        {
            // Planes and PlaneCoat are parallel arrays: the coat at index i belongs to the plane
            // at index i.
            var properties = new Dictionary<byte, object>
            {
                [PlayerPropertiesKey.Planes] = planeIds,
                [PlayerPropertiesKey.PlaneCoat] = planeIds.Select(id => ProfileMgr.CoatProfile.GetActiveCoat(id)).ToArray(),
            };
            // SetMatchFactor receives the same dictionary before it is sent, so whatever it adds
            // goes out in this one request.
            PhotonHelper.SetMatchFactor(properties, planeIds.ToList(), gameMode);
            ChangeActorProperties(properties);
        }

        public static void ChangeWeapons(string weaponInfo, int missileId, int cannonId, int decoyId, int missileGrId)
        {
            // ChangeActorProperties adds the user id to this dictionary before sending it.
            ChangeActorProperties(new Dictionary<byte, object>
            {
                [PlayerPropertiesKey.WeaponInfoList] = weaponInfo,
                [PlayerPropertiesKey.SelectCoatId] = missileId,
                [PlayerPropertiesKey.SelectGrCoatId] = missileGrId,
                [PlayerPropertiesKey.SelectCannonCoatId] = cannonId,
                [PlayerPropertiesKey.SelectDecoyCoatId] = decoyId,
            });
        }

        public static void ChatInGroup(string text)
        {
            // The nickname travels with the text because the server echoes both back as a
            // ChatInGroup event, and OnEvent hands them to OnChatEvent.
            PhotonClient.Request(GroupCode.ChatInGroup, new Dictionary<byte, object>
            {
                [ParameterKey.NickName] = Singleton<UserProfile>.Inst.UserAlias,
                [ParameterKey.ChatContent] = text,
            });
        }

        public static void StartDirectly()
        {
            // Requests without parameters; their outcome arrives only as the event of the same
            // code handled in OnEvent.
            PhotonClient.Request(GroupCode.StartDirectly, null);
        }

        public static void CancelMatch()
        {
            PhotonClient.Request(GroupCode.CancelMatch, null);
        }

        public static void LeaveGroup()
        {
            // Group is not cleared here; SetLeftGroup runs when the LeaveGroup event comes back
            // for this user.
            PhotonClient.Request(GroupCode.LeaveGroup, null);
        }

        public static void SubscribeGroupList(bool subscribe)
        {
            // After subscribing, GroupList events replace DisplayGroupList and GroupListUpdate
            // events merge into it.
            PhotonClient.Request(GroupCode.SubscribeGroupList, new Dictionary<byte, object>
            {
                [ParameterKey.Subscribe] = subscribe,
                [ParameterKey.GroupLobbyName] = GroupLobbyName,
            });
        }

        public static void RemoveDisplayGroup(string groupId)
        {
            // Only a local edit with no request to the server. The update event fires even if no
            // group matched.
            DisplayGroupList.RemoveAll(g => g.GroupId == groupId);
            if (OnGroupListUpdateEvent != null)
                OnGroupListUpdateEvent();
        }

        /// <summary>
        /// The battle room this client was last in and has not finished: its server and name.
        /// </summary>
        public static bool HasUnfinishedBattle(out string ip, out int port, out string roomName)
        {
            // Only a value with exactly three parts, such as "a|7|b", counts. It yields ip "a",
            // port 7 and roomName "b", and returns true.
            string[] room = PlayerPrefs.GetString(LastPhotonRoomKey).Split('|');
            ip = room[0];
            roomName = room.Length == 3 ? room[2] : null;
            // The non-short-circuit & makes TryParse run on every path, so port is always
            // assigned. Any part count other than three gives port 0 and a false result.
            return room.Length == 3 & int.TryParse(room.Length == 3 ? room[1] : null, out port);
        }

        public static void ClearLastPhotonRoom()
        {
            // Removes the stored room that HasUnfinishedBattle reads.
            PlayerPrefs.DeleteKey(LastPhotonRoomKey);
        }

        /// <summary>
        /// Goes into the room of a match; the first member to come makes it.
        /// </summary>
        public static void JoinOrCreateRoom(string roomName)
        {
            // Set before JoinRoom so that a "game does not exist" failure for this join turns into
            // CreateRoom in OnPhotonJoinRoomFailed.
            _roomToCreate = roomName;
            PhotonNetwork.JoinRoom(roomName);
        }

        private static void ChangeGroupProperties(Dictionary<byte, object> properties)
        {
            // JoinedGroup.Update merges these keys one by one into Properties, so keys that are
            // not sent keep their old values.
            PhotonClient.Request(GroupCode.UpdateGroup, new Dictionary<byte, object> { [ParameterKey.GroupProperties] = properties });
        }

        private static void ChangeActorProperties(Dictionary<byte, object> properties)
        {
            // Writes into the caller's dictionary. AllReady later reads this UserId from each
            // member's properties.
            properties[PlayerPropertiesKey.UserId] = Identifys.UserId;
            PhotonClient.Request(GroupCode.UpdateGroup, new Dictionary<byte, object> { [ParameterKey.ActorProperties] = properties });
        }

        /// <summary>
        /// A group event answers this client's request of the same code (its ResultCode) and tells
        /// the group's or the lobby's new state.
        /// </summary>
        private static void OnEvent(byte code, Dictionary<byte, object> content, int senderId)
        {
            // Codes below StartGame belong to the battle room. They return early, so they skip the
            // null check and PhotonClient.OnAnswer.
            if (code < GroupCode.StartGame)
            {
                OnRoomEvent(code, content);
                return;
            }
            // A group event without content is dropped, and no answer is reported for it.
            if (content == null)
                return;
            object value;
            // An event with no ResultCode counts as Ok.
            int resultCode = content.TryGetValue(ParameterKey.ResultCode, out value) ? Convert.ToInt32(value) : GroupResultCode.Ok;
            // On a failure code neither Group nor the list changes, but PhotonClient.OnAnswer
            // below still gets the code.
            if (resultCode == GroupResultCode.Ok)
            {
                switch (code)
                {
                    case GroupCode.GroupList:
                    case GroupCode.GroupListUpdate:
                        // GroupList carries the whole list and clears it first; GroupListUpdate
                        // carries only the groups that changed.
                        UpdateDisplayGroups(code == GroupCode.GroupList, content);
                        break;
                    case GroupCode.ChatInGroup:
                        if (OnChatEvent != null)
                            OnChatEvent((string)content[ParameterKey.NickName], (string)content[ParameterKey.ChatContent]);
                        break;
                    case GroupCode.LeaveGroup:
                    case GroupCode.RemovePlayer:
                    case GroupCode.RemoveGroup:
                        // RemoveGroup always ends this client's membership. For LeaveGroup and
                        // RemovePlayer, only a missing UserId or this user's own id does. For
                        // example, another member's id means someone else left, and the event's
                        // remaining group state is applied instead.
                        if (code == GroupCode.RemoveGroup || !content.TryGetValue(ParameterKey.UserId, out value) || (string)value == Identifys.UserId)
                            SetLeftGroup();
                        else
                            UpdateGroup(content);
                        break;
                    case GroupCode.MatchSuccess:
                        UpdateGroup(content);
                        // RoomName is read with the indexer, so a MatchSuccess event must carry
                        // it.
                        EnterMatchRoom((string)content[ParameterKey.RoomName]);
                        break;
                    default:
                        // Every other group code carries the group's current state.
                        UpdateGroup(content);
                        break;
                }
            }
            // Runs for every group event that has content, whether it succeeded or failed.
            PhotonClient.OnAnswer(code, resultCode);
        }

        /// <summary>
        /// The battle room's events go on to the room and its battlefield: the battle to load (each
        /// actor's and the group's properties), the units that join it, and its end (the result
        /// report, and whether a player left early).
        /// </summary>
        private static void OnRoomEvent(byte code, Dictionary<byte, object> content)
        {
            switch (code)
            {
                case EventCode.StartLoadBattlefield:
                    // The whole content goes on, since it holds each actor's and the group's
                    // properties.
                    MonoSingletonAC<GameRoomMgr>.Inst.LoadBattlefield(content);
                    break;
                case EventCode.UnitJoinBattlefield:
                    if (MonoSingleton<BattlefieldMgr>.Exist())
                        MonoSingleton<BattlefieldMgr>.Inst.UnitJoinedBattlefield((Dictionary<byte, object>[])content[0]);
                    break;
                case EventCode.GameOver:
                    var room = MonoSingletonAC<GameRoomMgr>.Inst;
                    // CloseGame is a coroutine, so it runs on the room manager's MonoBehaviour.
                    // content[0] is the result report and content[1] the early-leave flag.
                    room.StartCoroutine(room.CloseGame((string)content[0], (bool)content[1]));
                    break;
            }
        }

        private static void UpdateGroup(Dictionary<byte, object> content)
        {
            // Events without a GroupId leave Group untouched.
            if (!content.ContainsKey(ParameterKey.GroupId))
                return;
            // The first event with a GroupId creates Group; this is how joining a group shows up
            // locally.
            if (Group == null)
                Group = new JoinedGroup();
            Group.Update(content);
            if (OnGroupUpdateEvent != null)
                OnGroupUpdateEvent();
        }

        private static void SetLeftGroup()
        {
            // Returning early when there is no group keeps OnLeaveGroupEvent from firing twice,
            // for example on a disconnect right after leaving.
            if (Group == null)
                return;
            Group = null;
            if (OnLeaveGroupEvent != null)
                OnLeaveGroupEvent();
        }

        private static void UpdateDisplayGroups(bool wholeList, Dictionary<byte, object> content)
        {
            // A whole list starts from empty; an update keeps every group it does not mention.
            if (wholeList)
                DisplayGroupList.Clear();
            object value;
            if (content.TryGetValue(ParameterKey.LobbyGroupTables, out value))
            {
                foreach (Hashtable table in (Hashtable[])value)
                {
                    var group = new DisplayGroup(table);
                    // The old entry with the same id is always removed first, so an update
                    // replaces it. A group that fails the test below disappears; for example, 4
                    // players of 4, or 0 players, means it is not added back.
                    DisplayGroupList.RemoveAll(g => g.GroupId == group.GroupId);
                    // A group that closed or filled up leaves the list.
                    if (group.PlayerCount > 0 && group.PlayerCount < group.MaxPlayerCount)
                        DisplayGroupList.Add(group);
                }
            }
            // Descending by CreateAt, so the newest group comes first. The list is sorted again
            // after every change.
            DisplayGroupList.Sort((a, b) => b.CreateAt.CompareTo(a.CreateAt));
            if (OnGroupListUpdateEvent != null)
                OnGroupListUpdateEvent();
        }

        /// <summary>
        /// Remembers the room for a rejoin after a crash; the battle's messages wait for its scene.
        /// </summary>
        private static void EnterMatchRoom(string roomName)
        {
            // For "h:5055", address[0] is "h" and the last part is "5055", which stores
            // "h|5055|room". Without a ':', both parts are the whole address.
            string[] address = MasterServerAddress.Split(':');
            // Saved before the join starts, so a crash during joining or loading still leaves the
            // room on record.
            PlayerPrefs.SetString(LastPhotonRoomKey, address[0] + "|" + address[address.Length - 1] + "|" + roomName);
            JoinOrCreateRoom(roomName);
        }

        private void OnConnectedToMaster()
        {
            // Reaching the master server and joining a lobby both count as connected for
            // PhotonClient.
            PhotonClient.OnConnected(true);
        }

        private void OnJoinedLobby()
        {
            PhotonClient.OnConnected(true);
        }

        private void OnDisconnectedFromPhoton()
        {
            // PhotonClient learns of the loss first. Then the group is dropped, which fires
            // OnLeaveGroupEvent if this client was in one, and the disconnect event is raised
            // last.
            PhotonClient.OnConnected(false);
            SetLeftGroup();
            if (OnDisconnectedFromPhotonEvent != null)
                OnDisconnectedFromPhotonEvent();
        }

        private void OnJoinedRoom()
        {
            // Cleared so that a later, unrelated join failure does not try to create this room.
            _roomToCreate = null;
            PhotonClient.OnJoinedRoom(true);
            if (OnJoinedRoomEvent != null)
                OnJoinedRoomEvent();
            // An offline room holds its battle itself (PhotonHelper.OfflineMode).
            if (PhotonNetwork.offlineMode && PhotonNetwork.room.customProperties.ContainsKey("OfflineData"))
                MonoSingletonAC<GameRoomMgr>.Inst.LoadBattlefield((Dictionary<byte, object>)PhotonNetwork.room.customProperties["OfflineData"]);
        }

        private void OnLeftRoom()
        {
            if (OnLeftRoomEvent != null)
                OnLeftRoomEvent();
        }

        /// <summary>
        /// A match room not made yet is made here; any other failure goes on to the listeners.
        /// </summary>
        private void OnPhotonJoinRoomFailed(object[] codeAndMsg)
        {
            const short gameDoesNotExist = 32758;
            // codeAndMsg[0] must be a boxed short for this cast. Only a join started by
            // JoinOrCreateRoom gets the create fallback.
            if (_roomToCreate != null && (short)codeAndMsg[0] == gameDoesNotExist)
            {
                // The room holds as many players as the group allows, or 0 when there is no group.
                var options = new RoomOptions { MaxPlayers = (byte)(Group != null ? Group.MaxPlayerCount : 0) };
                PhotonNetwork.CreateRoom(_roomToCreate, options, null);
                // Cleared right after the create call, so a create failure goes only to
                // OnPhotonCreateRoomFailed and is not tried again.
                _roomToCreate = null;
                return;
            }
            _roomToCreate = null;
            // Every other failure ends the join: PhotonClient is told, and listeners get the raw
            // code and message.
            PhotonClient.OnJoinedRoom(false);
            if (OnPhotonJoinRoomFailedEvent != null)
                OnPhotonJoinRoomFailedEvent(codeAndMsg);
        }

        private void OnPhotonCreateRoomFailed(object[] codeAndMsg)
        {
            // Forwards Photon's code and message array unchanged.
            if (OnPhotonCreateRoomFailedEvent != null)
                OnPhotonCreateRoomFailedEvent(codeAndMsg);
        }

        /// <summary>
        /// The group this client is in, as the group events last told it.
        /// </summary>
        public class JoinedGroup
        {
            /// <summary>
            /// Id is overwritten on every Update. The other fields change only when their key is
            /// present in the event.
            /// </summary>
            public string Id;
            public string MasterUserId;
            public int MaxPlayerCount;
            public GroupState State;
            /// <summary>
            /// Merged key by key and never cleared, so a setting stays until the server sends a new
            /// value for it.
            /// </summary>
            public Dictionary<byte, object> Properties = new Dictionary<byte, object>();
            /// <summary>
            /// Replaced as a whole, with one dictionary per member, each carrying that member's
            /// UserId.
            /// </summary>
            public Dictionary<byte, object>[] ActorsProperties;
            /// <summary>
            /// Whether each member (by user id) is ready.
            /// </summary>
            public Hashtable Opinion = new Hashtable();

            public GameMode GameMode
            {
                // GetProperty gives 0 for a missing key, so an unset mode, time or terrain reads
                // as value 0.
                get { return (GameMode)Convert.ToInt32(GetProperty(GroupPropertiesKey.GameMode)); }
            }

            public int GameTime
            {
                get { return Convert.ToInt32(GetProperty(GroupPropertiesKey.GameTime)); }
            }

            public TerrainName TerrainName
            {
                get { return (TerrainName)Convert.ToByte(GetProperty(GroupPropertiesKey.Terrain)); }
            }

            public int PlayerCount
            {
                // 0 until an event has brought the members' properties.
                get { return ActorsProperties == null ? 0 : ActorsProperties.Length; }
            }

            public bool IsMatching
            {
                get { return State == GroupState.WaitingForTeammate || State == GroupState.WaitingForOpponent; }
            }

            public bool MatchSuccess
            {
                get { return State == GroupState.MatchDone; }
            }

            public bool IsReady(string userId)
            {
                object ready;
                // A member with no entry counts as not ready; a present value must be a bool.
                return Opinion.TryGetValue(userId, out ready) && (bool)ready;
            }

            /// <summary>
            /// Every member but the master is ready.
            /// </summary>
            public bool AllReady()
            {
                // The master is skipped and no members means true. For example, master A, ready B
                // and unready C gives false.
                return ActorsProperties == null || ActorsProperties.All(a =>
                {
                    var userId = (string)a[PlayerPropertiesKey.UserId];
                    return userId == MasterUserId || IsReady(userId);
                });
            }

            private object GetProperty(byte key)
            {
                object value;
                return Properties.TryGetValue(key, out value) ? value : 0;
            }

            internal void Update(Dictionary<byte, object> content)
            {
                object value;
                // Read with the indexer; UpdateGroup calls this only when GroupId is present.
                Id = (string)content[ParameterKey.GroupId];
                if (content.TryGetValue(ParameterKey.MasterUserId, out value))
                    MasterUserId = (string)value;
                if (content.TryGetValue(ParameterKey.MaxPlayerCount, out value))
                    MaxPlayerCount = Convert.ToInt32(value);
                if (content.TryGetValue(ParameterKey.GroupState, out value))
                    State = (GroupState)Convert.ToByte(value);
                if (content.TryGetValue(ParameterKey.GroupProperties, out value))
                    foreach (var pair in (Dictionary<byte, object>)value)
                        Properties[pair.Key] = pair.Value;
                if (content.TryGetValue(ParameterKey.ActorProperties, out value))
                    ActorsProperties = (Dictionary<byte, object>[])value;
                if (content.TryGetValue(ParameterKey.Opinion, out value))
                    Opinion = (Hashtable)value;
            }
        }

        /// <summary>
        /// An open group of the lobby list, shown by its creator.
        /// </summary>
        public class DisplayGroup
        {
            public string GroupId;
            public GameMode GameMode;
            public string GameMsg;
            public int PlayerCount;
            public int MaxPlayerCount;
            /// <summary>
            /// When it was made (its display position), in milliseconds since 0001-01-01 UTC.
            /// </summary>
            public long CreateAt;
            public int CreatId;
            public string CreatorName;
            public string CreatorAvatar;
            public string CreatorTeamName;
            public string CreatorTeamAvatar;
            public bool IsVip;

            /// <summary>
            /// table holds the group's keys and, under ActorProperties, its master's.
            /// </summary>
            public DisplayGroup(Hashtable table)
            {
                GroupId = (string)table[ParameterKey.GroupId];
                GameMode = (GameMode)Convert.ToInt32(table[ParameterKey.GameMode]);
                // The description is null when the table holds no string under GroupDesc.
                GameMsg = table[ParameterKey.GroupDesc] as string;
                PlayerCount = Convert.ToInt32(table[ParameterKey.GroupPlayerCount]);
                MaxPlayerCount = Convert.ToInt32(table[ParameterKey.MaxPlayerCount]);
                // Sort key for DisplayGroupList, newest first.
                CreateAt = Convert.ToInt64(table[ParameterKey.DisplayPosition]);
                // Without a creator dictionary, every creator field below keeps its default: 0,
                // null or false.
                var creator = table[ParameterKey.ActorProperties] as Dictionary<byte, object> ?? new Dictionary<byte, object>();
                object value;
                CreatId = creator.TryGetValue(PlayerPropertiesKey.UserUid, out value) ? Convert.ToInt32(value) : 0;
                CreatorName = creator.TryGetValue(PlayerPropertiesKey.UserName, out value) ? (string)value : null;
                CreatorAvatar = creator.TryGetValue(PlayerPropertiesKey.UserAvatar, out value) ? (string)value : null;
                CreatorTeamName = creator.TryGetValue(PlayerPropertiesKey.TeamName, out value) ? (string)value : null;
                CreatorTeamAvatar = creator.TryGetValue(PlayerPropertiesKey.TeamAvatar, out value) ? (string)value : null;
                // This key comes from CloudMsgKey, which shares its numbering with
                // PlayerPropertiesKey. It is true only when present and true.
                IsVip = creator.TryGetValue(CloudMsgKey.IsVip, out value) && (bool)value;
            }
        }
    }
}
