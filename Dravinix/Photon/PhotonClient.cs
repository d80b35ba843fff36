/*
 * Turns Photon's callback-driven connection and group lobby operations into tasks. Each call
 * creates or reuses a TaskCompletionSource kept in static state, and OnConnected, OnJoinedRoom or
 * OnAnswer completes it later. Group requests queue their completion source per operation code,
 * and answers complete them in arrival order, so requests of one code are matched to answers in
 * the order sent. Composite calls wait for the connection and then issue the request in a
 * continuation scheduled on the caller's synchronization context, so they must start on a thread
 * that has one. A failed or lost connection completes every pending request and room join.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using GameFramework;
using Photon.LoadBalancing.MasterServer.Group;
using GroupCode = Photon.LoadBalancing.MasterServer.Group.EventCode;

namespace Photon
{
    /// <summary>
    /// This client's requests to Photon, answered as tasks: connecting to a master server, the
    /// requests of the group lobby on that master, rejoining a room and raising room events.
    /// PhotonPlugin hands the answers in.
    /// </summary>
    public static class PhotonClient
    {
        private const string AppId = "Master";

        /// <summary>
        /// Non-null only while a connection attempt runs, and every caller during that time shares
        /// its task.
        /// </summary>
        private static TaskCompletionSource<bool> _connecting;
        private static TaskCompletionSource<bool> _joiningRoom;
        /// <summary>
        /// Set by ConnectToPhotonAndRejoinRoomAsync and applied by OnJoinedRoom only when the join
        /// succeeds.
        /// </summary>
        private static bool _messageQueueRunningInRoom = true;

        /// <summary>
        /// Group requests waiting for their answer, oldest first per request code.
        /// </summary>
        private static readonly Dictionary<byte, Queue<TaskCompletionSource<GroupResult>>> Pending = new Dictionary<byte, Queue<TaskCompletionSource<GroupResult>>>();

        public static Task<bool> ConnectToPhotonAsync(string address, int port)
        {
            // An existing connection answers at once without touching _connecting.
            if (PhotonNetwork.connected)
                return Task.FromResult(true);
            if (_connecting == null)
            {
                _connecting = new TaskCompletionSource<bool>();
                // If ConnectToMaster refuses to start, OnConnected(false) completes the task at
                // once with false and also fails pending requests and any room join.
                if (!PhotonNetwork.ConnectToMaster(address, port, AppId, GameConfig.Version))
                    OnConnected(false);
            }
            return _connecting.Task;
        }

        public static Task<GroupResult> ConnectToPhotonAndCreateGroupAsync(string address, int port, string scheduleUuid, byte maxPlayer,
            Dictionary<byte, object> groupProperties, Dictionary<byte, object> playProperties)
        {
            // Checked before connecting, so a client already in a group gets AlreadyInGroup and no
            // request is sent.
            if (PhotonPlugin.Group != null)
                return Task.FromResult(new GroupResult(GroupResultCode.AlreadyInGroup));
            // The parameter dictionary is built inside the continuation, so the lobby name and
            // user id are read only after connecting.
            return WhenConnected(address, port, () => Request(GroupCode.CreateGroup, new Dictionary<byte, object>
            {
                [ParameterKey.GroupId] = scheduleUuid,
                [ParameterKey.MaxPlayerCount] = maxPlayer,
                [ParameterKey.GroupLobbyName] = PhotonPlugin.GroupLobbyName,
                [ParameterKey.UserId] = Identifys.UserId,
                [ParameterKey.GroupProperties] = groupProperties,
                [ParameterKey.ActorProperties] = playProperties,
            }));
        }

        public static Task<GroupResult> ConnectToPhotonAndCreateGroupAndStartMatchAsync(string address, int port, string scheduleUuid, byte maxPlayer,
            Dictionary<byte, object> groupProperties, Dictionary<byte, object> playProperties)
        {
            // StartMatch is sent only if creation succeeded; otherwise the creation result is
            // passed on as it is. If creation faulted, reading t.Result rethrows.
            return ConnectToPhotonAndCreateGroupAsync(address, port, scheduleUuid, maxPlayer, groupProperties, playProperties)
                .ContinueWith(t => t.Result.Success ? StartMatchAsync() : t, TaskScheduler.FromCurrentSynchronizationContext()).Unwrap();
        }

        public static Task<GroupResult> ConnectToPhotonAndJoinGroupAsync(string address, int port, string groupId, Dictionary<byte, object> playProperties)
        {
            if (PhotonPlugin.Group != null)
                return Task.FromResult(new GroupResult(GroupResultCode.AlreadyInGroup));
            return WhenConnected(address, port, () => Request(GroupCode.JoinGroup, new Dictionary<byte, object>
            {
                [ParameterKey.GroupId] = groupId,
                [ParameterKey.GroupLobbyName] = PhotonPlugin.GroupLobbyName,
                [ParameterKey.UserId] = Identifys.UserId,
                [ParameterKey.ActorProperties] = playProperties,
            }));
        }

        /// <summary>
        /// Goes back into a battle room left unfinished. The message queue stays as given once in
        /// the room, so that a battle's messages wait for its scene.
        /// </summary>
        public static Task<bool> ConnectToPhotonAndRejoinRoomAsync(string address, int port, string roomName, bool isMessageQueueRunning)
        {
            return ConnectToPhotonAsync(address, port).ContinueWith(t =>
            {
                // Fails without trying when the connection failed, a rejoin is already pending, or
                // ReJoinRoom refuses to send, so only one rejoin runs at a time.
                if (!t.Result || _joiningRoom != null || !PhotonNetwork.ReJoinRoom(roomName))
                    return Task.FromResult(false);
                _messageQueueRunningInRoom = isMessageQueueRunning;
                _joiningRoom = new TaskCompletionSource<bool>();
                return _joiningRoom.Task;
            }, TaskScheduler.FromCurrentSynchronizationContext()).Unwrap();
        }

        public static Task<GroupResult> StartMatchAsync()
        {
            return Request(GroupCode.StartMatch, null);
        }

        public static Task<bool> ChangeOpinionAsync(bool ready)
        {
            // Reduced to success or failure, and the group result code is dropped.
            return Request(GroupCode.ChangeOpinion, new Dictionary<byte, object> { [ParameterKey.Opinion] = ready })
                .ContinueWith(t => t.Result.Success);
        }

        public static Task<bool> LeaveGroupAsync()
        {
            return Request(GroupCode.LeaveGroup, null).ContinueWith(t => t.Result.Success);
        }

        public static bool RaiseEvent(byte eventCode, object eventContent, bool sendReliable, RaiseEventOptions options)
        {
            MonoSingletonAC<PhotonClientHandler>.Inst.Dispatch();
            return PhotonNetwork.RaiseEvent(eventCode, eventContent, sendReliable, options);
        }

        /// <summary>
        /// Sends a request of the group lobby about this client's group; its answer is the event of
        /// the same code.
        /// </summary>
        internal static Task<GroupResult> Request(byte code, Dictionary<byte, object> parameters)
        {
            // A null argument becomes an empty dictionary so the group id can be added.
            parameters = parameters ?? new Dictionary<byte, object>();
            // The current group's id is added unless the caller already gave one.
            if (PhotonPlugin.Group != null && !parameters.ContainsKey(ParameterKey.GroupId))
                parameters[ParameterKey.GroupId] = PhotonPlugin.Group.Id;
            // When not connected or not sent, nothing is queued and the result is NotSent, so no
            // answer is awaited.
            if (!PhotonNetwork.connected || !PhotonNetwork.networkingPeer.OpCustom(code, parameters, true))
                return Task.FromResult(new GroupResult(GroupResultCode.NotSent));
            Queue<TaskCompletionSource<GroupResult>> queue;
            // One FIFO queue per code: with two StartMatch requests in flight, the first answer
            // completes the first request and the second answer the second.
            if (!Pending.TryGetValue(code, out queue))
                Pending[code] = queue = new Queue<TaskCompletionSource<GroupResult>>();
            var answer = new TaskCompletionSource<GroupResult>();
            queue.Enqueue(answer);
            return answer.Task;
        }

        internal static void OnAnswer(byte code, int resultCode)
        {
            Queue<TaskCompletionSource<GroupResult>> queue;
            // An answer with no waiting request is ignored.
            if (Pending.TryGetValue(code, out queue) && queue.Count > 0)
                queue.Dequeue().SetResult(new GroupResult(resultCode));
        }

        internal static void OnConnected(bool connected)
        {
            // Cleared before completing, so a continuation that calls ConnectToPhotonAsync again
            // starts a new attempt instead of getting the finished task.
            var connecting = _connecting;
            _connecting = null;
            if (connecting != null)
                connecting.SetResult(connected);
            if (connected)
                return;
            // Nothing sent before is answered any more.
            foreach (var queue in Pending.Values)
                while (queue.Count > 0)
                    queue.Dequeue().SetResult(new GroupResult(GroupResultCode.NotSent));
            // A failed connection also completes a pending rejoin with false.
            OnJoinedRoom(false);
        }

        internal static void OnJoinedRoom(bool joined)
        {
            var joining = _joiningRoom;
            _joiningRoom = null;
            if (joining == null)
                return;
            // A failed join leaves isMessageQueueRunning as it was.
            if (joined)
                PhotonNetwork.isMessageQueueRunning = _messageQueueRunningInRoom;
            joining.SetResult(joined);
        }

        private static Task<GroupResult> WhenConnected(string address, int port, System.Func<Task<GroupResult>> request)
        {
            return ConnectToPhotonAsync(address, port)
                .ContinueWith(t => t.Result ? request() : Task.FromResult(new GroupResult(GroupResultCode.NotSent)), TaskScheduler.FromCurrentSynchronizationContext()).Unwrap();
        }
    }
}
