using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Dravinix;
using GameFramework;
using UnityEngine;
using UnityEngine.UI;
using VelviVo;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    // A player's session as the program runs it: the app's page prefabs and config tables (Assets/)
    // in their bundles, the RPC server stand-in serving a shipped player record, the player logged
    // in as Level1 does it; pages shown under a UI root.
    sealed class Session : IDisposable
    {
        static readonly string Assets = Path.Combine(AppContext.BaseDirectory, "../../../../../Assets/StreamingAssets");

        readonly GameServer.RpcServer _server;
        readonly Transform _ui;

        public Session(string record)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/rpc";
            listener.Stop();
            _server = new GameServer.RpcServer(url, Path.Combine(AppContext.BaseDirectory, record));
            var assets = new List<(string, string, string)> { ("encrypted/scriptableconfig", "ServerConfig.asset.json",
                "{\"m_Script\":\"ServerConfig\",\"_urls\":{\"" + GameConfig.Region + "\":\"" + url + "\"},\"_timeOut\":5}") };
            foreach (string bundle in new[] { "ui/prefabs", "encrypted/configfile", "encrypted/scriptableconfig" })
                foreach (string file in Directory.GetFiles(Path.Combine(Assets, bundle)).Where(f => !f.EndsWith("ServerConfig.asset.json")))
                    assets.Add((bundle, Path.GetFileName(file), File.ReadAllText(file)));
            DataTests.LoadBundles(assets.ToArray());
            ForgetCached();
            AsyncJsonRPC.ResultProcesser += RPCResultProcesser.Process;
            _ui = new GameObject("UIParent", typeof(RectTransform)).transform;
            PageMgr.UIParent = _ui;
            PageMgr.PageLoader = Loader.UIPrefabLoader;
            PlayerPrefs.DeleteAll();
            ProfileMgr.Reset();
            // A frame first: the engine's main-thread context then takes the login's answer, as it takes the others.
            EngineLoop.RunFrame();
            Await(Client.Request(new JsonRPCParam("Login"), null));
        }

        public void Dispose()
        {
            AsyncJsonRPC.ResultProcesser -= RPCResultProcesser.Process;
            _server.Dispose();
            if (MonoSingleton<PageCache>.Exist()) MonoSingleton<PageCache>.Inst.Unload();
            Object.DestroyImmediate(_ui.gameObject);
            UserProfile.Inst.id = 0;
            UserProfile.Inst.TeamId = 0;
            ProfileMgr.Reset();
            PlayerPrefs.DeleteAll();
            ForgetCached();
            DataTests.UnloadBundles();
        }

        static void ForgetCached()
        {
            foreach (FieldInfo field in typeof(CfgDataCollection).GetFields(BindingFlags.NonPublic | BindingFlags.Static).Where(f => f.Name.EndsWith("CfgData")))
                field.SetValue(null, null);
            typeof(ServerConfig).GetField("_loaded", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        }

        public static void Await(Task task)
        {
            for (int i = 0; i < 1000 && !task.IsCompleted; i++) { EngineLoop.RunFrame(); Thread.Sleep(2); }
            EngineLoop.RunFrames(2);
        }

        // Runs frames until the condition holds (a server answer has reached the pages).
        public static void Until(Func<bool> done)
        {
            for (int i = 0; i < 1000 && !done(); i++) { EngineLoop.RunFrame(); Thread.Sleep(2); }
            Assert.True(done());
        }

        public static T Shown<T>(string name) where T : AbstractPage
        {
            Until(() => PageMgr.IsPageActice(name) && PageMgr.GetPage(name).Shown);
            return (T)PageMgr.GetPage(name);
        }

        // The texts of the tips shown (and clears them).
        public List<string> Tips()
        {
            var tips = _ui.GetComponentsInChildren<Text>(true).Where(t => t.name.StartsWith("Tips_")).ToList();
            tips.ForEach(t => Object.DestroyImmediate(t.gameObject));
            return tips.ConvertAll(t => t.text);
        }
    }

    // The team jobs: the team pages against the RPC server, logged in with the shipped records.
    [Collection("Engine")]
    public class TeamTests : IDisposable
    {
        Session _session;

        void Login(string record) { _session = new Session(record); }

        public void Dispose() { _session?.Dispose(); }

        static void Until(Func<bool> done) { Session.Until(done); }

        static T Shown<T>(string name) where T : AbstractPage { return Session.Shown<T>(name); }

        List<string> Tips() { return _session.Tips(); }

        // A handler that the page's button calls, though the class keeps it private.
        static void Tap(object page, string handler, params object[] args)
        {
            page.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(page, args);
        }

        // Search and join: the team entry of the main page opens the search with the recommended
        // teams; a search lists what the server finds, a tapped team opens its page as the server
        // has it then, and a join sends the request and goes back to the search.
        [Fact]
        public void SearchedTeamOpensItsPageAndTakesAJoinRequest()
        {
            Login("player.json");
            PageMgr.ShowBasePage("MainPage").GetComponent<MainPage>().OnTapTeam();
            var search = Shown<Team_SearchPage>("Team_SearchPage");
            Until(() => search.TeamList.Count == 1);
            search.SearchText = "Fal";
            search.OnTapSearch();
            // The recommended list is shown until the search's own answer replaces it.
            var recommended = typeof(Team_SearchPage).GetField("_isRecommend", BindingFlags.Instance | BindingFlags.NonPublic);
            Until(() => !(bool)recommended.GetValue(search));
            search.TeamList.GetItem(0).Click();
            var team = Shown<Team_TeamPage>("Team_TeamPage");
            // As the server has it now: a second member has joined since the search.
            Assert.Equal(("Falcons", "2/10", true), (team.TeamName, team.TeamMemberValue, team.JoinTeamVisible));
            Until(() => team.CanJoinTeam);

            Tap(team, "OnTapJoin");
            Shown<Team_SearchPage>("Team_SearchPage");
            Assert.Contains(LanguageManager.GetValue("SendApplication"), Tips());
            Assert.False(team.Shown);
        }

        // Create: the creation page starts from the default avatar; a team without a name is
        // refused, a named one is created and the player's team page shows it.
        [Fact]
        public void CreatedTeamBecomesThePlayersTeam()
        {
            Login("player.json");
            var search = (Team_SearchPage)PageMgr.ShowBasePage("Team_SearchPage");
            Until(() => search.CanCreateTeam);
            search.OnTapCreateTeam();
            var create = Shown<Team_CreatePage>("Team_CreatePage");
            Assert.Equal("0101", create.TeamAvatar);
            create.OnTapCreate();
            Assert.Equal(new[] { LanguageManager.GetValue("TeamNameIsNull") }, Tips());

            create.TeamName = "Aces";
            create.OnTapCreate();
            var my = Shown<Team_MyPage>("Team_MyPage");
            Assert.True(UserProfile.Inst.InTeam);
            Assert.Equal(("Aces", true), (my.TeamName, my.EditVisible));
            Assert.False(create.Shown);
        }

        // Requests: the commander's request list shows the waiting player; accepting it sends the
        // answer, and the team and the list come back from the server's new team; the upgrade's
        // confirm then raises the team's limit at its price.
        [Fact]
        public void AcceptedRequestJoinsTheTeam()
        {
            Login("team.json");
            PageMgr.ShowBasePage("MainPage").GetComponent<MainPage>().OnTapTeam();
            Shown<Team_MyPage>("Team_MyPage").OnTapRequest();
            var requests = Shown<Team_JoinRequestPage>("Team_JoinRequestPage");
            Assert.Equal((1, "Cadet", "2/10"), (requests.RequestListCount, requests.RequestList.GetItem(0).UserAlias, requests.TeamMemberValue));

            requests.RequestList.GetItem(0).OnTapAccept();
            Until(() => requests.RequestListCount == 0);
            Assert.Equal("3/10", requests.TeamMemberValue);
            Assert.True(ProfileMgr.TeamProfile.InTeam(20103));

            requests.OnTapClose();
            Shown<Team_MyPage>("Team_MyPage").OnTapUpgrade();
            var upgrade = Shown<ConfirmPage>("Team_UpgradePage");
            Assert.Equal(LanguageManager.GetValue("UpgradeTeamScaleConfirm", 50, LanguageManager.GetValue("Diamond"), 20), upgrade.Message);
            upgrade.OnTapRightBtn();
            Until(() => Shown<Team_MyPage>("Team_MyPage").TeamMemberValue == "3/20");
        }

        // Leave: after the confirm, the server takes the player out and the team page gives way to
        // the search.
        [Fact]
        public void LeavingTheTeamReturnsToTheSearch()
        {
            Login("team.json");
            var my = (Team_MyPage)PageMgr.ShowBasePage("Team_MyPage", PageParam.Hash("TeamProfile", ProfileMgr.TeamProfile));
            my.OnTapLeave();
            var confirm = Shown<ConfirmPage>("ConfirmPage");
            Assert.Equal(LanguageManager.GetValue("LeftTeam"), confirm.Title);
            confirm.OnTapRightBtn();
            Shown<Team_SearchPage>("Team_SearchPage");
            Assert.False(UserProfile.Inst.InTeam);
            Assert.False(my.Shown);
        }

        // Rename: opened from the edit page, the rename page starts from the team's name, refuses
        // it unchanged, and with a card in store renames the team; both pages show the new name.
        // With the card used, a rename offers the card at its diamond price and goes on with it.
        [Fact]
        public void RenameUsesTheCardAndRenamesTheTeam()
        {
            Login("team.json");
            PageMgr.ShowBasePage("Team_MyPage", PageParam.Hash("TeamProfile", ProfileMgr.TeamProfile));
            var edit = (Team_EditPage)PageMgr.ShowPopPage("Team_EditPage");
            Tap(edit, "OnTapRename");
            var rename = Shown<Team_RenamePage>("Team_RenamePage");
            Assert.Equal("Pilots", rename.TeamName);
            rename.OnTapConfirm();
            Assert.Equal(new[] { LanguageManager.GetValue("NameNotChanged") }, Tips());

            rename.TeamName = "Aces";
            rename.OnTapConfirm();
            Shown<ConfirmPage>("ConfirmPage").OnTapRightBtn();
            var tips = new List<string>();
            Until(() => { tips.AddRange(Tips()); return tips.Count > 0; });
            Assert.Equal(new[] { LanguageManager.GetValue("ChangeTeamNameSuc") }, tips);
            Assert.Equal(("Aces", "Aces"), (edit.TeamName, ((Team_MyPage)PageMgr.GetPage("Team_MyPage")).TeamName));
            Assert.False(ProfileMgr.RepositoryProfile.IsEnough("GMK_2", 1));

            Tap(edit, "OnTapRename");
            rename = Shown<Team_RenamePage>("Team_RenamePage");
            rename.TeamName = "Eagles";
            rename.OnTapConfirm();
            var offer = Shown<ConfirmPage>("ConfirmPage");
            Assert.Equal(LanguageManager.GetValue("NotEnoughTeamRenameCard", 50, "Eagles"), offer.Message);
            offer.OnTapRightBtn();
            tips.Clear();
            Until(() => { tips.AddRange(Tips()); return tips.Count > 0; });
            Assert.Equal(new[] { LanguageManager.GetValue("ChangeTeamNameSuc") }, tips);
            Assert.Equal(50, UserProfile.Inst.Diamond);
        }

        // Avatar: the avatar page steps a part of the edit page's avatar, the team's saved one, and
        // hands it back; confirming the edit sends it and the team page shows the server's team.
        [Fact]
        public void PickedAvatarIsSentWithTheEdit()
        {
            Login("team.json");
            PageMgr.ShowBasePage("Team_MyPage", PageParam.Hash("TeamProfile", ProfileMgr.TeamProfile));
            var edit = (Team_EditPage)PageMgr.ShowPopPage("Team_EditPage");
            edit.OnTapEditAvatar();
            var avatar = Shown<Team_AvatarPage>("Team_AvatarPage");
            avatar.OnTapForeground(new object[] { -1 });
            Assert.Equal("202", avatar.TeamAvatar);
            avatar.OnTapForeground(new object[] { 1 });
            avatar.OnTapBackground(new object[] { 1 });
            avatar.OnTapConfirm();
            Assert.Equal("303", edit.TeamAvatar);
            Assert.False(avatar.Shown);

            Tap(edit, "OnTapConfirm");
            Until(() => ProfileMgr.TeamProfile.TeamAvatar == "201");
            // The edit's answer refreshes the team page on the main thread, in a frame of its own.
            Until(() => Shown<Team_MyPage>("Team_MyPage").TeamAvatar == "201");
        }

        // Gifts: a member's gift is listed as claimable; claiming it gets the diamonds and lists it
        // as claimed.
        [Fact]
        public void ClaimedGiftGivesItsDiamonds()
        {
            Login("team.json");
            PageMgr.ShowBasePage("Team_MyPage", PageParam.Hash("TeamProfile", ProfileMgr.TeamProfile)).GetComponent<Team_MyPage>().OnTapGift();
            var gifts = Shown<Team_GiftPage>("Team_GiftPage");
            TeamGiftItem gift = gifts.GiftList.GetItem(0);
            Assert.Equal((0, 50, "Rook"), (gift.State, gift.Quantity, gift.TycoonName));

            gift.OnTapReceive();
            Until(() => gift.State == 1);
            Assert.Equal((150, 2), (UserProfile.Inst.Diamond, gift.LeftCount));
            Assert.Contains(LanguageManager.GetValue("ReceiveTeamGiftSuccess", 50, TipsType.CommonBuy), Tips());
        }
    }
}
