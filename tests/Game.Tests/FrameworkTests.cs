/*
 * Tests the game framework's shared static services with xUnit, one service per test, run in the
 * "Engine" collection. The tests cover singleton creation and re-creation after destroy, messenger
 * listener and signature checks, page lifecycle order through a logging page, a DES round trip,
 * and object pool reuse. Messenger names, static counters, the page log, PageMgr's UIParent and
 * PageLoader, and singleton instances are all static and shared, so each test uses its own message
 * names and clears the log before use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Messegers;
using UnityEngine;
using UnityObjectPool;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    // The framework of the game: singletons, the messenger, pages through PageMgr, DES and pools.
    [Collection("Engine")]
    public class FrameworkTests
    {
        /// <summary>
        /// Construct and Release bump static counters, so the test can see when the singleton base
        /// builds and tears down an instance.
        /// </summary>
        class ReleaseProbe : MonoSingleton<ReleaseProbe>
        {
            public static int Constructed, Released;
            protected override void Construct() { Constructed++; }
            public override void Release() { Released++; }
        }

        [Fact]
        public void SingletonIsOneObjectUntilReleased()
        {
            // All four accessors must return the same TempData object, and a value put through one
            // is visible through another.
            TempData data = MonoSingleton<TempData>.Inst;
            Assert.Same(data, MonoSingleton<TempData>.inst);
            Assert.Same(data, MonoSingletonAC<TempData>.Inst);
            Assert.Same(data, MonoBehaviourSingleton<TempData>.inst);
            data.Put("tip", "x");
            Assert.True(MonoSingletonAC<TempData>.Inst.Has("tip"));

            ReleaseProbe probe = MonoSingleton<ReleaseProbe>.Inst;
            Assert.Same(probe, MonoSingleton<ReleaseProbe>.InstAC);
            Assert.Equal(1, ReleaseProbe.Constructed);
            // Destroying the GameObject is expected to call Release once and clear the singleton,
            // so the next Inst builds a fresh object and Constructed goes from 1 to 2.
            Object.DestroyImmediate(probe.gameObject);
            Assert.Equal(1, ReleaseProbe.Released);
            Assert.False(MonoSingleton<ReleaseProbe>.Exist());
            Assert.NotSame(probe, MonoSingleton<ReleaseProbe>.Inst);
            Assert.Equal(2, ReleaseProbe.Constructed);
        }

        [Fact]
        public void BroadcastReachesEveryListenerOfItsMessage()
        {
            var got = new List<string>();
            Callback<int> first = n => got.Add("first " + n);
            Callback<int> second = n => got.Add("second " + n);
            // Both listeners hear 3 in the order they were added; after first is removed only
            // second hears 4; with both removed, broadcasting 5 reaches nobody and raises no
            // error, leaving three entries.
            Messenger<int>.AddListener("FrameworkTests.Count", first);
            Messenger<int>.AddListener("FrameworkTests.Count", second);
            Messenger<int>.Broadcast("FrameworkTests.Count", 3);
            Messenger<int>.RemoveListener("FrameworkTests.Count", first);
            Messenger<int>.Broadcast("FrameworkTests.Count", 4);
            Messenger<int>.RemoveListener("FrameworkTests.Count", second);
            Messenger<int>.Broadcast("FrameworkTests.Count", 5);
            Assert.Equal(new[] { "first 3", "second 3", "second 4" }, got);
        }

        [Fact]
        public void MessengerChecksListeners()
        {
            // A default-mode broadcast with no listeners is allowed, while REQUIRE_LISTENER throws
            // instead.
            Messenger.Broadcast("FrameworkTests.Nobody");
            Assert.Throws<InvalidOperationException>(() => Messenger.Broadcast("FrameworkTests.Nobody", MessengerMode.REQUIRE_LISTENER));

            Callback plain = () => { };
            // Once a name has a parameterless listener, adding, removing or broadcasting it with a
            // string signature throws; after its last listener is removed, a required broadcast
            // throws again.
            Messenger.AddListener("FrameworkTests.Typed", plain);
            Assert.Throws<InvalidOperationException>(() => Messenger<string>.AddListener("FrameworkTests.Typed", s => { }));
            Assert.Throws<InvalidOperationException>(() => Messenger<string>.RemoveListener("FrameworkTests.Typed", s => { }));
            Assert.Throws<InvalidOperationException>(() => Messenger<string>.Broadcast("FrameworkTests.Typed", "x"));
            Messenger.RemoveListener("FrameworkTests.Typed", plain);
            Assert.Throws<InvalidOperationException>(() => Messenger.Broadcast("FrameworkTests.Typed", MessengerMode.REQUIRE_LISTENER));
        }

        class LogMode : AbstractMode
        {
            public readonly LogPage Page;
            public LogMode(LogPage page) : base(page) { Page = page; }
        }

        /// <summary>
        /// Each lifecycle hook writes its page name to a shared static log, so the test can compare
        /// the exact order of calls.
        /// </summary>
        class LogPage : AbstractPage<LogMode>
        {
            public static readonly List<string> Log = new List<string>();
            public override void OnCreate() { Log.Add(PageName + " create"); }
            public override void OnBringIn() { Log.Add(PageName + " bring in" + (Param.ContainsKey("x") ? " x=" + Param["x"] : string.Empty)); }
            public override void OnFinishBringIn() { Log.Add(PageName + " shown"); }
            public override void OnDismiss() { Log.Add(PageName + " dismiss"); }
            public override void OnFinishDismiss() { Log.Add(PageName + " hidden"); }
        }

        [Fact]
        public void PageMgrShowsOneBasePageAtATime()
        {
            // The prefab is inactive and the loader returns it for every name, so every page is a
            // copy of the same LogPage and only its PageName differs.
            var prefab = new GameObject("prefab", typeof(RectTransform));
            prefab.SetActive(false);
            prefab.AddComponent<LogPage>();
            PageMgr.UIParent = new GameObject("UIParent", typeof(RectTransform)).transform;
            PageMgr.PageLoader = name => prefab;
            LogPage.Log.Clear();

            // Showing B dismisses A; the pop page opens over B and HideAllPopPage hides it;
            // showing A again dismisses B and reuses the cached A, so A has no second create and
            // no x param the second time.
            var a = (LogPage)PageMgr.ShowBasePage("A", PageParam.Hash("x", 1));
            Assert.Same(a, a.StandardModel.Page);
            var b = (LogPage)PageMgr.ShowBasePage("B");
            var pop = PageMgr.ShowPopPage("Pop");
            PageMgr.HideAllPopPage();
            Assert.Same(a, PageMgr.ShowBasePage("A"));

            Assert.Equal(new[]
            {
                "A create", "A bring in x=1", "A shown",
                "A dismiss", "A hidden", "B create", "B bring in", "B shown",
                "Pop create", "Pop bring in", "Pop shown",
                "Pop dismiss", "Pop hidden",
                "B dismiss", "B hidden", "A bring in", "A shown",
            }, LogPage.Log);
            // IsPageActice and PageCache.CurrentBasePage reflect only the last base page shown.
            Assert.True(PageMgr.IsPageActice("A"));
            Assert.False(PageMgr.IsPageActice("B"));
            Assert.False(pop.gameObject.activeSelf);
            Assert.Same(a, MonoSingleton<PageCache>.Inst.CurrentBasePage);
        }

        [Fact]
        public void DESEncryptionRoundTripsText()
        {
            const string text = "{\"method\":\"Login\",\"params\":[\"飞行员\",42]}";
            // Encrypting JSON with non-ASCII characters must change the text, and decrypting with
            // the same key must restore it exactly.
            string secret = DESEncryption.Encrypt(text, "k3y!2019");
            Assert.NotEqual(text, secret);
            Assert.Equal(text, DESEncryption.Decrypt(secret, "k3y!2019"));
        }

        [Fact]
        public void PoolHandsOutTakesBackAndReuses()
        {
            var holder = new GameObject("holder").transform;
            var pool = new ObjectPool<Transform>(new GameObject("bullet").transform, holder, false);
            Transform first = pool.Instantiate(Vector3.one, Quaternion.identity);
            Assert.Equal(1, pool.ActiveCount);
            // Recycle deactivates the object, parents it under holder and counts it as idle, so
            // Count becomes 1.
            pool.Recycle(first);
            Assert.False(first.gameObject.activeSelf);
            Assert.Same(holder, first.parent);
            Assert.Equal(1, pool.Count);

            // Instantiate takes the idle object first, returning the same Transform active at the
            // new position with Count back to 0; with none idle, the next call makes a new object.
            Transform again = pool.Instantiate(new Vector3(0, 2, 0), Quaternion.identity);
            Assert.Same(first, again);
            Assert.True(again.gameObject.activeSelf);
            Assert.Equal(new Vector3(0, 2, 0), again.position);
            Assert.Equal(0, pool.Count);
            Assert.NotSame(first, pool.Instantiate(Vector3.zero, Quaternion.identity));
        }
    }
}
