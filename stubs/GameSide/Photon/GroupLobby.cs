// Stand-in for the game's group lobby, a plug-in of its Photon master server: the one local player's group, each request answered by the event of its code; a member whose connection ends leaves it; a started match is made at once with the group as it is, in a room named after the group, whose battle room it opens.
using System.Collections.Generic;
using ExitGames.Client.Photon;

namespace Photon.LoadBalancing.MasterServer.Group
{
    public static class GroupLobby
    {
        static string _groupId;
        static string _masterUserId;
        static byte _maxPlayerCount;
        static GroupState _state;
        static Dictionary<byte, object> _properties;
        static Dictionary<byte, object> _actor;
        static Hashtable _opinion;

        // Takes the group requests that PhotonNetwork's peer sends from now on.
        public static void Start()
        {
            PhotonNetwork.networkingPeer.ServerPlugin = Operate;
            // A member whose connection ends leaves its group; the group of one is gone with it.
            PhotonNetwork.networkingPeer.Disconnected = () => _groupId = null;
            BattleRoom.Listen();
        }

        public static void Stop()
        {
            PhotonNetwork.networkingPeer.ServerPlugin = null;
            PhotonNetwork.networkingPeer.Disconnected = null;
            BattleRoom.Stop();
            _groupId = null;
        }

        static bool Operate(byte code, Dictionary<byte, object> request)
        {
            object value;
            switch (code)
            {
                case EventCode.CreateGroup:
                    if (_groupId != null)
                        return Answer(code, GroupResultCode.AlreadyInGroup);
                    _groupId = (string)request[ParameterKey.GroupId];
                    _masterUserId = (string)request[ParameterKey.UserId];
                    _maxPlayerCount = (byte)request[ParameterKey.MaxPlayerCount];
                    _state = GroupState.Wating;
                    _properties = new Dictionary<byte, object>((Dictionary<byte, object>)request[ParameterKey.GroupProperties]);
                    _actor = new Dictionary<byte, object>((Dictionary<byte, object>)request[ParameterKey.ActorProperties]);
                    // The one member takes the first seat.
                    _actor[PlayerPropertiesKey.Pos] = 0;
                    _opinion = new Hashtable();
                    return Answer(code, GroupResultCode.Ok);
                case EventCode.JoinGroup:
                    return Answer(code, _groupId == null ? GroupResultCode.GroupNotExist : GroupResultCode.AlreadyInGroup);
                case EventCode.SubscribeGroupList:
                    PhotonNetwork.networkingPeer.ReceiveEvent(EventCode.GroupList, new Dictionary<byte, object> { [ParameterKey.LobbyGroupTables] = new Hashtable[0] });
                    return true;
            }
            if (_groupId == null)
                return Answer(code, GroupResultCode.GroupNotExist);
            switch (code)
            {
                case EventCode.UpdateGroup:
                    if (request.TryGetValue(ParameterKey.GroupProperties, out value))
                        foreach (var pair in (Dictionary<byte, object>)value)
                            _properties[pair.Key] = pair.Value;
                    if (request.TryGetValue(ParameterKey.ActorProperties, out value))
                        foreach (var pair in (Dictionary<byte, object>)value)
                            _actor[pair.Key] = pair.Value;
                    return Answer(code, GroupResultCode.Ok);
                case EventCode.ChangeOpinion:
                    _opinion[_masterUserId] = request[ParameterKey.Opinion];
                    return Answer(code, GroupResultCode.Ok);
                case EventCode.StartMatch:
                case EventCode.StartDirectly:
                    _state = GroupState.WaitingForOpponent;
                    Answer(code, GroupResultCode.Ok);
                    _state = GroupState.MatchDone;
                    Dictionary<byte, object> match = Content(GroupResultCode.Ok);
                    match[ParameterKey.RoomName] = _groupId;
                    BattleRoom.Open(_groupId, new[] { new Dictionary<byte, object>(_actor) }, new Dictionary<byte, object>(_properties));
                    PhotonNetwork.networkingPeer.ReceiveEvent(EventCode.MatchSuccess, match);
                    return true;
                case EventCode.CancelMatch:
                    _state = GroupState.Wating;
                    return Answer(code, GroupResultCode.Ok);
                case EventCode.ChatInGroup:
                    PhotonNetwork.networkingPeer.ReceiveEvent(code, new Dictionary<byte, object>
                    {
                        [ParameterKey.GroupId] = _groupId,
                        [ParameterKey.NickName] = request[ParameterKey.NickName],
                        [ParameterKey.ChatContent] = request[ParameterKey.ChatContent],
                    });
                    return true;
                case EventCode.LeaveGroup:
                    PhotonNetwork.networkingPeer.ReceiveEvent(code, new Dictionary<byte, object> { [ParameterKey.GroupId] = _groupId, [ParameterKey.UserId] = _masterUserId });
                    _groupId = null;
                    return true;
            }
            return false;
        }

        // The group as its events tell it, with the result of the request answered.
        static Dictionary<byte, object> Content(int resultCode)
        {
            var content = new Dictionary<byte, object> { [ParameterKey.ResultCode] = resultCode };
            if (_groupId != null)
            {
                content[ParameterKey.GroupId] = _groupId;
                content[ParameterKey.MasterUserId] = _masterUserId;
                content[ParameterKey.MaxPlayerCount] = _maxPlayerCount;
                content[ParameterKey.GroupState] = (byte)_state;
                content[ParameterKey.GroupProperties] = new Dictionary<byte, object>(_properties);
                content[ParameterKey.ActorProperties] = new[] { new Dictionary<byte, object>(_actor) };
                var opinion = new Hashtable();
                foreach (var pair in _opinion)
                    opinion[pair.Key] = pair.Value;
                content[ParameterKey.Opinion] = opinion;
            }
            return content;
        }

        static bool Answer(byte code, int resultCode)
        {
            PhotonNetwork.networkingPeer.ReceiveEvent(code, Content(resultCode));
            return true;
        }
    }
}
