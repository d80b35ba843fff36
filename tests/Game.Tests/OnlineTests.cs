using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Photon;
using Photon.LoadBalancing.MasterServer.Group;
using UnityEngine;
using Xunit;
using GroupCode = Photon.LoadBalancing.MasterServer.Group.EventCode;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    // The online side: Photon connect and match rooms, RPCs, chat, store and ads.
    [Collection("Engine")]
    public class OnlineTests
    {
        // Runs frames until the task has ended (its continuations run on the thread pool).
        static T Await<T>(Task<T> task)
        {
            for (int i = 0; i < 300 && !task.IsCompleted; i++) { EngineLoop.RunFrame(); Thread.Sleep(2); }
            return task.Result;
        }

        static PhotonPlugin StartPhoton()
        {
            PlayerPrefs.DeleteAll();
            PhotonNetwork.isMessageQueueRunning = true;
            PhotonNetwork.autoJoinLobby = true;
            PhotonNetwork.SendMonoMessageTargets = null;
            Identifys.UserId = "u1";
            var plugin = new GameObject("PhotonPlugin").AddComponent<PhotonPlugin>();
            plugin.SetAuth();
            return plugin;
        }

        static void StopPhoton(PhotonPlugin plugin)
        {
            PhotonNetwork.isMessageQueueRunning = true;
            PhotonNetwork.Disconnect();
            EngineLoop.RunFrames(2);
            Object.DestroyImmediate(plugin.gameObject);
            PlayerPrefs.DeleteAll();
        }

        static void GroupEvent(byte code, params (byte key, object value)[] content)
        {
            var dict = new Dictionary<byte, object>();
            foreach (var (key, value) in content) dict[key] = value;
            PhotonNetwork.OnEventCall(code, dict, 0);
            EngineLoop.RunFrames(3);
        }

        static void EnterMatchRoom(string room)
        {
            Assert.True(Await(PhotonClient.ConnectToPhotonAsync("127.0.0.1", 5055)));
            GroupEvent(GroupCode.MatchSuccess, (ParameterKey.GroupId, "g1"), (ParameterKey.MasterUserId, "u1"),
                (ParameterKey.MaxPlayerCount, 4), (ParameterKey.GroupState, (byte)GroupState.MatchDone), (ParameterKey.RoomName, room));
        }

        // Matchmaking: once connected, the group lobby's MatchSuccess puts the player into the match
        // room (the first member makes it, sized for the group) and remembers it for a rejoin.
        [Fact]
        public void MatchSuccessTakesThePlayerIntoTheMatchRoom()
        {
            PhotonPlugin plugin = StartPhoton();
            int joined = 0;
            Action onJoined = () => joined++;
            PhotonPlugin.OnJoinedRoomEvent += onJoined;
            EnterMatchRoom("TC.match");
            PhotonPlugin.OnJoinedRoomEvent -= onJoined;

            Assert.Equal(1, joined);
            Assert.True(PhotonPlugin.Group.MatchSuccess && PhotonPlugin.IsMasterUser());
            Assert.Equal("TC.match", PhotonNetwork.room.name);
            Assert.Equal(4, PhotonNetwork.room.maxPlayers);
            Assert.Contains(PhotonNetwork.player, PhotonNetwork.playerList);
            Assert.True(PhotonPlugin.HasUnfinishedBattle(out string ip, out int port, out string room));
            Assert.Equal(("127.0.0.1", 5055, "TC.match"), (ip, port, room));
            StopPhoton(plugin);
        }

        // Disconnect handling: a dropped connection leaves the group; the next login rejoins the
        // unfinished battle room as the same player, and its messages wait for the terrain scene.
        [Fact]
        public void DroppedPlayerRejoinsTheBattleRoomAfterItsTerrainLoads()
        {
            PhotonPlugin plugin = StartPhoton();
            EnterMatchRoom("TC.rejoin");
            int actor = PhotonNetwork.player.ID, dropped = 0;
            Action onDropped = () => dropped++;
            PhotonPlugin.OnDisconnectedFromPhotonEvent += onDropped;
            PhotonNetwork.Disconnect();
            EngineLoop.RunFrames(2);
            PhotonPlugin.OnDisconnectedFromPhotonEvent -= onDropped;
            Assert.Equal(1, dropped);
            Assert.Null(PhotonPlugin.Group);

            GameRoomMgr roomMgr = MonoSingletonAC<GameRoomMgr>.Inst;
            roomMgr.TerrainName = Dravinix.TerrainName.XS;
            Assert.True(PhotonPlugin.HasUnfinishedBattle(out string ip, out int port, out string room));
            Assert.True(Await(PhotonClient.ConnectToPhotonAndRejoinRoomAsync(ip, port, room, false)));
            Assert.Equal(actor, PhotonNetwork.player.ID);
            Assert.False(PhotonNetwork.isMessageQueueRunning);
            EngineLoop.RegisterScene("XS", () => { });
            UnityEngine.SceneManagement.SceneManager.LoadScene("XS", UnityEngine.SceneManagement.LoadSceneMode.Additive);
            EngineLoop.RunFrame();
            Assert.True(PhotonNetwork.isMessageQueueRunning);

            // A room that is gone is not rejoined.
            PhotonNetwork.Disconnect();
            EngineLoop.RunFrames(2);
            Assert.False(Await(PhotonClient.ConnectToPhotonAndRejoinRoomAsync(ip, port, "TC.gone", false)));
            UnityEngine.SceneManagement.SceneManager.UnloadSceneAsync("XS");
            Object.DestroyImmediate(roomMgr.gameObject);
            StopPhoton(plugin);
        }

        static ExitGames.Client.Photon.Hashtable LobbyGroup(string id, int players, long createdAt)
        {
            return new ExitGames.Client.Photon.Hashtable { [ParameterKey.GroupId] = id, [ParameterKey.GroupPlayerCount] = players,
                [ParameterKey.MaxPlayerCount] = 4, [ParameterKey.DisplayPosition] = createdAt };
        }

        // The group lobby's events: the list shows open groups newest first and drops one that
        // fills up; a refused join changes nothing; in a group no other is joined; leaving ends it.
        [Fact]
        public void GroupLobbyEventsKeepGroupAndListCurrent()
        {
            PhotonPlugin plugin = StartPhoton();
            Assert.True(Await(PhotonClient.ConnectToPhotonAsync("127.0.0.1", 5055)));
            GroupEvent(GroupCode.GroupList, (ParameterKey.LobbyGroupTables, new[] { LobbyGroup("a", 1, 100), LobbyGroup("full", 4, 300), LobbyGroup("c", 2, 200) }));
            Assert.Equal(new[] { "c", "a" }, PhotonPlugin.DisplayGroupList.ConvertAll(g => g.GroupId));
            GroupEvent(GroupCode.GroupListUpdate, (ParameterKey.LobbyGroupTables, new[] { LobbyGroup("c", 4, 200) }));
            Assert.Equal(new[] { "a" }, PhotonPlugin.DisplayGroupList.ConvertAll(g => g.GroupId));

            GroupEvent(GroupCode.JoinGroup, (ParameterKey.ResultCode, GroupResultCode.GroupIsFull), (ParameterKey.GroupId, "a"));
            Assert.Null(PhotonPlugin.Group);
            GroupEvent(GroupCode.JoinGroup, (ParameterKey.GroupId, "a"), (ParameterKey.MasterUserId, "u2"));
            Assert.Equal("a", PhotonPlugin.Group.Id);
            Assert.False(PhotonPlugin.IsMasterUser());
            Assert.Equal(GroupResultCode.AlreadyInGroup, Await(PhotonClient.ConnectToPhotonAndJoinGroupAsync("127.0.0.1", 5055, "c", null)).Code);
            GroupEvent(GroupCode.LeaveGroup, (ParameterKey.GroupId, "a"), (ParameterKey.UserId, "u1"));
            Assert.Null(PhotonPlugin.Group);
            StopPhoton(plugin);
        }

        // RPC: in the versus room the master kicks out a robot; every player in a camp hears it by
        // RPC, whose [RPC] method takes the new camps and robots and tells the room page.
        [Fact]
        public void RobotKickOutReachesThePlayersByRpc()
        {
            PhotonNetwork.isMessageQueueRunning = true;
            Assert.True(PhotonNetwork.ConnectToMaster("127.0.0.1", 5055, "app", "1"));
            EngineLoop.RunFrames(2);
            PhotonNetwork.CreateRoom("TC.versus", new RoomOptions { MaxPlayers = 2 }, null);
            EngineLoop.RunFrames(2);
            PhotonMatchingManager mgr = MonoSingleton<PhotonMatchingManager>.inst;
            PhotonDataMgr data = MonoBehaviourSingleton<PhotonDataMgr>.inst;
            mgr.Reset();
            data.AllocateCamp(PhotonNetwork.player.ID.ToString());
            data.AddVirtualPlayerInfo(new PlayerInfo { photonId = "Robot_1" });
            Assert.Equal(Camps.Red, data.AllocateCamp("Robot_1"));
            PhotonNetwork.room.open = false;

            int updates = 0;
            Messegers.Callback onUpdate = () => updates++;
            Messenger.AddListener("PlayerInfoUpdate", onUpdate);
            mgr.KickOutVirtualPlayer("Robot_1");
            Messenger.RemoveListener("PlayerInfoUpdate", onUpdate);

            Assert.Equal(1, updates);
            Assert.False(data.IsVirtualPlayer("Robot_1"));
            Assert.Equal(1, data.GetAllCampsCount());
            Assert.True(PhotonNetwork.room.open);
            // A robot refused while the room was full does not keep the next one out.
            data.AddVirtualPlayerInfo(new PlayerInfo { photonId = "Robot_2" });
            data.AllocateCamp("Robot_2");
            var requestJoin = typeof(PhotonMatchingManager).GetMethod("OnRequestJoinRoom", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            requestJoin.Invoke(mgr, new object[] { null, new PlayerInfo { photonId = "Robot_3" }.ToString(), true });
            Assert.False(data.IsVirtualPlayer("Robot_3"));
            mgr.KickOutVirtualPlayer("Robot_2");
            requestJoin.Invoke(mgr, new object[] { null, new PlayerInfo { photonId = "Robot_4" }.ToString(), true });
            Assert.True(data.IsVirtualPlayer("Robot_4"));
            mgr.Disconnect();
            EngineLoop.RunFrames(2);
            Object.DestroyImmediate(mgr.gameObject);
            PhotonNetwork.SendMonoMessageTargets = null;
        }

        // Chat: a world message sent through MessageHandler reaches the chat client's listener and is
        // listed once (the copy handed back by the send is a duplicate); the world page hears of it.
        [Fact]
        public void SentWorldMessageIsListedOnce()
        {
            var avObject = new GameObject("AV");
            avObject.SetActive(false);
            avObject.AddComponent<AV>().Params = ScriptableObject.CreateInstance<AVParams>();
            avObject.SetActive(true);
            AV.CreatClient(7);
            SpinWait.SpinUntil(() => AV.Connected, 2000);
            MessageHandler handler = MonoSingleton<MessageHandler>.Inst;
            MessageHandler.UpdateSetting(new Dictionary<string, object> { ["ChatRoomConvId"] = "TC.world" });
            int shown = 0;
            Messegers.Callback onShown = () => shown++;
            Messenger.AddListener(MessengerName.MSG_UpdateWorldMsg, onShown);
            var sent = new TaskCompletionSource<bool>();
            handler.SendGlobalChatMsgAsync("hello", 7, "Ace", "a1", onSendResult: ok => sent.SetResult(ok));
            Assert.True(Await(sent.Task));
            handler.GlobalChatMessageHandler.Join();
            EngineLoop.RunFrames(20);
            Messenger.RemoveListener(MessengerName.MSG_UpdateWorldMsg, onShown);

            Assert.Equal("hello", Assert.Single(handler.GlobalChatMessageHandler.Msgs).TextContent);
            Assert.Equal(1, shown);
            handler.Clear();
            AV.Logout();
            Object.DestroyImmediate(handler.gameObject);
            Object.DestroyImmediate(avObject);
        }

        // GM commands come through the system conversation and run their Lua on the message
        // handler's next tick, in the order of their numbers: a long one once all its parts are
        // in, whatever their order, a compressed one unzipped.
        [Fact]
        public void GmCommandsRunTheirLuaInOrder()
        {
            var avObject = new GameObject("AV");
            avObject.SetActive(false);
            avObject.AddComponent<AV>().Params = ScriptableObject.CreateInstance<AVParams>();
            avObject.SetActive(true);
            AV.CreatClient(7);
            SpinWait.SpinUntil(() => AV.Connected, 2000);
            MessageHandler handler = MonoSingleton<MessageHandler>.Inst;
            var zipped = new System.IO.MemoryStream();
            using (var zip = new System.IO.Compression.GZipStream(zipped, System.IO.Compression.CompressionMode.Compress, true))
                zip.Write(System.Text.Encoding.UTF8.GetBytes("gm = 'a'"));
            // The server's side: each command sent into the system conversation.
            var sys = AV.IMClient.GetConversation("sys");
            foreach (var cmd in new CmdTextMessage[]
            {
                new SubCmdTextMessage { CmdId = "c2", Sequence = 1, Total = 2, MsgSN = 2, Cmd = " .. 'b'" },
                new CmdTextMessage { MsgSN = 1, Compressed = true, Cmd = Convert.ToBase64String(zipped.ToArray()) },
                new SubCmdTextMessage { CmdId = "c2", Sequence = 0, Total = 2, MsgSN = 2, Cmd = "gm = gm" },
            })
                Await(sys.SendMessageAsync(cmd));
            EngineLoop.RunFrames(40);

            Assert.Equal("ab", XLuaEnvManager.Inst.Env.Global.Get<string>("gm"));
            AV.Logout();
            Object.DestroyImmediate(handler.gameObject);
            Object.DestroyImmediate(avObject);
        }

        static T Msg<T>(string id, string conv, long time, int sender) where T : ChatMessage, new()
        {
            return new T { Id = id, ConversationId = conv, ServerTimestamp = time, SenderId = sender };
        }

        // ProcessMessage files each message by class (world, team, friend) in time order, skips one
        // already handled, drops team messages from before the player joined, and marks a friend
        // conversation unread only for the friend's messages; history never replays lucky chests.
        [Fact]
        public void ProcessMessageFilesMessagesByClass()
        {
            Singleton<UserProfile>.Inst.id = 7;
            MessageHandler handler = MonoSingleton<MessageHandler>.Inst;
            handler.TeamMessageHandler.GetHistoryMessage(null, TimeManager.UNIX_START.AddMilliseconds(100));
            handler.ProcessMessages(new LeanCloud.Realtime.IAVIMMessage[]
            {
                Msg<GlobalChatMessage>("w2", "world", 200, 8), Msg<GlobalChatMessage>("w1", "world", 100, 8), Msg<GlobalChatMessage>("w2", "world", 200, 8),
                Msg<TeamChatMessage>("t0", "team", 50, 8), Msg<TeamChatMessage>("t1", "team", 150, 8),
                Msg<FriendChatMessage>("f1", "mine", 100, 7), Msg<FriendChatMessage>("f2", "his", 100, 9),
                Msg<LuckyChestMessage>("l1", "chest", 100, -1),
            });

            Assert.Equal(new[] { "w1", "w2" }, handler.GlobalChatMessageHandler.Msgs.ConvertAll(m => m.Id));
            Assert.Equal("t1", Assert.Single(handler.TeamMessageHandler.Msgs).Id);
            Assert.Single(handler.FriendChatMessageHandler.GetFriendChatMessage("mine"));
            Assert.False(handler.FriendChatMessageHandler.HasUnreadMsg("mine"));
            Assert.True(handler.FriendChatMessageHandler.HasUnreadMsg("his"));
            handler.FriendChatMessageHandler.ReadMsg("his");
            Assert.False(handler.FriendChatMessageHandler.HasUnreadMsg("his"));
            Assert.DoesNotContain("l1", handler.AllMessageDbId);
            handler.Clear();
            Object.DestroyImmediate(handler.gameObject);
        }

        // The text of the tips shown (and clears them).
        static List<string> TakeTips()
        {
            var tips = new List<string>();
            foreach (UnityEngine.UI.Text text in Object.FindObjectsOfType<UnityEngine.UI.Text>())
            {
                if (!text.gameObject.name.StartsWith("Tips_")) continue;
                tips.Add(text.text);
                Object.DestroyImmediate(text.gameObject);
            }
            return tips;
        }

        // Store: a purchase through IAPManager is refused (first by the disable flag, before any store
        // starts; then as billing is not supported) and grants nothing; the store refuses one too.
        [Fact]
        public void PurchaseIsAnsweredUnpaidAndGrantsNothing()
        {
            IAPManager iap = IAPManager.Inst;
            TakeTips();
            iap.IAPEnable = false;
            iap.PurchaseProduct("diamond_1");
            Assert.Null(iap.IAP);
            Assert.Equal(IAPState.Disabled, iap.GetIAPState());
            iap.IAPEnable = true;

            iap.RequestProductData(new List<string> { "diamond_1" });
            int granted = 0;
            iap.IAP.OnPurchaseSuccess += (order, product, test) => granted++;
            EngineLoop.RunFrames(2);
            iap.PurchaseProduct("diamond_1");
            Assert.Equal(IAPState.NotSupported, iap.GetIAPState());
            Assert.Equal(IAPPurchaseState.PurchaseEnd, iap.IAPPurchaseState);
            Assert.Equal(new[] { "IAPDisable", "IAPNotSupported" }, TakeTips());
            iap.IAP.PurchaseProduct("diamond_1", 1);
            EngineLoop.RunFrames(2);
            Assert.Equal(IAPPurchaseState.PurchaseFailed, iap.IAPPurchaseState);
            Assert.Equal(0, granted);
            Object.DestroyImmediate(iap.IAP.gameObject);
            iap.IAP = null;
            iap.IAPPurchaseState = IAPPurchaseState.PurchaseEnd;
        }

        // Ads: the free-diamond item opens PopPage_FreeDiamond; no video ad is available, so its
        // video button stays off and a tap tells the player there is no video.
        [Fact]
        public void FreeDiamondPageFallsBackWhenNoVideoIsAvailable()
        {
            TakeTips();
            VideoAd ad = MonoSingleton<VideoAd>.Inst;
            ad.AdColonyVisible = true;
            var prefab = new GameObject("PopPage_FreeDiamond", typeof(RectTransform));
            prefab.SetActive(false);
            prefab.AddComponent<VelviVo.PopPage_FreeDiamond>();
            PageMgr.UIParent = new GameObject("UIParent", typeof(RectTransform)).transform;
            PageMgr.PageLoader = name => name == "PopPage_FreeDiamond" ? prefab : null;
            new VelviVo.DiamondPackItem { mId = 1 }.Click();
            var page = Assert.IsType<VelviVo.PopPage_FreeDiamond>(MonoSingleton<PageCache>.Inst.GetPage("PopPage_FreeDiamond"));

            Assert.False(page.VideoAvailable);
            Assert.False(page.OffersAvailable);
            page.ClickVideo();
            Assert.Equal(new[] { "NoVideoMsg" }, TakeTips());
            page.OnTapClose();
            Object.DestroyImmediate(page.gameObject);
            Object.DestroyImmediate(ad.gameObject);
            Object.DestroyImmediate(prefab);
        }
    }
}
