using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Dravinix;
using GameFramework;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    // The data side: config tables, the server RPC, local profiles and localisation.
    [Collection("Engine")]
    public class DataTests
    {
        const string BundleKey = "DataTest";

        static string BundleDir { get { return Path.Combine(Application.persistentDataPath, Common.Utility.GetPlatformName()); } }

        // Lays bundles (name, entry file, text) where the game reads them, those under "encrypted/"
        // encrypted, and loads them through ABManager as AppUpdateMgr does.
        internal static void LoadBundles(params (string bundle, string entry, string text)[] assets)
        {
            UnloadBundles();
            var manifest = new AssetBundleManifest { Builds = assets.Select(a => a.bundle).Distinct().Select(n => new AssetBundleManifest.AssetBundleBuild { AssetBundleName = n }).ToArray() };
            foreach (var bundle in assets.GroupBy(a => a.bundle))
            {
                var ms = new MemoryStream();
                using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
                    foreach (var a in bundle)
                        using (var w = new StreamWriter(zip.CreateEntry(a.entry).Open())) w.Write(a.text);
                string path = Path.Combine(BundleDir, bundle.Key);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllBytes(path, bundle.Key.StartsWith("encrypted/") ? DESEncryption.Encrypt(ms.ToArray(), BundleKey) : ms.ToArray());
            }
            File.WriteAllText(Path.Combine(BundleDir, Common.Utility.GetPlatformName()), manifest.ToJson());
            ABManager.InitializeEncryption(BundleKey, DESEncryption.Decrypt);
            ABManager.Initialize();
            var load = Object.FindObjectOfType<ABManager>().LoadAllAssetbundles();
            while (load.MoveNext()) { }
        }

        internal static void UnloadBundles()
        {
            var unload = ABManager.Unload();
            while (unload.MoveNext()) { }
            if (Directory.Exists(BundleDir)) Directory.Delete(BundleDir, true);
        }

        // Drops a table or setting that the game caches for the whole run, so the next read loads it anew.
        internal static void ForgetCached(System.Type type, string field, object value = null)
        {
            type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
        }

        static IExpCfgData LoadExpTable(string rows)
        {
            LoadBundles(("encrypted/configfile", "expData.txt", rows));
            ForgetCached(typeof(CfgDataCollection), "_ExpCfgData");
            try { return CfgDataCollection.GetExpCfgData(); }
            finally { ForgetCached(typeof(CfgDataCollection), "_ExpCfgData"); UnloadBundles(); }
        }

        // Config data: the exp table is read from "expData" of the config bundle (Dravinix.ConfigDataHelper
        // through Loader) when CfgDataCollection first hands it out, and answers from its rows.
        [Fact]
        public void ExpTableLoadsItsRowsFromTheConfigBundle()
        {
            IExpCfgData exp = LoadExpTable("{\"1\":{\"exp\":0,\"p1\":100,\"p2\":1},\"2\":{\"exp\":100,\"p1\":150,\"p2\":2},\"3\":{\"exp\":250,\"p1\":200,\"p2\":3}}");
            Assert.Equal(3, exp.MaxLevel);
            Assert.Equal(2, exp.GetLevel(175));
            Assert.Equal(0.5f, exp.CalcLevelProgress(175));
            Assert.Equal(150, exp.GetLevelUpNeedExp(2));
            Assert.Equal(150, exp.GetDailyGold(2));
            Assert.Equal(2, exp.GetDailyESE(2));
        }

        // Level lookups clamp to the table's levels; a level missing from it can never be reached.
        [Fact]
        public void ExpLookupsClampTheLevelAndSkipAMissingOne()
        {
            IExpCfgData exp = LoadExpTable("{\"1\":{\"exp\":0,\"p1\":100},\"2\":{\"exp\":100,\"p1\":150},\"4\":{\"exp\":400,\"p1\":300}}");
            Assert.Equal(100, exp.GetDailyGold(0));
            Assert.Equal(300, exp.GetDailyGold(9));
            Assert.Equal(0, exp.GetDailyGold(3));
            Assert.Equal(int.MaxValue, exp.GetMinExp(3));
            Assert.Equal(2, exp.GetLevel(399));
            Assert.Equal(4, exp.GetLevel(5000));
            Assert.Equal(1, exp.GetLevel(-5));
            Assert.Equal(int.MaxValue, exp.GetLevelUpNeedExp(4));
            Assert.Equal(1f, exp.CalcLevelProgress(5000));
            Assert.Equal(0f, exp.CalcLevelProgress(-5));
        }

        internal static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        // Points the ServerConfig asset of the scriptable-config bundle at url, with the other bundled
        // assets, and registers RPCResultProcesser as Level0 does; undone by EndRpc.
        internal static void BeginRpc(string url, params (string bundle, string entry, string text)[] assets)
        {
            LoadBundles(assets.Append(("encrypted/scriptableconfig", "ServerConfig.asset.json",
                "{\"m_Script\":\"ServerConfig\",\"_urls\":{\"" + GameConfig.Region + "\":\"" + url + "\"},\"_timeOut\":5}")).ToArray());
            ForgetCached(typeof(ServerConfig), "_loaded", false);
            AsyncJsonRPC.ResultProcesser += RPCResultProcesser.Process;
        }

        internal static void EndRpc()
        {
            AsyncJsonRPC.ResultProcesser -= RPCResultProcesser.Process;
            ForgetCached(typeof(ServerConfig), "_loaded", false);
            UnloadBundles();
        }

        static JsonRPCResult Await(Task<JsonRPCResult> task)
        {
            for (int i = 0; i < 1000 && !task.IsCompleted; i++) { EngineLoop.RunFrame(); Thread.Sleep(2); }
            return task.Result;
        }

        // Client.Request of method against a loopback server that answers with status and body.
        static JsonRPCResult Rpc(string method, int status, string answer)
        {
            string url = "http://127.0.0.1:" + FreePort() + "/rpc/";
            using var server = new HttpListener();
            server.Prefixes.Add(url);
            server.Start();
            Task serve = server.GetContextAsync().ContinueWith(t =>
            {
                var ctx = t.Result;
                byte[] bytes = Encoding.UTF8.GetBytes(answer);
                ctx.Response.StatusCode = status;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            });
            BeginRpc(url);
            try
            {
                JsonRPCResult result = Await(Client.Request(method, 42));
                serve.Wait(1000);
                return result;
            }
            finally { EndRpc(); }
        }

        // Login as Level1 sends it, to the game server (the stand-in with the player record that
        // ships): the answer sets the server clock and fills UserProfile, the hangar's planes and the
        // finished tutorial stages before Level1 sees it, so Level1 goes on to Level2.
        [Fact]
        public void LoginImportsThePlayerRecord()
        {
            string url = "http://127.0.0.1:" + FreePort() + "/rpc";
            using var server = new GameServer.RpcServer(url, Path.Combine(System.AppContext.BaseDirectory, "player.json"));
            BeginRpc(url, ("encrypted/configfile", "planeEtcInfo.txt", "{\"101\":{\"ord\":1}}"));
            ForgetCached(typeof(CfgDataCollection), "_PlaneEtcInfoCfgData");
            try
            {
                ProfileMgr.Reset();
                bool[] seen = null;
                Await(Client.Request(new JsonRPCParam("Login"), (p, r) =>
                    seen = new[] { r.Success, UserProfile.Inst.id == 10001, MonoSingletonAC<Dravinix.TutorialMgr>.Inst.IsComplete(Dravinix.TutorialStage.LearnFight) }));
                Assert.Equal(new[] { true, true, true }, seen);
                Assert.Equal("Pilot", UserProfile.Inst.UserAlias);
                Assert.Equal(5000, UserProfile.Inst.Gold);
                Assert.Equal(new[] { 101 }, ProfileMgr.PlaneProfile.OwnerPlanes);
                Assert.True(MonoSingletonAC<Dravinix.TutorialMgr>.Inst.IsComplete(Dravinix.TutorialStage.Rename));
                Assert.InRange(TimeManager.Inst.ServerTime, (System.DateTime.UtcNow - TimeManager.UNIX_START).TotalSeconds - 60, (System.DateTime.UtcNow - TimeManager.UNIX_START).TotalSeconds + 60);
            }
            finally
            {
                UserProfile.Inst.id = 0;
                ProfileMgr.Reset();
                ForgetCached(typeof(CfgDataCollection), "_PlaneEtcInfoCfgData");
                EndRpc();
            }
        }

        // An error answer reaches its handler (a team that is gone shows a warning tip); a failed
        // post is a network error and imports nothing.
        [Fact]
        public void RpcErrorsReachTheirHandlers()
        {
            JsonRPCResult result = Rpc("JoinTeam", 200, "{\"jsonrpc\":\"2.0\",\"id\":1,\"error\":{\"code\":-50111,\"message\":\"no such team\"}}");
            Assert.False(result.Success);
            Assert.Equal(-50111, result.Code);
            Assert.Equal("no such team", result.ErrorMsg);
            GameObject tip = GameObject.Find("Tips_Warning");
            Assert.Equal("JoinTeamFailed_3", tip.GetComponent<Text>().text);
            Object.DestroyImmediate(tip);

            UserProfile.Inst.UserAlias = "Ace";
            result = Rpc("Login", 500, "{\"result\":{\"UserAlias\":\"Bad\"}}");
            Assert.Equal(AcountResultCode.NetworkError, result.Code);
            Assert.Equal("Ace", UserProfile.Inst.UserAlias);
        }

        // A session switch as Level1 does it (ResetLocalData, then LoginSuccess imports the local data).
        static void Login(int id)
        {
            UserProfile.Inst.id = id;
            ProfileMgr.Reset();
            ProfileMgr.LocalSettings.ClearKeyCaches();
            ProfileMgr.LocalUserProfile.ClearKeyCaches();
            ProfileMgr.LocalSettings.Reload();
            ProfileMgr.LocalUserProfile.ImportLocalUserData();
        }

        // The config files that the import of local data reads (naval battle missions, plane names).
        static void LoadProfileConfigs()
        {
            PlayerPrefs.DeleteAll();
            LoadBundles(("encrypted/configfile", "navalBattleUnitData.xml", "<Missions/>"), ("encrypted/configfile", "sceneCode.txt", "{}"),
                ("encrypted/configfile", "navalBattleRewardData.txt", "{}"), ("encrypted/configfile", "planeMiscCfg.txt", PlaneMisc));
        }

        // Plane names by id; the plane config has every section, empty ones too.
        static readonly string PlaneMisc = "{\"planePrefab\":{\"101\":\"F16\",\"102\":\"Su27\"}," + string.Join(",", ("planeMaterial planeTexture planeShadow weaponName missilePrefab " +
            "planeShadowDisplayScale airportPlaneScale hangarPlaneScale planeDisplayPosition planeDisplayRotation planeShadowDisplayPosition planeEngineFlamePosition " +
            "planeEngineFlameScale planeShadowPositionDic_Hangar planeShadowScaleDic_Hangar planeShadowPositionDic_Airport planeShadowScaleDic_Airport planeDisplayPositionDic_Airport")
            .Split(' ').Select(k => "\"" + k + "\":{}")) + "}";

        static void ForgetProfileConfigs()
        {
            PlayerPrefs.DeleteAll();
            UserProfile.Inst.id = 0;
            ProfileMgr.LocalUserProfile.ClearKeyCaches();
            ProfileMgr.LocalSettings.ClearKeyCaches();
            ForgetCached(typeof(CfgDataCollection), "_NavalBattleCfgData");
            ForgetCached(typeof(CfgDataCollection), "_PlaneMiscCfgData");
            UnloadBundles();
        }

        // Local profiles: a setting LocalUserProfile saves is there when the player logs in again,
        // kept apart from another account's on the same device.
        [Fact]
        public void LocalProfileSettingIsBackAfterTheNextLogin()
        {
            LoadProfileConfigs();
            try
            {
                Login(7001);
                ProfileMgr.LocalUserProfile.IsControlPad = true;
                ProfileMgr.LocalUserProfile.Save();
                Assert.Contains("\"7001_IsControlPad\":1", File.ReadAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.json")));
                Login(7002);
                Assert.False(ProfileMgr.LocalUserProfile.IsControlPad);
                Login(7001);
                Assert.True(ProfileMgr.LocalUserProfile.IsControlPad);
            }
            finally { ForgetProfileConfigs(); }
        }

        // A newly unlocked plane is listed once by its prefab name and stays new over logins until
        // it has been shown; a stored list that is no JSON reads as empty.
        [Fact]
        public void NewlyUnlockedPlaneStaysNewUntilShown()
        {
            LoadProfileConfigs();
            try
            {
                Login(7001);
                ILocalUserProfile local = ProfileMgr.LocalUserProfile;
                local.AddNewUnlockPlane(new System.Collections.Generic.List<int> { 101, 102, 101 });
                Login(7001);
                Assert.Equal(2, local.GetNewUnclockPlaneCnt());
                Assert.True(local.IsNewUnlockPlane("F16"));
                local.ShowPlane("F16");
                Login(7001);
                Assert.False(local.IsNewUnlockPlane("F16"));
                Assert.True(local.IsNewUnlockPlane("Su27"));

                local.SetString("NewUnlockPlane", "[\"Su27\"");
                Login(7001);
                Assert.Equal(0, local.GetNewUnclockPlaneCnt());
            }
            finally { ForgetProfileConfigs(); }
        }

        static string Table(string hi)
        {
            return "{\"m_Script\":\"Language\",\"Dict\":{\"DataTests.Hi\":\"" + hi + "\"}}";
        }

        // A new start of the game: a new LanguageManager detects the language.
        static void Restart()
        {
            if (MonoSingleton<LanguageManager>.Exist()) Object.DestroyImmediate(LanguageManager.Inst.gameObject);
            LanguageManager.CurrentLanguage = SystemLanguage.English;
            var _ = LanguageManager.Inst;
        }

        // Localisation: the table of the current language comes from the "languages" bundle (as Level0
        // loads it once the bundles are in); a text is formatted with its arguments, a switch of
        // language loads the other table and is kept for the next start, a missing key is shown as it is.
        [Fact]
        public void LanguageManagerFormatsSwitchesAndKeepsMissingKeys()
        {
            PlayerPrefs.DeleteAll();
            Restart();
            LoadBundles(("languages", "English.asset.json", Table("Hi {0}, {1} new planes")), ("languages", "German.asset.json", Table("Hallo {0}, {1} neue Flugzeuge")));
            try
            {
                LanguageManager.Inst.LoadLanguage();
                Assert.Equal("Hi Ace, 2 new planes", LanguageManager.GetValue("DataTests.Hi", "Ace", 2));
                LanguageManager.Inst.SetLanguage(SystemLanguage.German);
                Assert.Equal("Hallo Ace, 2 neue Flugzeuge", LanguageManager.GetValue("DataTests.Hi", "Ace", 2));
                Assert.Equal("DataTests.Missing", LanguageManager.GetValue("DataTests.Missing"));
                Restart();
                Assert.Equal(SystemLanguage.German, LanguageManager.CurrentLanguage);
            }
            finally
            {
                UnloadBundles();
                PlayerPrefs.DeleteAll();
                Restart();
            }
        }

        // Detection: a saved name that is no language is dropped; a device language is used when the
        // game has it (plain Chinese as Simplified), else the default.
        [Fact]
        public void LanguageDetectionFallsBackToASupportedLanguage()
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetString("Language", "Klingon");
            Restart();
            Assert.Equal(SystemLanguage.English, LanguageManager.CurrentLanguage);
            Assert.False(PlayerPrefs.HasKey("Language"));

            Application.systemLanguage = SystemLanguage.Chinese;
            Restart();
            Assert.Equal(SystemLanguage.ChineseSimplified, LanguageManager.CurrentLanguage);
            Application.systemLanguage = SystemLanguage.Arabic;
            Restart();
            Assert.Equal(SystemLanguage.English, LanguageManager.CurrentLanguage);
            Application.systemLanguage = SystemLanguage.English;
            Restart();
        }
    }
}
