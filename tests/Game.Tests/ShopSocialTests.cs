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
        static readonly (string, string, string)[] Configs =
        {
            ("encrypted/configfile", "storeProp.json", "{\"1\":{\"fromRes\":\"diamond\",\"toRes\":\"GMK_1\",\"fromAmount\":10}}"),
            ("encrypted/configfile", "repository.json", "{\"GMK_1\":{\"max\":99}}"),
            ("encrypted/configfile", "uiMisc.json", "{\"iconId2Name\":{},\"resId2IconName\":{},\"resId2NameKey\":{},\"weaponId2IconName\":{}}"),
        };

        static readonly string[] Cached = { "_StorePropCfgData", "_RepositoryCfgData", "_UIMiscCfgData" };

        // Runs frames until done holds (or about two seconds pass).
        static void RunUntil(System.Func<bool> done)
        {
            for (int i = 0; i < 1000 && !done(); i++) { EngineLoop.RunFrame(); Thread.Sleep(2); }
        }

        // Starts the server stand-in with the shipped record and the configs, runs the job and undoes it all.
        static void WithServer(System.Action job)
        {
            string url = "http://127.0.0.1:" + DataTests.FreePort() + "/rpc";
            using var server = new GameServer.RpcServer(url, Path.Combine(System.AppContext.BaseDirectory, "player.json"));
            DataTests.BeginRpc(url, Configs);
            foreach (string table in Cached) DataTests.ForgetCached(typeof(CfgDataCollection), table);
            UiFlowTests.ResetPages();
            PageMgr.UIParent = new GameObject("UIParent", typeof(RectTransform)).transform;
            ProfileMgr.Reset();
            try { job(); }
            finally
            {
                UiFlowTests.ResetPages();
                Object.DestroyImmediate(PageMgr.UIParent.gameObject);
                ProfileMgr.Reset();
                foreach (string table in Cached) DataTests.ForgetCached(typeof(CfgDataCollection), table);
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
                UserProfile.Inst.Diamond = 100;

                new PropItem { mId = 1 }.Click();
                var page = (PopPage_PurchaseProp)PageMgr.GetPage("PopPage_PurchaseProp", null, false);
                Assert.True(page.Shown);
                page.StandardModel.PlusClick();
                Assert.Equal(20, page.StandardModel.TotalPrice);
                page.StandardModel.CheckClick();
                Assert.False(page.Shown);
                Assert.Equal(80, UserProfile.Inst.Diamond);
                RunUntil(() => ProfileMgr.RepositoryProfile.GetAmount("GMK_1") > 0);
                Assert.Equal(2, ProfileMgr.RepositoryProfile.GetAmount("GMK_1"));
                Object.DestroyImmediate(prefab.gameObject);
            });
        }
    }
}
