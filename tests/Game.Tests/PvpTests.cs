using System;
using System.Linq;
using Dravinix;
using Photon;
using Photon.LoadBalancing.MasterServer.Group;
using UnityEngine;
using VelviVo;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    // The online modes up to the battle: the mode pages, the line-up, the group lobby stand-in and
    // the match room, for a player with three planes (pvp.json).
    [Collection("Engine")]
    public class PvpTests : IDisposable
    {
        readonly Session _session = new Session("pvp.json");
        readonly PhotonPlugin _plugin;
        readonly string _version = GameFramework.GameConfig.Current.CurrentConfig.version;

        public PvpTests()
        {
            // The build's version, which the match query carries.
            GameFramework.GameConfig.Current.CurrentConfig.version = "1.0";
            PhotonNetwork.isMessageQueueRunning = true;
            PhotonNetwork.SendMonoMessageTargets = null;
            Identifys.UserId = "u1";
            _plugin = new GameObject("PhotonPlugin").AddComponent<PhotonPlugin>();
            _plugin.SetAuth();
            GroupLobby.Start();
        }

        public void Dispose()
        {
            GroupLobby.Stop();
            PhotonNetwork.Disconnect();
            EngineLoop.RunFrames(2);
            Object.DestroyImmediate(_plugin.gameObject);
            MonoSingletonAC<TempData>.Inst.Pop("LastEnterMode");
            // A battle's way back starts the hangar (Level2), and with it the store's back end.
            IAPManager.Inst.IAP = null;
            _session.Dispose();
            GameFramework.GameConfig.Current.CurrentConfig.version = _version;
        }

        // Taps each plane card of the line-up page once, then closes it.
        static void PickPlanes(int count)
        {
            var select = Session.Shown<SelectPlanePage>("SelectPlanePage");
            for (int i = 0; i < count; i++) select.PlaneList.GetItem(i).Click();
            select.OnTapClose();
        }

        // Ranked 1v1: without a line-up the mode cell opens the line-up page; with three planes in
        // it the cell makes a group for this match, which the lobby matches at once, and the
        // player is in its match room with the matching page up, the mode kept for the way back.
        [Fact]
        public void VersusCellMatchesIntoTheRoom()
        {
            PageMgr.ShowBasePage("MainPage").GetComponent<MainPage>().OnTapVS();
            var cells = Session.Shown<PHOTON_VERSubPage>("PHOTON_VERSubPage").StandardModel.PHOTON_VERItemTable;
            Assert.Equal("PHOTON_VER_1V1", cells.GetItem(3).ActiveName);
            cells.GetItem(3).Click();
            PickPlanes(3);
            Assert.True(ProfileMgr.PlaneProfile.ReadyForVersusMode());

            cells.GetItem(3).Click();
            var matching = Session.Shown<PopPage_MatchingPage>("PopPage_MatchingPage");
            Session.Until(() => PhotonNetwork.inRoom);
            Assert.True(matching.MatchSuccess);
            Assert.Equal(PhotonPlugin.Group.Id, PhotonNetwork.room.name);
            Assert.Equal(GameMode.PHOTON_VER_1V1, PhotonPlugin.Group.GameMode);
            Assert.Equal("PHOTON_VER_1V1", MonoSingletonAC<TempData>.Inst.Pop("LastEnterMode"));
        }

        // The group room (the daily tasks' team play): the player's last team mode (2v2) gets a
        // group of its own, the room shows the player in the first seat; the master's start asks
        // for a match, the matching page comes up, and the player is in the match room.
        [Fact]
        public void GroupRoomStartsItsMatch()
        {
            SelectPlaneManager.SetPlaneList(GameMode.PHOTON_VER_2V2, new System.Collections.Generic.List<int> { 101, 102, 103 });
            ProfileMgr.LocalUserProfile.SetInt(ProfilePropertiesKey.LastSelectTeamMode, (int)GameMode.PHOTON_VER_2V2);
            PageHepler.RedircetToPage((int)PageSwitchID.PageSwitchID_QuickGameMode);
            var room = Session.Shown<GroupRoomPage>("GroupRoomPage");
            Session.Until(() => room.LeftList.Count > 0 && room.LeftList.GetItem(0).UserAlias != null);
            Assert.Equal(("Pilot", true), (room.LeftList.GetItem(0).UserAlias, PhotonPlugin.IsMasterUser()));

            room.OnTapRightButton();
            Session.Until(() => PhotonNetwork.inRoom);
            Assert.True(PhotonPlugin.Group.MatchSuccess);
            Session.Shown<PopPage_MatchingPage>("PopPage_MatchingPage");
            Assert.Equal(PhotonPlugin.Group.Id, PhotonNetwork.room.name);
        }

        // A ranked 1v1 from its match room to its end, as the game plays it: the battle
        // room hands over the battle to load, Level3 and Level4 come up in the room's mode, the
        // player's plane (the first of the line-up) joins the battlefield and flies; the match ends
        // when the group's game time is up, its result page shows the rewards that the game server
        // settled, the player's profile is asked for anew, and the page's button goes back towards the hangar (Level3 on to Level2).
        [Fact]
        public void VersusMatchIsPlayedFromTheRoomToItsEnd()
        {
            Object.DestroyImmediate(_plugin.gameObject);
            BattleTests.FromTheLogin("pvp.json", (answers, runUntil) =>
            {
                SelectPlaneManager.SetPlaneList(GameMode.PHOTON_VER_1V1, new System.Collections.Generic.List<int> { 102, 101, 103 });
                PhotonHelper.GroupAutoMatch(GameMode.PHOTON_VER_1V1, 1, null, 0, true);
                Assert.True(runUntil(() => PageMgr.IsPageActice("HUDPage") && GameRoomMgr.Inst.FinishLoadBattlefield));
                Assert.Equal(GameMode.PHOTON_VER_1V1, BattleContext.GameMode);
                Assert.False(UnityEngine.SceneManagement.SceneManager.GetSceneByName("Level3").isLoaded);
                var player = BattleContext.FindCurrentPlayerUnit();
                Assert.Same(player.gameObject.GetComponentInParent<UnitHierarchyKeeper>().UnitManager, player);
                Assert.Equal(102, MonoSingleton<BattlefieldMgr>.Inst.Player.ActorProperties[PlayerPropertiesKey.Planes] is int[] planes ? planes[0] : 0);
                // The HUD's data page: the room's players in their camps' rows (the player's own on the left) and the score.
                ((HUDPage)PageMgr.GetPage("HUDPage")).ShowData();
                var data = PageMgr.GetPage("PopPage_GameData").GetComponentInChildren<PVPDataContext>();
                Assert.True(runUntil(() => data.Score != null));
                Assert.Equal(("Pilot", 0, "0 : 0"), (data.LeftDataList.GetItem(0).Alias, data.RightDataList.Count, data.Score));
                ((PopPage_GameData)PageMgr.GetPage("PopPage_GameData")).OnTapClose();

                Assert.True(runUntil(() => PageMgr.IsPageActice("GameOver_PvP")));
                Assert.True(BattleManager.Inst.IsFinished);
                Assert.True(runUntil(() => answers.Any(a => a.call.Method == "UpdateUserProfile")));
                // The room's report, settled by the game server (the record's rewards), shows on the page.
                var page = (GameOver_PVP)PageMgr.GetPage("GameOver_PvP");
                Assert.Equal(("0 : 0", "+5", 2), (page.Score, page.Medal, page.RewardList.Count));
                Assert.True(runUntil(() => UserProfile.Inst.Gold == 5120));
                Assert.True(runUntil(() => !MonoSingletonAC<Dravinix.FightFinishPageController>.Inst.IsWaitingPageFinish));
                page.OnTapBtn1();
                Assert.True(runUntil(() => UnityEngine.SceneManagement.SceneManager.GetSceneByName("Level3").isLoaded));
                Assert.Equal("Level2", Level3.NextLevel);
                // The next match: its loading scene too is gone once the battle is up.
                Assert.True(runUntil(() => PageMgr.IsPageActice("PHOTON_VERSubPage")));
                PhotonHelper.GroupAutoMatch(GameMode.PHOTON_VER_1V1, 1, null, 0, true);
                Assert.True(runUntil(() => PageMgr.IsPageActice("HUDPage") && GameRoomMgr.Inst.FinishLoadBattlefield));
                Assert.False(UnityEngine.SceneManagement.SceneManager.GetSceneByName("Level3").isLoaded);
            });
        }

        // The event mode that the page offers first today, from its cell to its end: the
        // battle in the room's mode with its mode's controller, the match ends when the game time is
        // up, the mode's result page shows the rewards that the game server settled, and its button
        // goes back to the event page.
        [Fact]
        public void EventMatchIsPlayedFromTheCellToItsEndAndBack()
        {
            Object.DestroyImmediate(_plugin.gameObject);
            BattleTests.FromTheLogin("pvp.json", (answers, runUntil) =>
            {
                SelectPlaneManager.SetPlaneList(GameMode.PHOTON_ACT_CFB, new System.Collections.Generic.List<int> { 102 });
                Dravinix.Utils.LoadToHangar();
                Assert.True(runUntil(() => PageMgr.IsPageActice("MainPage")));
                PageMgr.GetPage("MainPage").GetComponent<MainPage>().OnTapAct();
                Assert.True(runUntil(() => PageMgr.IsPageActice("PHOTON_ACTSubPage")));
                ((PHOTON_ACTSubPage)PageMgr.GetPage("PHOTON_ACTSubPage")).StandardModel.PHOTON_ACTItemTable.GetItem(0).Click();
                Assert.True(runUntil(() => PageMgr.IsPageActice("HUDPage") && GameRoomMgr.Inst.FinishLoadBattlefield));
                GameMode mode = BattleContext.GameMode;
                Assert.True(GameModeHelper.IsActMode(mode));
                Assert.Equal(mode.ToString().Substring(11) + "Controller", MonoSingleton<BattlefieldMgr>.Inst.GameController.GetType().Name, ignoreCase: true);

                GameOver_OnlineBase page = null;
                Assert.True(runUntil(() => (page = Object.FindObjectsOfType<GameOver_OnlineBase>().FirstOrDefault(p => p.Shown)) != null));
                Assert.True(runUntil(() => !MonoSingletonAC<Dravinix.FightFinishPageController>.Inst.IsWaitingPageFinish));
                Assert.Equal((Dravinix.LocalizeUtils.GetGameModeName(mode), 2), (page.SubTitle, page.RewardList.Count));
                Assert.True(runUntil(() => answers.Any(a => a.call.Method == "UpdateUserProfile")));
                page.OnTapBtn1();
                Assert.True(runUntil(() => PageMgr.IsPageActice("PHOTON_ACTSubPage")));
            });
        }

        // The group room's battle (its team mode, 2v2) from the master's start to its end:
        // the room holds the one local player, the battle comes up in the group's mode, ends when
        // its game time is up on GameOver_PvP, and the page's button goes back to the hangar's main page.
        [Fact]
        public void GroupRoomBattleIsPlayedToItsEnd()
        {
            Object.DestroyImmediate(_plugin.gameObject);
            BattleTests.FromTheLogin("pvp.json", (answers, runUntil) =>
            {
                SelectPlaneManager.SetPlaneList(GameMode.PHOTON_VER_2V2, new System.Collections.Generic.List<int> { 101, 102, 103 });
                ProfileMgr.LocalUserProfile.SetInt(ProfilePropertiesKey.LastSelectTeamMode, (int)GameMode.PHOTON_VER_2V2);
                PageHepler.RedircetToPage((int)PageSwitchID.PageSwitchID_QuickGameMode);
                Assert.True(runUntil(() => PageMgr.IsPageActice("GroupRoomPage")));
                ((GroupRoomPage)PageMgr.GetPage("GroupRoomPage")).OnTapRightButton();
                Assert.True(runUntil(() => PageMgr.IsPageActice("HUDPage") && GameRoomMgr.Inst.FinishLoadBattlefield));
                Assert.Equal((GameMode.PHOTON_VER_2V2, 1), (BattleContext.GameMode, MonoSingleton<BattlefieldMgr>.Inst.AllPlayers.Count));
                Assert.IsType<VersusController>(MonoSingleton<BattlefieldMgr>.Inst.GameController);

                Assert.True(runUntil(() => PageMgr.IsPageActice("GameOver_PvP")));
                Assert.True(runUntil(() => !MonoSingletonAC<Dravinix.FightFinishPageController>.Inst.IsWaitingPageFinish));
                ((GameOver_PVP)PageMgr.GetPage("GameOver_PvP")).OnTapBtn1();
                Assert.True(runUntil(() => UnityEngine.SceneManagement.SceneManager.GetSceneByName("Level3").isLoaded));
                Assert.Equal("Level2", Level3.NextLevel);
                // The hangar's main page, with no word of a lost connection from the room left behind.
                Assert.True(runUntil(() => PageMgr.IsPageActice("MainPage") && UnityEngine.SceneManagement.SceneManager.GetSceneByName("Level2").isLoaded));
                Assert.False(PageMgr.IsPageActice("ConfirmPage"));
            });
        }

        // Event modes: the first cell is a mode open today; its line-up is one plane, and the
        // cell's match puts the player in the match room.
        [Fact]
        public void EventCellMatchesIntoTheRoom()
        {
            PageMgr.ShowBasePage("MainPage").GetComponent<MainPage>().OnTapAct();
            var cells = Session.Shown<PHOTON_ACTSubPage>("PHOTON_ACTSubPage").StandardModel.PHOTON_ACTItemTable;
            Assert.True(cells.GetItem(0).IsOpen);
            cells.GetItem(0).Click();
            PickPlanes(1);

            cells.GetItem(0).Click();
            Session.Shown<PopPage_MatchingPage>("PopPage_MatchingPage");
            Session.Until(() => PhotonNetwork.inRoom);
            Assert.True(GameModeHelper.IsActMode(PhotonPlugin.Group.GameMode));
        }
    }
}
