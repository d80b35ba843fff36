using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using GameFramework;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The start's version check: AppUpdateMgr posts the app's version to the update server (a
    // loopback listener here) and reports the download address of a newer version.
    [Collection("Engine")]
    public class AppUpdateTests
    {
        static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        static IEnumerator Check(AppUpdateMgr mgr, System.Action done)
        {
            yield return mgr.StartCoroutine(mgr.CheckVersionUpdate());
            done();
        }

        static string RunCheck(string answer, out string posted)
        {
            string url = "http://127.0.0.1:" + FreePort() + "/version/";
            using var server = new HttpListener();
            server.Prefixes.Add(url);
            server.Start();
            string body = null;
            var serve = new Thread(() =>
            {
                var ctx = server.GetContext();
                using (var reader = new StreamReader(ctx.Request.InputStream)) body = reader.ReadToEnd();
                byte[] bytes = Encoding.UTF8.GetBytes(answer);
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            });
            serve.Start();

            var settings = ScriptableObject.CreateInstance<AppUpdateSettings>();
            settings.VersionUpdate = url;
            var mgr = new GameObject("AppUpdateMgr").AddComponent<AppUpdateMgr>();
            mgr.SettingsLoader = name => settings;
            string offered = null;
            mgr.OnAppVersionUpdate += u => offered = u;
            bool done = false;
            mgr.StartCoroutine(Check(mgr, () => done = true));
            // An offered update keeps the check waiting for good; otherwise it ends.
            for (int i = 0; i < 1000 && offered == null && !done; i++) { EngineLoop.RunFrame(); Thread.Sleep(2); }
            serve.Join();
            Object.DestroyImmediate(mgr.gameObject);
            posted = body;
            return offered;
        }

        [Fact]
        public void VersionCheckOffersTheNewVersion()
        {
            Assert.Equal("http://example.invalid/app.apk", RunCheck("{\"Upgrade\":true,\"Url\":\"http://example.invalid/app.apk\"}", out string posted));
            Assert.Contains("\"version\":\"" + GameConfig.Version + "\"", posted);
            Assert.Null(RunCheck("{\"Upgrade\":false}", out _));
        }
    }
}
