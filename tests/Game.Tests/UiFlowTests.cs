using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using GameFramework;
using Dravinix;
using UIBinding;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VelviVo;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    // The UI flow: the start scene Level0, game pages with their bindings, going back between
    // pages, and the server clock.
    [Collection("Engine")]
    public class UiFlowTests
    {
        static void Release<T>() where T : MonoSingleton<T>
        {
            if (MonoSingleton<T>.Exist()) Object.DestroyImmediate(MonoSingleton<T>.Inst.gameObject);
        }

        // A page prefab as the ui/prefabs bundle holds it: an inactive object with the page.
        internal static T PagePrefab<T>(string name) where T : AbstractPage
        {
            var prefab = new GameObject(name, typeof(RectTransform));
            prefab.SetActive(false);
            return prefab.AddComponent<T>();
        }

        static GameObject Child(Transform parent, string name)
        {
            var go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(parent, false);
            return go;
        }

        internal static void ResetPages()
        {
            if (MonoSingleton<PageCache>.Exist()) MonoSingleton<PageCache>.Inst.Unload();
            Release<PageCache>();
            EngineLoop.RunFrame();
        }

        // A loopback update server: answers the version check and the asset check.
        static HttpListener UpdateServer(string versionAnswer, string assetAnswer, out string url)
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            url = "http://127.0.0.1:" + ((IPEndPoint)l.LocalEndpoint).Port + "/";
            l.Stop();
            var server = new HttpListener();
            server.Prefixes.Add(url);
            server.Start();
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext ctx;
                    try { ctx = server.GetContext(); } catch (Exception) { return; }
                    byte[] bytes = Encoding.UTF8.GetBytes(ctx.Request.Url.AbsolutePath.Contains("version") ? versionAnswer : assetAnswer);
                    ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    ctx.Response.Close();
                }
            }) { IsBackground = true }.Start();
            return server;
        }

        static byte[] Bundle(string entry, string text)
        {
            var zip = new MemoryStream();
            using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
            using (var w = new StreamWriter(archive.CreateEntry(entry).Open()))
                w.Write(text);
            return zip.ToArray();
        }

        // The data of an installed app in a fresh data folder: the HardCode resource with the
        // bundle key, the synced bundles (manifest, the encrypted config bundle holding the
        // update settings, and the ui/prefabs bundle holding the ConfirmPage prefab).
        static void InstallApp(string url)
        {
            Application.DataFolder = Path.Combine(Path.GetTempPath(), "UiFlowTests-" + Guid.NewGuid().ToString("N"));
            PlayerPrefs.DeleteAll();
            Directory.CreateDirectory(Path.Combine(Application.dataPath, "Resources"));
            File.WriteAllText(Path.Combine(Application.dataPath, "Resources", "HardCode.asset.json"),
                "{\"_assetBundle\":\"" + DESEncryption.Encrypt("bundleK1", "HardCode") + "\"}");
            string dir = Path.Combine(Application.persistentDataPath, "Windows");
            Directory.CreateDirectory(Path.Combine(dir, "encrypted"));
            File.WriteAllText(Path.Combine(dir, "Windows"), "{\"Builds\":[{\"AssetBundleName\":\"encrypted/scriptableconfig\"},{\"AssetBundleName\":\"audio\"},{\"AssetBundleName\":\"ui/prefabs\"}]}");
            File.WriteAllBytes(Path.Combine(dir, "encrypted", "scriptableconfig"), DESEncryption.Encrypt(Bundle("AppUpdateSettings.asset.json",
                "{\"VersionUpdate\":\"" + url + "version\",\"AssetUpdate\":\"" + url + "asset\",\"Timeout\":5}"), HardCode.AssetBundle));
            File.WriteAllBytes(Path.Combine(dir, "audio"), Bundle("AudioConfig.json", "{}"));
            Directory.CreateDirectory(Path.Combine(dir, "ui"));
            File.WriteAllBytes(Path.Combine(dir, "ui", "prefabs"), Bundle("ConfirmPage.prefab.json",
                "{\"name\":\"ConfirmPage\",\"rect\":true,\"components\":{\"VelviVo.ConfirmPage\":{}},\"children\":[{\"name\":\"Close\",\"rect\":true," +
                "\"components\":{\"Button\":{},\"CanvasGroup\":{},\"UGUIActiveAlphaBinding\":{\"Path\":\"CloseVisible\",\"ActiveAlpha\":0.5,\"CanvasGroup\":\"Close\"}}}]}"));
            PlayerPrefs.SetInt("StreamingAssetsSynced", 1);
            PlayerPrefs.SetInt("StreamingAssetsUncompressed", 1);
        }

        // Runs the start scene, as its object holds Level0 with its AppUpdateMgr and the loading
        // page prefab, on an installed app against a loopback update server.
        static void RunStart(string versionAnswer, string assetAnswer, Action run)
        {
            string dataFolder = Application.DataFolder;
            var processer = AsyncJsonRPC.ResultProcesser;
            using var server = UpdateServer(versionAnswer, assetAnswer, out string url);
            InstallApp(url);
            var go = new GameObject("Level0");
            go.SetActive(false);
            var level0 = go.AddComponent<Level0>();
            level0.AppUpdateMgr = go.AddComponent<AppUpdateMgr>();
            GameObject loadingPrefab = level0.LoadingPagePrefab = PagePrefab<LoadingPage>("LoadingPage").gameObject;
            try
            {
                go.SetActive(true);
                Assert.Equal(new Func<string, GameObject>(Loader.UIPrefabLoader), PageMgr.PageLoader);
                run();
            }
            finally
            {
                ResetPages();
                foreach (var o in new[] { go, loadingPrefab }) Object.DestroyImmediate(o);
                Release<TempData>();
                Release<XLuaEnvManager>();
                Release<LanguageManager>();
                var unload = ABManager.Unload();
                while (unload.MoveNext()) { }
                Object.DestroyImmediate(Object.FindObjectOfType<ABManager>().gameObject);
                AsyncJsonRPC.ResultProcesser = processer;
                Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
                PlayerPrefs.DeleteAll();
                string temp = Application.DataFolder;
                Application.DataFolder = dataFolder;
                Directory.Delete(temp, true);
            }
        }

        static void RunUntil(Func<bool> done)
        {
            for (int i = 0; i < 1000 && !done(); i++) { EngineLoop.RunFrame(); Thread.Sleep(2); }
        }

        // The start: Level0 wires the loaders, shows the loading page, syncs the bundles and asks
        // the update server; an offered new version stops the bar and shows the ConfirmPage whose
        // button opens the download address.
        [Fact]
        public void StartShowsLoadingPageAndOffersNewVersion()
        {
            RunStart("{\"Upgrade\":true,\"Url\":\"http://example.invalid/app.apk\"}", "", () =>
            {
                Assert.Equal(new Func<string, GameObject>(Loader.UIPrefabLoader), UGUIItemCollectionBinding.PrefabLoader);
                Assert.Equal(new Func<string, Sprite>(SpriteCache.Get), UGUIImageBinding.SpriteLoader);
                Assert.Equal(new Func<string, object[], string>(LanguageManager.GetValue), TextBinding.I18NModifier);
                EngineLoop.RunFrames(3);
                var loading = (LoadingPage)PageMgr.GetPage("LoginPage");
                Assert.True(loading.Shown);
                Assert.True(loading.LoadingProgress > 0);
                RunUntil(() => PageMgr.IsPageActice("ConfirmPage"));
                var confirm = (ConfirmPage)PageMgr.GetPage("ConfirmPage");
                Assert.Equal("VersionUpgradeTitle", confirm.Title);
                Assert.Equal(1, confirm.BtnNum);
                Assert.Equal("Ok", confirm.CenterBtnTxt);
                // The page is a copy of the bundled prefab, its binding set from it; only the copy woke.
                var closeAlpha = confirm.transform.Find("Close").GetComponent<CanvasGroup>();
                Assert.Same(closeAlpha, confirm.GetComponentInChildren<UGUIActiveAlphaBinding>().CanvasGroup);
                Assert.Equal(0.5f, closeAlpha.alpha);
                Assert.Equal(1f, Loader.UIPrefabLoader("ConfirmPage").transform.Find("Close").GetComponent<CanvasGroup>().alpha);
                Assert.Single(Object.FindObjectsOfType<ConfirmPage>());
                float stopped = loading.LoadingProgress;
                EngineLoop.RunFrames(3);
                Assert.Equal(stopped, loading.LoadingProgress);

                string opened = null;
#pragma warning disable CS0618
                Application.RegisterLogCallback((text, stack, type) => { if (text.StartsWith("OpenURL: ")) opened = text.Substring(9); });
                confirm.OnTapCenterBtn();
                Application.RegisterLogCallback(null);
#pragma warning restore CS0618
                Assert.Equal("http://example.invalid/app.apk", opened);
            });
        }

        // Start rules: offline, the disconnect page is shown once and the checks wait; online, it
        // goes and the asset update waits for the player's consent before Level1 is loaded.
        [Fact]
        public void StartWaitsForNetworkAndAssetUpdateConsent()
        {
            EngineLoop.RegisterScene("Level1", () => { });
            RunStart("{\"Upgrade\":false}", "{\"totalSize\":2048,\"downloadList\":{\"Windows_ui_new\":{\"md5\":\"0\",\"size\":2048}}}", () =>
            {
                Application.internetReachability = NetworkReachability.NotReachable;
                RunUntil(() => PageMgr.IsPageActice("ConfirmPage"));
                var confirm = (ConfirmPage)PageMgr.GetPage("ConfirmPage");
                PageParam shown = confirm.Param;
                Assert.Equal("ConnectFailed", confirm.Title);
                EngineLoop.RunFrames(5);
                Assert.Same(shown, confirm.Param);

                Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
                RunUntil(() => confirm.Shown && confirm.Param != shown);
                Assert.Equal("AssetUpdateTitle", confirm.Title);
                Assert.Equal(2, confirm.BtnNum);
                Assert.Equal("Update", confirm.RightBtnTxt);
                EngineLoop.RunFrames(30);
                Assert.NotEqual("Level1", SceneManager.GetActiveScene().name);

                confirm.OnTapRightBtn();
                RunUntil(() => SceneManager.GetActiveScene().name == "Level1");
                Assert.Equal("Level1", SceneManager.GetActiveScene().name);
                Assert.True(MonoSingletonAC<TempData>.Inst.Has("LoadingTip"));
            });
        }

        // ConfirmPage: its bound close button follows the model; the tapped button's action runs
        // once the page has played its closing tween; a close tap runs no action, and does nothing
        // on a page that is not cancelable.
        [Fact]
        public void ConfirmPageRunsTappedActionOnceClosed()
        {
            ResetPages();
            ConfirmPage prefab = PagePrefab<ConfirmPage>("ConfirmPage");
            prefab.gameObject.AddComponent<CanvasGroup>();
            prefab.gameObject.AddComponent<PageAlphaTweener>().Reset();
            GameObject close = Child(prefab.transform, "Close");
            close.AddComponent<Button>();
            close.AddComponent<UGUIInteractableBinding>().Path = "Cancelable";
            var closeAlpha = close.AddComponent<UGUIActiveAlphaBinding>();
            closeAlpha.CanvasGroup = close.AddComponent<CanvasGroup>();
            closeAlpha.Path = "CloseVisible";
            Child(prefab.transform, "Right").AddComponent<Button>();
            PageMgr.PageLoader = name => name == "ConfirmPage" ? prefab.gameObject : null;
            var page = (ConfirmPage)PageMgr.GetPage("ConfirmPage");
            Button closeButton = page.transform.Find("Close").GetComponent<Button>();
            closeButton.onClick.AddListener(page.OnTapClose);
            Button rightButton = page.transform.Find("Right").GetComponent<Button>();
            rightButton.onClick.AddListener(page.OnTapRightBtn);
            var log = new List<string>();

            ConfirmPage.Show("T", "M", "No", () => log.Add("left"), "Yes", () => log.Add("right"), false, false);
            Assert.Equal(2, page.BtnNum);
            Assert.Equal("Yes", page.RightBtnTxt);
            Assert.False(closeButton.interactable);
            Assert.Equal(0f, closeButton.GetComponent<CanvasGroup>().alpha);
            closeButton.onClick.Invoke();
            Assert.True(page.Shown);
            rightButton.onClick.Invoke();
            EngineLoop.RunFrame();
            Assert.Empty(log);
            Assert.True(page.gameObject.activeSelf);
            EngineLoop.RunFrames(10);
            Assert.False(page.gameObject.activeSelf);
            Assert.Equal(new[] { "right" }, log);

            ConfirmPage.Show("T", "M", "Ok", () => log.Add("center"));
            Assert.Equal(1, page.BtnNum);
            Assert.True(closeButton.interactable);
            Assert.Equal(1f, closeButton.GetComponent<CanvasGroup>().alpha);
            closeButton.onClick.Invoke();
            EngineLoop.RunFrames(10);
            Assert.False(page.Shown);
            Assert.Equal(new[] { "right" }, log);
            ResetPages();
            Object.DestroyImmediate(prefab.gameObject);
        }

        // The reward pop-up lists the rewards it is handed through its item collection binding,
        // shows them one after another, a first tap shows the rest at once, a second closes it.
        [Fact]
        public void RewardPopupListsRewardsAndRevealsThemInTurn()
        {
            ResetPages();
            var sprites = new Dictionary<string, Sprite>();
            UGUIImageBinding.SpriteLoader = name => sprites.TryGetValue(name, out Sprite s) ? s : sprites[name] = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero);
            var item = new GameObject("RewardItem", typeof(RectTransform));
            item.AddComponent<Image>();
            item.AddComponent<UGUIImageBinding>().Path = "Target.Icon";
            var shown = item.AddComponent<UGUIActiveAlphaBinding>();
            shown.CanvasGroup = item.AddComponent<CanvasGroup>();
            shown.Path = "ShowContent";
            UGUIItemCollectionBinding.PrefabLoader = path => path == "RewardItem" ? item : null;
            PopPage_ShowReward prefab = PagePrefab<PopPage_ShowReward>("PopPage_ShowReward");
            prefab.scroll = Child(prefab.transform, "Scroll").AddComponent<ScrollRect>();
            GameObject grid = Child(prefab.scroll.transform, "Content");
            prefab.scroll.content = (RectTransform)grid.transform;
            var list = grid.AddComponent<UGUIItemCollectionBinding>();
            list.Path = "RewardList";
            list.PrefabPath = "RewardItem";
            PageMgr.PageLoader = name => name == "PopPage_ShowReward" ? prefab.gameObject : null;

            var rewards = new List<ChestRewardResponseItem> { new ChestRewardResponseItem { resId = "gold", amount = 500 }, new ChestRewardResponseItem { resId = "diamond", amount = 20 } };
            var page = (PopPage_ShowReward)PageMgr.ShowPopPage("PopPage_ShowReward", PageParam.Hash("rewardList", rewards));
            Transform items = page.scroll.content;
            Assert.Equal(2, items.childCount);
            Assert.Same(sprites["Icon_Gold"], items.GetChild(0).GetComponent<Image>().sprite);
            Assert.Same(sprites["Icon_Diamond"], items.GetChild(1).GetComponent<Image>().sprite);
            Assert.Equal(20, page.RewardList.GetItem(1).Amt);
            Func<int, float> alpha = i => items.GetChild(i).GetComponent<CanvasGroup>().alpha;
            Assert.Equal(0f, alpha(0));
            EngineLoop.RunFrames(9);
            Assert.Equal(1f, alpha(0));
            Assert.Equal(0f, alpha(1));

            page.OnTapClose();
            EngineLoop.RunFrames(7);
            Assert.True(page.Shown);
            Assert.Equal(1f, alpha(1));
            page.OnTapClose();
            Assert.False(page.gameObject.activeSelf);
            Assert.Empty(page.Param);
            ResetPages();
            Object.DestroyImmediate(prefab.gameObject);
            Object.DestroyImmediate(item);
        }

        // A page with a model: the gift-code page shows its hint, the typed code reaches the model
        // through the two-way input binding, and the model's close tap closes the page.
        [Fact]
        public void CouponPageTakesTypedCodeAndClosesThroughItsModel()
        {
            ResetPages();
            CouponPage prefab = PagePrefab<CouponPage>("CouponPage");
            var input = Child(prefab.transform, "Code").AddComponent<InputField>();
            input.gameObject.AddComponent<UGUIInputBinding>().Path = "StandardModel.Code";
            PageMgr.PageLoader = name => name == "CouponPage" ? prefab.gameObject : null;

            var page = (CouponPage)PageMgr.ShowPopPage("CouponPage");
            Assert.Equal("GiftTip", page.StandardModel.Info);
            page.GetComponentInChildren<InputField>().text = "GIFT2019";
            Assert.Equal("GIFT2019", page.StandardModel.Code);
            page.StandardModel.OnTapClose();
            Assert.False(page.gameObject.activeSelf);
            ResetPages();
            Object.DestroyImmediate(prefab.gameObject);
        }

        class PlainPage : AbstractPage
        {
        }

        // Back: a redirect hides the pop pages and records where the player came from; returning
        // shows that base page again and re-opens its pop page with its former param; no origin
        // goes back to MainPage.
        [Fact]
        public void ReturnToPageRestoresOriginAndItsPopPage()
        {
            ResetPages();
            PlainPage prefab = PagePrefab<PlainPage>("Plain");
            PageMgr.PageLoader = name => prefab.gameObject;
            PageMgr.ShowBasePage("A");
            AbstractPage pop = PageMgr.ShowPopPage("Pop", PageParam.Hash("n", 7));

            PageHepler.RedircetToBasePage("B", "A", fromPopPage: "Pop");
            AbstractPage b = PageMgr.GetPage("B");
            Assert.True(b.Shown);
            Assert.False(pop.Shown);
            PageHepler.ReturnToPage((string)b.Param["fromBasePage"], null, (string)b.Param["fromPopPage"]);
            Assert.False(b.Shown);
            Assert.True(PageMgr.IsPageActice("A"));
            Assert.True(pop.Shown);
            Assert.Equal(PageType.PopPage, pop.PageType);
            Assert.Equal(7, pop.Param["n"]);

            PageHepler.ReturnToPage("");
            Assert.True(PageMgr.IsPageActice("MainPage"));
            Assert.False(pop.Shown);
            ResetPages();
            Object.DestroyImmediate(prefab.gameObject);
        }

        // The server clock: each server answer's time (ms, as RPCResultProcesser hands it over)
        // resets it, it runs on with real time, and its week starts on Monday in the server's
        // zone (UTC+8).
        [Fact]
        public void ServerClockRunsOnFromTheLastServerTime()
        {
            Release<TimeManager>();
            // Sunday 2019-09-15 20:00 UTC is Monday 04:00 in the server's zone.
            double ms = (new DateTime(2019, 9, 15, 20, 0, 0, DateTimeKind.Utc) - TimeManager.UNIX_START).TotalMilliseconds;
            MonoSingleton<TimeManager>.Inst.ResetServerTime(ms);
            EngineLoop.RunFrames(60);
            Assert.Equal(ms / 1000 + 2, TimeManager.Inst.ServerTime);
            Assert.Equal(new DateTime(2019, 9, 16), TimeManager.Inst.WeekFirstDay);
            Release<TimeManager>();
        }

        // The start program (host/) in a fresh data folder, with the player's touches on stdin;
        // what it printed.
        static string RunHost(string touches)
        {
            string dir = Path.Combine(Path.GetTempPath(), "HostRun-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var start = new System.Diagnostics.ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Host.dll") + "\"")
            {
                WorkingDirectory = dir, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
            };
            using var host = System.Diagnostics.Process.Start(start);
            host.StandardInput.Write(touches);
            host.StandardInput.Close();
            var error = host.StandardError.ReadToEndAsync();
            string output = host.StandardOutput.ReadToEnd();
            host.WaitForExit();
            Directory.Delete(dir, true);
            return output + error.Result;
        }

        // The login job from the start: Level0's checks against the update server, the server pick
        // and Level1's login against the RPC server reach Level2 with MainPage shown; a login that
        // finds no server shows the game's warning instead.
        [Fact]
        public void LoginFromTheStartReachesMainPageAndAFailedLoginWarns()
        {
            const string enter = "wait SelectServerPage\nset SelectServerPage.IsAgree true\ntap SelectServerPage.OnTapEnterGame\n";
            string run = RunHost(enter + "wait MainPage\nquit\n");
            Assert.Contains("LoginSuccess : 10001", run);
            Assert.Contains("[wait] MainPage shown", run);
            Assert.DoesNotContain("Exception", run);

            // The RPC server's address held by a listener that drops each call.
            string url = (string)System.Text.Json.Nodes.JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory,
                "../../../../../Assets/StreamingAssets/encrypted/scriptableconfig/ServerConfig.asset.json")))["_urls"]["EN"];
            var held = new TcpListener(IPAddress.Loopback, new Uri(url).Port);
            held.Start();
            new Thread(() => { try { while (true) held.AcceptTcpClient().Close(); } catch (SocketException) { } }) { IsBackground = true }.Start();
            try { run = RunHost(enter + "wait ConfirmPage\nlook ConfirmPage\nquit\n"); }
            finally { held.Stop(); }
            Assert.Contains("[look] ConfirmPage Title = \"Warning\"", run);
            Assert.DoesNotContain("MainPage", run);
        }
    }
}