// Stand-in for the game's update server: to what AppUpdateMgr asks, the app is available, there is no new version and every asset is current.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public class UpdateServer : LoopbackServer
    {
        readonly Dictionary<string, string> _answers = new Dictionary<string, string>();

        /// <summary>
        /// Serves the three addresses of the app's AppUpdateSettings (AppState, VersionUpdate,
        /// AssetUpdate), which must differ in their path.
        /// </summary>
        public UpdateServer(string appState, string versionUpdate, string assetUpdate)
        {
            _answers[PathOf(appState)] = "{\"Available\":true}";
            _answers[PathOf(versionUpdate)] = "{\"Upgrade\":false}";
            // Nothing to download, whatever files the game lists.
            _answers[PathOf(assetUpdate)] = "{\"totalSize\":0,\"downloadList\":{}}";
            Listen(appState, versionUpdate, assetUpdate);
        }

        static string PathOf(string url)
        {
            return new Uri(url).AbsolutePath.TrimEnd('/');
        }

        protected override string Answer(string path, string body)
        {
            string answer;
            return _answers.TryGetValue(path.TrimEnd('/'), out answer) ? answer : null;
        }
    }
}
