using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Dravinix;
using GameFramework;
using UnityEngine;
using UnityEngine.SceneManagement;
using VelviVo;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    // The main menu and the hangar (Level2) over the app's own data (Assets/), logged in against the
    // RPC stand-in with a player record: each job through its page's handler, to the request and the
    // server's answer applied to the profile and the page.
    [Collection("Engine")]
    public class HangarTests
    {
        static readonly string Assets = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../../Assets"));

        // The config tables and profiles that the game keeps for the whole run, dropped.
        static void Forget()
        {
            foreach (FieldInfo f in typeof(CfgDataCollection).GetFields(BindingFlags.NonPublic | BindingFlags.Static))
                if (!f.IsLiteral && !f.FieldType.IsValueType) f.SetValue(null, null);
            UserProfile.Inst.id = 0;
            ProfileMgr.Reset();
            PlayerPrefs.DeleteAll();
        }

        static void Until(Func<bool> done)
        {
            for (int i = 0; i < 2000 && !done(); i++) { EngineLoop.RunFrame(); Thread.Sleep(2); }
            Assert.True(done());
        }

        static T Page<T>(string name) where T : AbstractPage
        {
            Until(() => PageMgr.IsPageActice(name) && PageMgr.GetPage(name, null, false).Shown);
            return (T)PageMgr.GetPage(name, null, false);
        }

        // The hangar scene after the login with the record (a file of stubs/GameServer), as Level1
        // leaves it: the app's bundles loaded, the record's answer imported, Level2 with MainPage shown.
        static void InHangar(string record, Action run)
        {
            string url = (string)System.Text.Json.Nodes.JsonNode.Parse(File.ReadAllText(Path.Combine(Assets,
                "StreamingAssets/encrypted/scriptableconfig/ServerConfig.asset.json")))["_urls"]["EN"];
            // The server address for the region that this build has.
            string serverConfig = "{\"m_Script\":\"ServerConfig\",\"_urls\":{\"" + GameConfig.Region + "\":\"" + url + "\"},\"_timeOut\":5}";
            DataTests.LoadBundles(Directory.GetFiles(Path.Combine(Assets, "StreamingAssets"), "*", SearchOption.AllDirectories)
                .Select(f => (Path.GetRelativePath(Path.Combine(Assets, "StreamingAssets"), Path.GetDirectoryName(f)).Replace('\\', '/'),
                    Path.GetFileName(f), f.EndsWith("ServerConfig.asset.json") ? serverConfig : File.ReadAllText(f))).ToArray());
            typeof(ServerConfig).GetField("_loaded", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            Forget();
            LanguageManager.Inst.LoadLanguage();
            FilterWordManager.Init();
            PageMgr.PageLoader = UIBinding.UGUIItemCollectionBinding.PrefabLoader = Loader.UIPrefabLoader;
            var processer = AsyncJsonRPC.ResultProcesser;
            AsyncJsonRPC.ResultProcesser = RPCResultProcesser.Process;
            using var server = new GameServer.RpcServer(url, Path.Combine(AppContext.BaseDirectory, record));
            try
            {
                Task<JsonRPCResult> login = Client.Request("Login");
                Until(() => login.IsCompleted);
                Assert.True(login.Result.Success);
                Host.Scenes.Register(Assets);
                // A hangar (and its close-up camera) that an earlier page made on its own gives way to the scene's.
                if (MonoSingleton<Han>.Exist()) Object.DestroyImmediate(MonoSingleton<Han>.Inst.gameObject);
                if (MonoSingleton<CameraCloseUp>.Exist()) Object.DestroyImmediate(MonoSingleton<CameraCloseUp>.Inst.gameObject);
                SceneManager.LoadScene("Level2", LoadSceneMode.Additive);
                Page<MainPage>("MainPage");
                run();
            }
            finally
            {
                // The pages are left as the player leaves them for a fight: hidden, then gone with the scene.
                if (Dravinix.TutorialMgr.Inst.IsWork) Dravinix.TutorialMgr.Inst.StopWork();
                Dravinix.HangarGuider.Inst.CancelInvoke();
                foreach (AbstractPage page in Object.FindObjectsOfType<AbstractPage>()) page.Hide();
                EngineLoop.RunFrames(2);
                if (MonoSingleton<PageCache>.Exist()) MonoSingleton<PageCache>.Inst.Unload();
                if (MonoSingleton<PageCache>.Exist()) Object.DestroyImmediate(MonoSingleton<PageCache>.Inst.gameObject);
                SceneManager.UnloadSceneAsync("Level2");
                EngineLoop.RunFrames(2);
                AsyncJsonRPC.ResultProcesser = processer;
                UIBinding.UGUIItemCollectionBinding.PrefabLoader = null;
                typeof(ServerConfig).GetField("_loaded", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
                Forget();
                DataTests.UnloadBundles();
            }
        }

        // The planes: a card shows its plane in the hangar; the plane not owned is bought from its
        // card (PurchaseNormalPlane), the server's answer owns it, pays it and the hangar makes it
        // the player's plane.
        [Fact]
        public void APlaneIsShownBoughtAndMadeThePlayersPlane()
        {
            InHangar("player.json", () =>
            {
                var cards = Page<PlaneCardPage>("PlaneCardPage");
                var main = Page<MainPage>("MainPage");
                Assert.Equal("F-16 Falcon", main.planeAttr.CurrentPlaneName);
                cards.PlaneCardList.GetItem(1).Click();
                Assert.Equal("Su-27 Flanker", main.planeAttr.CurrentPlaneName);
                Assert.Equal(101, ProfileMgr.PlaneProfile.CurrentPlane);
                Assert.Equal((int)PlaneState.Unlocked, cards.PlaneCardList.GetItem(1).State);

                cards.OnTapBuy();
                var buy = Page<Hypermarket_Plane_BuyPage>("Hypermarket_Plane_BuyPage");
                Assert.Equal(2000, buy.Price);
                buy.BuyPlane();
                // The answer is handled off the main thread; the hangar shows the plane on a later frame.
                Until(() => !buy.Shown && !PageMgr.IsPageActice("BlockPage") && ProfileMgr.PlaneProfile.CurrentPlane == 102);
                Assert.Equal(new[] { 101, 102 }, ProfileMgr.PlaneProfile.OwnerPlanes);
                Assert.Equal(3000, UserProfile.Inst.Gold);
                Assert.Equal((int)PlaneState.Owner, cards.PlaneCardList.GetItem(1).State);
                Assert.Equal(102, ProfileMgr.PlaneProfile.CurrentPlane);
            });
        }
    
        // Weapons: the weapon page from the main menu lists the missiles; a missile bought from its
        // row (PopPage_BuyWeapon, PurchaseWeapon) is paid, stocked from the server's answer and
        // made the active missile; the cannon tab's own weapon likewise.
        [Fact]
        public void AMissileIsBoughtAndMadeActive()
        {
            InHangar("player.json", () =>
            {
                Page<MainPage>("MainPage").OnTapMissile();
                var weapons = Page<WeaponPage>("WeaponPage");
                WeaponContext row = weapons.WeaponList.GetItem(1);
                Assert.Equal(13, row.weaponId);
                Assert.Equal(0, row.State);
                row.OnTapBuy();
                var buy = Page<PopPage_BuyWeapon>("PopPage_BuyWeapon");
                Assert.Equal(500, buy.CostVal);
                buy.OnTapBuy();
                Until(() => row.State == 2);
                Assert.Equal(10, ProfileMgr.WeaponProfile.GetAmount(13));
                Assert.Equal(4500, UserProfile.Inst.Gold);
                Assert.Equal(13, ProfileMgr.LocalUserProfile.GetActiveWeapon(Dravinix.WeaponType.Missile));
                Assert.Equal(2, row.State);
                Assert.Equal(10, row.LeftAmt);
                // The cannon tab lists its own weapons at their prices; its second one is bought likewise.
                weapons.OnTapBtn(new object[] { 1 });
                WeaponContext cannon = weapons.WeaponList.GetItem(1);
                Assert.Equal(23, cannon.weaponId);
                Assert.Equal(500, cannon.CostVal);
                cannon.OnTapBuy();
                Page<PopPage_BuyWeapon>("PopPage_BuyWeapon").OnTapBuy();
                Until(() => cannon.State == 2 && UserProfile.Inst.Gold == 4000);
            });
        }
    
        // Equipment: research (the refit page) from the main menu; an engine tapped in its list is
        // made (PopPage_UpgradeEquipment, UpgradeEquipment), paid in power fragments and owned as
        // the server answers.
        [Fact]
        public void AnEngineIsMadeOnTheRefitPage()
        {
            InHangar("player.json", () =>
            {
                Page<MainPage>("MainPage").OnTapRefit();
                var equips = Page<Refit_EquipPage>("Refit_EquipPage");
                EquipContext engine = equips.EquipList.GetItem(0);
                Assert.False(engine.Own);
                engine.Click();
                var make = Page<PopPage_UpgradeEquipment>("PopPage_UpgradeEquipment");
                Assert.Equal(10, make.CostVal);
                make.OnTapUpgrade();
                Until(() => engine.Own && !PageMgr.IsPageActice("BlockPage"));
                Assert.Equal(1, ProfileMgr.EquipmentProfile.GetEquipmentRecordItem(101, 1).star);
                Assert.Equal(90, UserProfile.Inst.PowerFragment);
                Assert.Equal("lv0", engine.EquipLevel);
            });
        }
    
        // Coats: the refit page's coat tab lists the plane's coats; one not owned is bought from the
        // coat dialog (PopPage_BuyCoat, PurchaseCoatCommon), paid, owned as the server answers and
        // put on the plane; the tab follows a plane card tapped.
        [Fact]
        public void ACoatIsBoughtAndPutOn()
        {
            InHangar("player.json", () =>
            {
                Page<MainPage>("MainPage").OnTapRefit();
                Page<RefitPage>("RefitPage").OnTapCoat();
                var coats = Page<Refit_CoatPage>("Refit_CoatPage");
                CoatContext camo = coats.CoatList.GetItem(1);
                Assert.Equal(10101, camo.coatId);
                Assert.Equal(2, camo.State);
                camo.Click();
                coats.OnTapBtn();
                var buy = Page<Hypermarket_Coat_BuyPage>("PopPage_BuyCoat");
                Assert.Equal(1000, buy.Price);
                buy.BuyCoat();
                Until(() => camo.State == 5 && !PageMgr.IsPageActice("BlockPage"));
                Assert.Equal(10101, ProfileMgr.CoatProfile.GetActiveCoat(101));
                Assert.Equal(4000, UserProfile.Inst.Gold);
                // Another plane's card keeps that plane shown, and the tab lists its coats.
                Page<PlaneCardPage>("PlaneCardPage").PlaneCardList.GetItem(1).Click();
                Assert.Equal(102, MonoSingleton<Han>.Inst.CurrentPlaneId);
                Assert.Equal(10200, coats.CoatList.GetItem(0).coatId);
                Assert.False(coats.CoatList.GetItem(1).IsOut);
            });
        }
    
        // The shop's plane tab: today's offered plane (planeEtcInfo "push") is listed at its offer
        // price; bought from its dialog (PurchasePushPlane), it is the player's as the server answers.
        [Fact]
        public void AnOfferedPlaneIsBoughtFromTheShop()
        {
            InHangar("player.json", () =>
            {
                // The shop opened at its tab, as the game's redirects open it (its diamond tab needs the ad settings of the build's region).
                PageMgr.ShowBasePage("HypermarketPage", PageParam.Hash("Index", 2));
                var planes = Page<Hypermarket_PlanePage>("Hypermarket_PlanePage");
                Until(() => planes.PlaneItemList.Count == 1);
                HypermarketPlaneItem offer = planes.PlaneItemList.GetItem(0);
                Assert.Equal(205, offer.planeId);
                Assert.Equal(3000, offer.Price);
                offer.Click();
                var buy = Page<Hypermarket_Plane_BuyPage>("Hypermarket_Plane_BuyPage");
                buy.BuyPlane();
                Until(() => !buy.Shown && !PageMgr.IsPageActice("BlockPage"));
                Assert.Equal(new[] { 101, 205 }, ProfileMgr.PlaneProfile.OwnerPlanes);
                Assert.Equal(2000, UserProfile.Inst.Gold);
                Assert.Equal(2, ProfileMgr.PushPlaneProfile.GetPlanePushStatus(205));
            });
        }

        // The shop's coat tab lists the coats on sale that the player has not; one bought from its
        // dialog (PurchaseCoatCommon) is paid, owned as the server answers and leaves the list.
        [Fact]
        public void ACoatOnSaleIsBoughtFromTheShop()
        {
            InHangar("player.json", () =>
            {
                // The shop opened at its tab, as the game's redirects open it (its diamond tab needs the ad settings of the build's region).
                PageMgr.ShowBasePage("HypermarketPage", PageParam.Hash("Index", 3));
                var coats = Page<Hypermarket_CoatPage>("Hypermarket_CoatPage");
                Until(() => coats.CoatItemList.Count == 1);
                HypermarketCoatItem camo = coats.CoatItemList.GetItem(0);
                Assert.Equal(10101, camo.id);
                Assert.Equal(1000, camo.Price);
                camo.Click();
                Page<Hypermarket_Coat_BuyPage>("Hypermarket_Coat_BuyPage").BuyCoat();
                Until(() => coats.IsEmpty && !PageMgr.IsPageActice("BlockPage"));
                Assert.Contains(10101, ProfileMgr.CoatProfile.GetAllOwendCoats());
                Assert.Equal(4000, UserProfile.Inst.Gold);
            });
        }

        // The shop's give tab: a coat on sale given to a friend from its dialog, once confirmed, goes
        // to the server (GiveCoatToOther), whose answer takes its friendship coins.
        [Fact]
        public void ACoatIsGivenToAFriend()
        {
            // The shop shows its diamond tab again as a give tab opens: its ad settings are the
            // shipped build's region's (Resources GameConfig, region 1).
            ServerRegion region = GameConfig.Region;
            GameConfig.Region = (ServerRegion)1;
            try
            {
                InHangar("player.json", () =>
                {
                    PageMgr.ShowBasePage("HypermarketPage", PageParam.Hash("Index", 7));
                    Page<Give_PlanePage>("Give_PlanePage");
                    Page<HypermarketPage>("HypermarketPage").StandardModel.OnTapGiveBtn(2);
                    var coats = Page<Give_CoatPage>("Give_CoatPage");
                    Assert.Equal(10101, coats.CoatList.GetItem(0).id);
                    coats.CoatList.GetItem(0).Click();
                    var give = Page<PopPage_GiveCoat>("PopPage_GiveCoat");
                    Assert.Equal(50, give.CostVal);
                    Assert.Equal("Wingman", give.TargetList.GetItem(0).Alias);
                    give.TargetList.GetItem(0).Click();
                    Page<ConfirmPage>("ConfirmPage").OnTapRightBtn();
                    Until(() => UserProfile.Inst.CoinF == 50 && !PageMgr.IsPageActice("BlockPage"));
                    Assert.False(give.Shown);
                    // The coin page lists the friendship coin packs; its sale tab sells two coins at the
                    // shipped rate (SaleCoinF) with its tip; with no coins its OK sends nothing and tells nothing.
                    Page<HypermarketPage>("HypermarketPage").StandardModel.OnTapGiveBtn(3);
                    var coins = Page<Give_CoinPage>("Give_CoinPage");
                    Assert.Equal(100, coins.CoinList.GetItem(0).Amount);
                    coins.OnTapSale();
                    coins.OnTapAdd();
                    Assert.Equal(new[] { 50, 4 }, new[] { coins.CurrentNum, coins.GotDiamond });
                    coins.OnTapOk();
                    Until(() => UserProfile.Inst.Diamond == 104 && UserProfile.Inst.CoinF == 48 && !PageMgr.IsPageActice("BlockPage"));
                    Func<int> tips = () => Object.FindObjectsOfType<UnityEngine.UI.Text>().Count(t => t.name == "Tips_Recycle");
                    int sold = tips();
                    UserProfile.Inst.CoinF = 0;
                    coins.OnTapSale();
                    coins.OnTapOk();
                    Assert.Equal(sold, tips());
                });
            }
            finally
            {
                GameConfig.Region = region;
                // The diamond tab adds its profile listener at each bring-in and keeps it when it is
                // gone; the logins of later tests must not reach it.
                var listeners = (System.Collections.Generic.Dictionary<string, Delegate>)typeof(Messenger)
                    .GetField("eventTable", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                foreach (Delegate d in listeners["UserProfileUpdated"].GetInvocationList())
                    if (d.Target is DiamondPage) Messenger.RemoveListener("UserProfileUpdated", (Messegers.Callback)d);
            }
        }

        // Technology: the refit page's technology tab shows the plane's tree; its first tech,
        // upgraded from its dialog (PopPage_TechUpgrade, UpgradeTechnology), is paid and its level
        // is the server's.
        [Fact]
        public void ATechnologyIsUpgraded()
        {
            InHangar("player.json", () =>
            {
                Page<MainPage>("MainPage").OnTapRefit();
                Page<RefitPage>("RefitPage").OnTapTech();
                var tree = Page<Refit_TechPage>("Refit_TechPage");
                TechItemContext first = tree.TechTree.GetItem(0);
                Assert.Equal(1, first.TechPos);
                Assert.Equal("0/2", first.ProgressStr);
                first.Click();
                var upgrade = Page<PopPage_TechUpgrade>("PopPage_TechUpgrade");
                Assert.Equal(100, upgrade.CostVal);
                upgrade.OnTapUpgrade();
                Until(() => first.ProgressStr == "1/2" && !PageMgr.IsPageActice("BlockPage"));
                Assert.Equal(1, ProfileMgr.TechnologyProfile.GetTechLevel(101, 1));
                Assert.Equal(4900, UserProfile.Inst.Gold);
            });
        }
    
        // The repository: from the main menu, an item picked in the list is used from the item
        // dialog (Repository_SellPage, UseRepositoryRes), then one is sold (SellRepositoryRes); the
        // server's answers set what is left and the gold.
        [Fact]
        public void ARepositoryItemIsUsedAndSold()
        {
            InHangar("player.json", () =>
            {
                Page<MainPage>("MainPage").OnTapRepository();
                var repository = Page<RepositoryPage>("RepositoryPage");
                RepositoryItem vip = repository.RepositoryItemList.GetItem(1);
                Assert.Equal("2", vip.RepositoryItemAmount);
                vip.OnRepositoryItemClick();
                repository.OnUseClick();
                var dialog = Page<Repository_SellPage>("Repository_SellPage");
                Assert.False(dialog.IsUse);
                dialog.OnSoldClick();
                Until(() => vip.RepositoryItemAmount == "1" && !PageMgr.IsPageActice("BlockPage"));
                Assert.Equal(1, ProfileMgr.RepositoryProfile.GetAmount("VIP_7"));

                repository.OnSellClick();
                dialog = Page<Repository_SellPage>("Repository_SellPage");
                Assert.True(dialog.IsUse);
                Assert.Equal(50, dialog.ItemPrice);
                dialog.OnSoldClick();
                Until(() => UserProfile.Inst.Gold == 5050 && !PageMgr.IsPageActice("BlockPage"));
            });
        }
    
        // The player's name: the rename card of the repository opens the name dialog; an empty name
        // and one with a sensitive word are refused with the game's warning, a new one is confirmed
        // and sent (ChangeAlias), and the server's answer names the player and takes the card.
        [Fact]
        public void TheNameIsChangedWithTheRenameCardAndABadNameIsRefused()
        {
            InHangar("player.json", () =>
            {
                Page<MainPage>("MainPage").OnTapRepository();
                Page<RepositoryPage>("RepositoryPage").OnUseClick();
                var rename = Page<PopPage_ChangeAlias>("PopPage_ChangeAlias");
                Assert.Equal(1, rename.CardCnt);
                foreach (string bad in new[] { "  ", "admin" })
                {
                    rename.NewAlias = bad;
                    rename.OnTapOk();
                    Assert.True(rename.Shown);
                    Assert.False(PageMgr.IsPageActice("ConfirmPage"));
                }
                Assert.Equal(new[] { "NameIsNull", "SensitiveWordsWarning" }.Select(k => LanguageManager.GetValue(k)).OrderBy(t => t),
                    Object.FindObjectsOfType<UnityEngine.UI.Text>().Where(t => t.name == "Tips_Warning").Select(t => t.text).OrderBy(t => t));
                rename.NewAlias = "Maverick";
                rename.OnTapOk();
                Page<ConfirmPage>("ConfirmPage").OnTapCenterBtn();
                Until(() => UserProfile.Inst.UserAlias == "Maverick" && !PageMgr.IsPageActice("BlockPage"));
                Assert.Equal(0, ProfileMgr.RepositoryProfile.GetAmount("GMK_1"));
            });
        }
    
        // A price that the record's gold can't pay (eleven packs of missiles) shows the game's
        // warning (PopPage_NeedMoreMoney) with the diamonds that would make up the rest; nothing is
        // paid or sent.
        [Fact]
        public void APriceTheGoldCantPayShowsTheWarning()
        {
            InHangar("player.json", () =>
            {
                Page<MainPage>("MainPage").OnTapMissile();
                WeaponContext row = Page<WeaponPage>("WeaponPage").WeaponList.GetItem(1);
                for (int i = 0; i < 10; i++) row.OnTapAdd();
                Assert.False(row.MoneyEnough);
                row.OnTapBuy();
                var buy = Page<PopPage_BuyWeapon>("PopPage_BuyWeapon");
                Assert.Equal(5500, buy.CostVal);
                buy.OnTapBuy();
                var warning = Page<PopPage_NeedMoreMoney>("PopPage_NeedMoreMoney");
                Assert.Equal(LanguageManager.GetValue("NotEnoughResource"), warning.Title);
                Assert.True(warning.UseDiamond);
                Assert.True(warning.NeedDiamond > 0);
                Assert.Equal(5000, UserProfile.Inst.Gold);
                Assert.Equal(0, ProfileMgr.WeaponProfile.GetAmount(13));
            });
        }
    
        // The hangar tutorial for a new player (afterfight.json, back from the fight tutorial): the welcome gift, the basic plane
        // bought where fightBtn leads, the name given in the tutorial's dialog (ChangeAlias), then
        // fightBtn opens the modes and singleBtn is pointed at, then the survival button, whose tap
        // ends the tutorial.
        [Fact]
        public void TheHangarTutorialTakesANewPlayerFromTheGiftToTheModes()
        {
            InHangar("afterfight.json", () =>
            {
                var main = Page<MainPage>("MainPage");
                var guide = Page<HangarTutorialPage>("HangarTutorialPage");
                var reward = Page<VelviVo.GuideRewardPage>("GuideRewardPage");
                Assert.Equal(1000, reward.GoldVal);
                reward.OnTapAccept();
                Assert.Equal(1000, UserProfile.Inst.Gold);
                Assert.Equal(main.fightBtn, guide.mask.targetRect);

                main.OnTapFight();
                var buy = Page<Hypermarket_Plane_BuyPage>("Hypermarket_Plane_BuyPage");
                Assert.Equal(buy.buyBtn, guide.mask.targetRect);
                buy.BuyPlane();
                Until(() => reward.Shown && reward.Message == LanguageManager.GetValue("tHint_changeName"));
                Assert.Equal(new[] { 101 }, ProfileMgr.PlaneProfile.OwnerPlanes);

                reward.OnTapContinue();
                Assert.Equal(2, reward.State);
                reward.NewAlias = "Maverick";
                reward.OnTapChangeAlias();
                Until(() => reward.Message == LanguageManager.GetValue("tHint_useNewPlaneToFight"));
                Assert.Equal("Maverick", UserProfile.Inst.UserAlias);
                Assert.True(Dravinix.TutorialMgr.Inst.IsComplete(Dravinix.TutorialStage.Rename));

                reward.OnTapContinue();
                Assert.Equal(main.fightBtn, guide.mask.targetRect);
                main.OnTapFight();
                Assert.True(main.ModeVisible);
                Assert.Equal(main.singleBtn, guide.mask.targetRect);

                // singleBtn opens the single modes, where the survival button is pointed at; its tap
                // (SurverClick tells the tutorial so before the battle it starts) ends the tutorial.
                main.OnTapSingle();
                var modes = Page<SinglePersonModeSelectionPage>("SinglePersonModeSelectionPage");
                Until(() => guide.mask.targetRect == modes.surviveBtn);
                Dravinix.HangarGuider.Inst.OnActiveUIObjClick();
                Assert.False(Dravinix.TutorialMgr.Inst.IsWork);
            });
        }
    
        // The hangar tutorial's missile and engine stages (hangarguide.json): missileBtn to the
        // weapon page, where the tutorial's missile row and then the buy button are pointed at; back
        // in the hangar refitBtn, the power fragment gift, the engine and its create button, until
        // the engine is made and the tutorial ends.
        [Fact]
        public void TheHangarTutorialLeadsToTheMissilesAndTheEngine()
        {
            InHangar("hangarguide.json", () =>
            {
                var main = Page<MainPage>("MainPage");
                var guide = Page<HangarTutorialPage>("HangarTutorialPage");
                var reward = Page<VelviVo.GuideRewardPage>("GuideRewardPage");
                reward.OnTapContinue();
                Assert.Equal(main.missileBtn, guide.mask.targetRect);
                main.OnTapMissile();
                var weapons = Page<WeaponPage>("WeaponPage");
                Until(() => guide.mask.targetRect == weapons.scroll.content.GetChild(1));
                weapons.WeaponList.GetItem(1).OnTapBuy();
                var buy = Page<PopPage_BuyWeapon>("PopPage_BuyWeapon");
                Assert.Equal(buy.buyBtn, guide.mask.targetRect);
                buy.OnTapBuy();
                Until(() => reward.Shown && reward.Message == LanguageManager.GetValue("tHint_rentCompleted"));
                Assert.Equal(10, ProfileMgr.WeaponProfile.GetAmount(13));
                reward.OnTapContinue();
                reward.OnTapContinue();
                Assert.False(Dravinix.TutorialMgr.Inst.IsWork);

                weapons.OnTapReturn();
                Until(() => reward.Shown && reward.Message == LanguageManager.GetValue("tHint_unlockEquipCreate"));
                reward.OnTapContinue();
                Assert.Equal(main.refitBtn, guide.mask.targetRect);
                main.OnTapRefit();
                Until(() => reward.Shown && reward.PowerFragmentVal == 50);
                reward.OnTapAccept();
                Assert.Equal(50, UserProfile.Inst.PowerFragment);
                reward.OnTapContinue();
                var equips = Page<Refit_EquipPage>("Refit_EquipPage");
                Assert.Equal(equips.equipRoot.GetChild(0), guide.mask.targetRect);
                equips.EquipList.GetItem(0).Click();
                var make = Page<PopPage_UpgradeEquipment>("PopPage_UpgradeEquipment");
                Assert.Equal(make.createBtn, guide.mask.targetRect);
                make.OnTapUpgrade();
                make.createBtn.GetComponent<Dravinix.BindHGStateUIObj>().OnClick();
                Until(() => reward.Shown && reward.Message == LanguageManager.GetValue("tHint_engineCreated"));
                Until(() => equips.EquipList.GetItem(0).Own);
                reward.OnTapContinue();
                reward.OnTapContinue();
                Assert.False(Dravinix.TutorialMgr.Inst.IsWork);
                Assert.Equal(40, UserProfile.Inst.PowerFragment);
            });
        }
    }
}
