using System.IO;
using System.Threading;
using Dravinix;
using UnityEngine;
using VelviVo;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    // The shop, the activities, the social pages and the settings, each through its page and the
    // game server stand-in with the player record that ships.
    [Collection("Engine")]
    public class ShopSocialTests
    {
        // Runs frames until done holds (or about two seconds pass).
        static void RunUntil(System.Func<bool> done)
        {
            for (int i = 0; i < 1000 && !done(); i++) { EngineLoop.RunFrame(); Thread.Sleep(2); }
        }

        // Starts the server stand-in with the shipped record and the configs, logs in, runs the job and undoes it all.
        static void WithServer(System.Action job, params (string, string, string)[] assets)
        {
            string url = "http://127.0.0.1:" + DataTests.FreePort() + "/rpc";
            using var server = new GameServer.RpcServer(url, Path.Combine(System.AppContext.BaseDirectory, "player.json"));
            DataTests.BeginRpc(url, assets.Length > 0 ? assets : DataTests.ShippedConfigs());
            DataTests.ForgetTables();
            // The analytics names are read once while the app's settings are loaded, as in the game; an
            // event that a job's answer sends after the job (on a worker thread) finds them read.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(GA.GAHelper).TypeHandle);
            UiFlowTests.ResetPages();
            PageMgr.UIParent = new GameObject("UIParent", typeof(RectTransform)).transform;
            ProfileMgr.Reset();
            DataTests.Await(Client.Request("Login"));
            try { job(); }
            finally
            {
                UiFlowTests.ResetPages();
                Object.DestroyImmediate(PageMgr.UIParent.gameObject);
                UserProfile.Inst.id = 0;
                ProfileMgr.Reset();
                DataTests.ForgetTables();
                DataTests.EndRpc();
            }
        }

        // Store: a prop tapped in the shop opens its purchase page; buying two takes their diamonds
        // through the purchase workflow and asks the server, whose answer fills the player's store.
        [Fact]
        public void ShopPropIsBoughtThroughTheServer()
        {
            WithServer(() =>
            {
                var prefab = UiFlowTests.PagePrefab<PopPage_PurchaseProp>("PopPage_PurchaseProp");
                prefab.slider = new GameObject("Slider", typeof(RectTransform), typeof(UnityEngine.UI.Slider)).GetComponent<UnityEngine.UI.Slider>();
                prefab.slider.transform.SetParent(prefab.transform, false);
                PageMgr.PageLoader = name => name == "PopPage_PurchaseProp" ? prefab.gameObject : null;

                new PropItem { mId = 1 }.Click();
                var page = (PopPage_PurchaseProp)PageMgr.GetPage("PopPage_PurchaseProp", null, false);
                Assert.True(page.Shown);
                page.StandardModel.PlusClick();
                Assert.Equal(20, page.StandardModel.TotalPrice);
                page.StandardModel.CheckClick();
                Assert.False(page.Shown);
                Assert.Equal(80, UserProfile.Inst.Diamond);
                RunUntil(() => ProfileMgr.RepositoryProfile.GetAmount("GMK_1") == 2);
                Assert.Equal(2, ProfileMgr.RepositoryProfile.GetAmount("GMK_1"));

                // The lucky chest's free draw: its answer holds a plane, shown (a tap) before the reward list.
                var planeAnim = UiFlowTests.PagePrefab<PopPage_LuckyPlaneAnim>("PopPage_LuckyPlaneAnim");
                planeAnim.particls = new[] { new GameObject("Particle_B", typeof(ParticleSystem)).GetComponent<ParticleSystem>() };
                planeAnim.particls[0].transform.SetParent(planeAnim.transform, false);
                var reward = UiFlowTests.PagePrefab<PopPage_ShowReward>("PopPage_ShowReward");
                reward.scroll = new GameObject("Scroll", typeof(RectTransform)).AddComponent<UnityEngine.UI.ScrollRect>();
                reward.scroll.transform.SetParent(reward.transform, false);
                reward.scroll.content = (RectTransform)new GameObject("Content", typeof(RectTransform)) { transform = { parent = reward.scroll.transform } }.transform;
                PageMgr.PageLoader = name => name == "PopPage_LuckyPlaneAnim" ? planeAnim.gameObject : name == "PopPage_ShowReward" ? reward.gameObject : null;
                Assert.True(ProfileMgr.LuckyChestProfile.IsFreeNow(1, out _));
                ProfileMgr.LuckyChestProfile.PurchaseLuckyChest(1);
                // The answer shows the page off the test's thread: its bring-in is over before it is tapped.
                RunUntil(() => PageMgr.IsPageActice("PopPage_LuckyPlaneAnim") && PageMgr.GetPage("PopPage_LuckyPlaneAnim", null, false).IsFinishedBringIn);
                var anim = (PopPage_LuckyPlaneAnim)PageMgr.GetPage("PopPage_LuckyPlaneAnim", null, false);
                anim.OnTapClose();
                Assert.Equal(Dravinix.LocalizeUtils.GetPlaneName(102), anim.PlaneName);
                Assert.False(PageMgr.IsPageActice("PopPage_ShowReward"));
                RunUntil(() => { anim.OnTapClose(); return PageMgr.IsPageActice("PopPage_ShowReward"); });
                Assert.False(anim.Shown);
                Assert.Equal(2, ((PopPage_ShowReward)PageMgr.GetPage("PopPage_ShowReward", null, false)).RewardList.Count);
                Object.DestroyImmediate(planeAnim.gameObject);
                Object.DestroyImmediate(reward.gameObject);
                Object.DestroyImmediate(prefab.gameObject);
            });
        }
    
        // Activities: today's sign-in reward is asked of the server; its answer brings the gold, the
        // reward pop-up comes up and today is received.
        [Fact]
        public void DailySignRewardIsReceivedFromTheServer()
        {
            WithServer(() =>
            {
                var reward = UiFlowTests.PagePrefab<PopPage_ShowReward>("PopPage_ShowReward");
                PageMgr.PageLoader = name => name == "PopPage_ShowReward" ? reward.gameObject : null;
                bool canReceive;
                Assert.Equal(1, ProfileMgr.DailySignRwdProfile.GetCurrentDayIdx(out canReceive));
                Assert.True(canReceive);

                new DailySignItem { dayIdx = 1, mStr = "gold", RewardNum = 1000 }.Click();
                RunUntil(() => PageMgr.IsPageActice("PopPage_ShowReward"));
                Assert.Equal(6000, UserProfile.Inst.Gold);
                Assert.True(PageMgr.GetPage("PopPage_ShowReward", null, false).Shown);
                Assert.Equal(1, ProfileMgr.DailySignRwdProfile.GetCurrentDayIdx(out canReceive));
                Assert.False(canReceive);

                // A reward not to be received now is shown in the rewards pop-up: a newbie box of
                // two rewards, then another day of one, which shows its one row alone.
                var rewards = UiFlowTests.PagePrefab<DailySignRewardPage>("DailySignRewardPage");
                PageMgr.PageLoader = name => name == "DailySignRewardPage" ? rewards.gameObject : null;
                new HappyBottomItem { mBoxId = 1, mRewards = "gold:1000,diamond:10" }.Click();
                var popup = (DailySignRewardPage)PageMgr.GetPage("DailySignRewardPage", null, false);
                Assert.Equal(2, popup.StandardModel.ItemList.Count);
                new DailySignItem { dayIdx = 2, mID = "diamond:10" }.Click();
                Assert.Equal(1, popup.StandardModel.ItemList.Count);
                Assert.Equal("diamond", popup.StandardModel.ItemList.GetItem(0).rewardId);

                // The task page's diamonds icon, tapped as the host taps it (its object becomes the selected
                // one), opens their bubble; the label that Level1's scene holds measures its text.
                var label = new GameObject("TextInterception", typeof(RectTransform), typeof(UnityEngine.UI.Text));
                TextInterceptionMgr.Init();
                var task = UiFlowTests.PagePrefab<TaskPage>("TaskPage");
                var icons = new GameObject("Res", typeof(RectTransform)).AddComponent<UIBinding.UGUIItemCollectionBinding>();
                icons.transform.SetParent(task.transform, false);
                icons.Path = "ResList";
                icons.PrefabPath = "ResItem";
                var icon = new GameObject("ResItem", typeof(RectTransform));
                UIBinding.UGUIItemCollectionBinding.PrefabLoader = path => icon;
                var bubble = UiFlowTests.PagePrefab<GeneralBubble>("GeneralBubble");
                PageMgr.PageLoader = name => name == "TaskPage" ? task.gameObject : name == "GeneralBubble" ? bubble.gameObject : null;
                PageMgr.ShowBasePage("TaskPage");
                new Host.Touches().Run("tap TaskPage.ResList[0].CallBubble");
                RunUntil(() => PageMgr.IsPageActice("GeneralBubble"));
                var shown = (GeneralBubble)PageMgr.GetPage("GeneralBubble", null, false);
                Assert.Equal(LanguageManager.GetValue("TapTipDiamondTitle"), shown.Title);
                Assert.Equal(LanguageManager.GetValue("TapTipDiamond"), shown.Msg);
                UIBinding.UGUIItemCollectionBinding.PrefabLoader = null;
                Object.DestroyImmediate(UnityEngine.EventSystems.EventSystem.current.gameObject);
                foreach (var o in new[] { label, task.gameObject, icon, bubble.gameObject, reward.gameObject, rewards.gameObject }) Object.DestroyImmediate(o);
            });
        }

        // The gift code: an empty code is not sent; a code is exchanged once in the running period.
        // The time rewards tab beside it lists the shipped period, open today, and collects it; the
        // answer's record then shows it received.
        [Fact]
        public void GiftCodeIsExchangedOncePerPeriod()
        {
            WithServer(() =>
            {
                var prefab = UiFlowTests.PagePrefab<CouponPage>("Task_SubCouponPage");
                PageMgr.PageLoader = name => prefab.gameObject;
                var page = (CouponPage)PageMgr.ShowPopPage("Task_SubCouponPage");
                page.OnTapExchange();
                Assert.False(PageMgr.IsPageActice("BlockPage"));
                Assert.Equal(5000, UserProfile.Inst.Gold);

                page.StandardModel.Code = "GIFT2024";
                Assert.True(ProfileMgr.GiftCodeExchangeProfile.CanDoExchange(page.StandardModel.Code));
                page.OnTapExchange();
                RunUntil(() => UserProfile.Inst.Gold == 9000);
                Assert.Equal(9000, UserProfile.Inst.Gold);
                Assert.False(ProfileMgr.GiftCodeExchangeProfile.CanDoExchange(page.StandardModel.Code));

                var periods = UiFlowTests.PagePrefab<ExceptCouponPage>("Task_SubExceptCouponPage");
                PageMgr.PageLoader = name => periods.gameObject;
                var tab = (ExceptCouponPage)PageMgr.ShowPopPage("Task_SubExceptCouponPage");
                tab.RefreshPage(ActivityType.DailyPeriod);
                Assert.Equal(RewardTaskState.CanReceive, tab.StandardModel.ItemList.GetItem(0).mRewardTaskState);
                // On the day that the answer's record names, which then shows the period received.
                EventModeTests.At(new System.DateTime(2024, 1, 1, 12, 0, 0, System.DateTimeKind.Utc), () =>
                {
                    tab.StandardModel.ItemList.GetItem(0).Click();
                    RunUntil(() => UserProfile.Inst.Gold == 5800);
                    Assert.Equal(5800, UserProfile.Inst.Gold);
                    RunUntil(() => ProfileMgr.DailyPeriodRwdProfile.GetPeriodState(1) == DailyPeriodRwdState.Received);
                    tab.RefreshPage(ActivityType.DailyPeriod);
                    Assert.Equal(RewardTaskState.Received, tab.StandardModel.ItemList.GetItem(0).mRewardTaskState);
                });
                PageMgr.Hide("Task_SubExceptCouponPage");
                Object.DestroyImmediate(periods.gameObject);
                Object.DestroyImmediate(prefab.gameObject);
            });
        }
    
        // Friends: the request that another player sent (in the login's record) is listed on the
        // apply tab; accepting it goes to the server, whose answer makes them a friend.
        [Fact]
        public void FriendRequestIsAcceptedThroughTheServer()
        {
            WithServer(() =>
            {
                var prefab = UiFlowTests.PagePrefab<Friend_Apply>("Friend_Apply");
                PageMgr.PageLoader = name => prefab.gameObject;
                var page = (Friend_Apply)PageMgr.ShowPopPage("Friend_Apply");
                Assert.Equal("Rookie", page.ApplyList.GetItem(0).Alias);
                Assert.False(ProfileMgr.FriendSysProfile.IsFriend(10003));

                page.ApplyList.GetItem(0).OnTapAccept();
                RunUntil(() => ProfileMgr.FriendSysProfile.IsFriend(10003));
                Assert.True(ProfileMgr.FriendSysProfile.IsFriend(10003));
                Assert.True(page.NoApply);
                Assert.Equal(0, page.ApplyList.Count);
                Object.DestroyImmediate(prefab.gameObject);
            });
        }
    
        // Settings: music and picture quality chosen on the settings page are kept in the player's
        // local settings when it closes, and shown again next time; the 60 fps choice asks first,
        // and cancelling goes back to 30.
        [Fact]
        public void SettingsAreKeptInTheLocalSettings()
        {
            DataTests.LoadBundles(("encrypted/configfile", "gameEtc.xml", "<gameEtc><EnableLanguageSetting>true</EnableLanguageSetting></gameEtc>"));
            DataTests.ForgetTables();
            UiFlowTests.ResetPages();
            PageMgr.UIParent = new GameObject("UIParent", typeof(RectTransform)).transform;
            var setting = UiFlowTests.PagePrefab<PopPage_Setting>("PopPage_Setting");
            var confirm = UiFlowTests.PagePrefab<ConfirmPage>("ConfirmPage");
            PageMgr.PageLoader = name => name == "ConfirmPage" ? confirm.gameObject : setting.gameObject;
            bool music = ProfileMgr.LocalSettings.MusicOn;
            try
            {
                var page = (PopPage_Setting)PageMgr.ShowPopPage("PopPage_Setting");
                Assert.True(page.IsShowLangugeBtn);
                page.OnTapMusic();
                page.PictrueGroup = 2;
                page.FPSGroup = 1;
                var ask = (ConfirmPage)PageMgr.GetPage("ConfirmPage", null, false);
                Assert.True(ask.Shown);
                ask.OnTapLeftBtn();
                Assert.Equal(0, page.FPSGroup);
                page.OnTapClose();
                Assert.Equal(!music, ProfileMgr.LocalSettings.MusicOn);
                Assert.Equal(2, ProfileMgr.LocalSettings.PictrueQuality);

                page = (PopPage_Setting)PageMgr.ShowPopPage("PopPage_Setting");
                Assert.Equal(!music, page.IsMusicOpen);
                Assert.Equal(2, page.PictrueGroup);
                page.OnTapClose();
            }
            finally
            {
                ProfileMgr.LocalSettings.MusicOn = music;
                ProfileMgr.LocalSettings.PictrueQuality = 0;
                UiFlowTests.ResetPages();
                Object.DestroyImmediate(PageMgr.UIParent.gameObject);
                Object.DestroyImmediate(setting.gameObject);
                Object.DestroyImmediate(confirm.gameObject);
                DataTests.ForgetTables();
                DataTests.UnloadBundles();
            }
        }
    
        // Leaderboards: the season's top players come from the server and are listed by rank,
        // rank 1 first, with the player's own row marked.
        [Fact]
        public void TopPlayersAreListedByRank()
        {
            WithServer(() =>
            {
                var prefab = UiFlowTests.PagePrefab<TopPlayerPage>("TopPlayerPage");
                prefab.rect = new GameObject("Scroll", typeof(RectTransform), typeof(UnityEngine.UI.ScrollRect)).GetComponent<UnityEngine.UI.ScrollRect>();
                prefab.rect.transform.SetParent(prefab.transform, false);
                prefab.LoopItemWrapper = prefab.rect.gameObject.AddComponent<UIBinding.LoopItemWrapper>();
                var reward = UiFlowTests.PagePrefab<PopPage_ShowReward>("PopPage_ShowReward");
                var infoPrefab = UiFlowTests.PagePrefab<TopPlayerInfoPage>("PopPage_TopPlayerInfo");
                PageMgr.PageLoader = name => name == "PopPage_ShowReward" ? reward.gameObject
                    : name == "PopPage_TopPlayerInfo" ? infoPrefab.gameObject : prefab.gameObject;
                var page = (TopPlayerPage)PageMgr.ShowPopPage("TopPlayerPage");
                RunUntil(() => page.FirstName != null);
                Assert.Equal(new[] { "Ace", "Pilot" }, new[] { page.ItemList.GetItem(0).Name, page.ItemList.GetItem(1).Name });
                Assert.False(page.ItemList.GetItem(0).IsMy);
                Assert.True(page.ItemList.GetItem(1).IsMy);
                Assert.Equal("Falcon", page.FirstName);
                // Its season info: the rewards by rank (four tiers on the left, the rest on the right) and
                // the medals' reset table, whose top range is open.
                page.DetailInfo();
                var info = (TopPlayerInfoPage)PageMgr.GetPage("PopPage_TopPlayerInfo", null, false);
                Assert.Equal(new[] { 4, 1, 3 }, new[] { info.LeftGrid.Count, info.RightGrid.Count, info.CenterGrid.Count });
                Assert.Equal(80, info.RightGrid.GetItem(0).DiamondNum);
                MedalChangeItem top = info.CenterGrid.GetItem(2);
                Assert.Equal(("2000≤", "", 1500), (top.CurrentMinNum, top.CurrentMaxNum, top.ResetTo));
                // The login's season points and season reward; the reward is received through the server.
                Assert.Equal(10, page.MedalNum);
                Assert.True(page.HasReward);
                page.ClickReward();
                RunUntil(() => PageMgr.IsPageActice("PopPage_ShowReward"));
                Assert.True(PageMgr.GetPage("PopPage_ShowReward", null, false).Shown);
                Assert.Equal(150, UserProfile.Inst.Diamond);
                Assert.False(ProfileMgr.SeasonProfile.HasSeasonReward());
                Object.DestroyImmediate(reward.gameObject);
                Object.DestroyImmediate(prefab.gameObject);
                Object.DestroyImmediate(infoPrefab.gameObject);
            });
        }
    
        // Analytics: an event before the player's login is dropped; after it, the event reaches the
        // analytics SDK (its stand-in logs it) with the player's balance buckets.
        [Fact]
        public void AnalyticsEventsReachTheLogOnceLoggedIn()
        {
            // The calls are compiled where the game is built with TalkingData, so the test calls them as the game does.
            var account = typeof(GA.GameAnalysis).GetField("_account", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            System.Action<string> call = name => typeof(GA.GameAnalysis).GetMethod(name).Invoke(null, null);
            var log = new StringWriter();
            System.IO.TextWriter console = System.Console.Out;
            System.Console.SetOut(log);
            try
            {
                account.SetValue(null, null);
                call("GA_TapVideoAd");
                Assert.DoesNotContain("TalkingData event", log.ToString());
                UserProfile.Inst.Gold = 150;
                call("Login");
                call("GA_TapVideoAd");
                Assert.Contains("TalkingData event: 点击免费视频广告 {\"参数\":1,", log.ToString());
                Assert.Contains("\"金币区间\":\"101-200\"", log.ToString());
            }
            finally
            {
                System.Console.SetOut(console);
                account.SetValue(null, null);
                UserProfile.Inst.Gold = 0;
            }
        }
    
        // Chat: on the chat page's friend tab, a message to a friend (from the login's record) goes
        // through the chat client to their conversation and is filed there as the player's own.
        [Fact]
        public void FriendChatMessageIsSentAndFiled()
        {
            var configs = System.Linq.Enumerable.ToList(DataTests.ShippedConfigs());
            configs.RemoveAll(c => c.Item2 == "misc.json");
            configs.Add(("encrypted/configfile", "misc.json", "{\"FriendChatTimeLimit\":0}"));
            configs.AddRange(DataTests.ShippedConfigs("ui/prefabs"));
            WithServer(() =>
            {
                var avObject = new GameObject("AV");
                avObject.SetActive(false);
                avObject.AddComponent<AV>().Params = ScriptableObject.CreateInstance<AVParams>();
                avObject.SetActive(true);
                AV.CreatClient(UserProfile.Inst.id);
                RunUntil(() => AV.Connected);
                PageMgr.PageLoader = Loader.UIPrefabLoader;
                MessageHandler handler = MonoSingleton<MessageHandler>.Inst;
                try
                {
                    PageMgr.ShowBasePage("ChatPage", PageParam.Hash("BtnId", 2));
                    var chat = (Chat_FriendPage)PageMgr.GetPage("Chat_FriendPage", null, false);
                    chat.FriendItemList.GetItem(0).Click();
                    chat.Message = "Hi wingman";
                    EngineLoop.RunFrame();
                    chat.OnTapSend();
                    RunUntil(() => handler.FriendChatMessageHandler.GetFriendChatMessage("conv-10001-10002")?.Count > 0);
                    var filed = Assert.Single(handler.FriendChatMessageHandler.GetFriendChatMessage("conv-10001-10002"));
                    Assert.Equal("Hi wingman", filed.TextContent);
                    Assert.Equal(10001, filed.SenderId);
                    Assert.Equal("", chat.Message);
                }
                finally
                {
                    handler.Clear();
                    AV.Logout();
                    Object.DestroyImmediate(handler.gameObject);
                    Object.DestroyImmediate(avObject);
                }
            }, configs.ToArray());
        }
    

        // Calibration: the pause page's recalibrate counts down with play paused; at its end the
        // way the device is held counts as level flight, and play goes on.
        [Fact]
        public void RecalibrationTakesTheHeldPoseAsLevel()
        {
            UiFlowTests.ResetPages();
            PageMgr.UIParent = new GameObject("UIParent", typeof(RectTransform)).transform;
            var pause = UiFlowTests.PagePrefab<PopPage_Pause>("PopPage_Pause");
            var calibrate = UiFlowTests.PagePrefab<PopPage_Calibrate>("PopPage_Calibrate");
            PageMgr.PageLoader = name => name == "PopPage_Pause" ? pause.gameObject : calibrate.gameObject;
            var input = new InputSystemEF { inputAcceleration = new InputAcceleration() };
            FlightAcceleration.BindInputSystem(input);
            try
            {
                EngineLoop.Acceleration = new Vector3(0, 0, -1);
                FlightAcceleration.setNeutralVector();
                EngineLoop.Acceleration = new Vector3(0.3f, 0, -0.95f);
                for (int i = 0; i < 30; i++) input.DoUpdate();
                Assert.True(input.GetInput().magnitude > 0.5f);

                ((PopPage_Pause)PageMgr.ShowPopPage("PopPage_Pause")).OnTapReCalibrate();
                var page = (PopPage_Calibrate)PageMgr.GetPage("PopPage_Calibrate", null, false);
                Assert.True(page.Shown);
                Assert.True(TimeEx.IsPaused);
                EngineLoop.RunFrames(60);
                Assert.True(page.Shown);
                EngineLoop.RunFrames(120);
                Assert.False(page.Shown);
                Assert.False(TimeEx.IsPaused);
                for (int i = 0; i < 30; i++) input.DoUpdate();
                Assert.True(input.GetInput().magnitude < 0.05f);
            }
            finally
            {
                FlightAcceleration.ClearInputSystem();
                EngineLoop.Acceleration = Vector3.zero;
                UiFlowTests.ResetPages();
                Object.DestroyImmediate(PageMgr.UIParent.gameObject);
                Object.DestroyImmediate(pause.gameObject);
                Object.DestroyImmediate(calibrate.gameObject);
            }
        }
    }
}
