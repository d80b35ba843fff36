/*
 * Runs the app's startup update pipeline as a Unity component: first-launch detection, copying
 * bundled streaming assets into persistent storage, unpacking compressed archives, loading asset
 * bundles, and server checks for app availability, forced version upgrades and asset updates. The
 * asset update path posts local file hashes, waits for the UI to approve the download size,
 * downloads into the temporary cache, verifies MD5, applies binary patches or moves whole files
 * into a temporary output folder, then moves results into persistent storage and reloads all
 * bundles. Progress and lifecycle are reported through events, and PlayerPrefs flags record which
 * one-time steps have already finished so they survive restarts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using MiniJSON;
using UnityEngine;
using UnityEngine.Networking;

namespace GameFramework
{
    /// <summary>
    /// The lowest possible execution order makes this Awake run before other scripts' Awake, so
    /// IsFirstLaunchApp is already set when they read it.
    /// </summary>
    [DefaultExecutionOrder(int.MinValue)]
    public class AppUpdateMgr : MonoBehaviour
    {
        #region Variables

        /// <summary>
        /// Search pattern used by UncompressAssets to find archive files anywhere under persistent
        /// storage.
        /// </summary>
        private const string CompressedPattern = "Compressed*";
        /// <summary>
        /// Stands in for directory separators so a nested relative path can be used as one flat
        /// file name in the temporary cache and output folders, and as a key in the server's file
        /// map.
        /// </summary>
        public const char DirectorySeparatorCharReplace = '_';
        /// <summary>
        /// PlayerPrefs key holding the serialized JSON body of the last asset update check, reused
        /// until a download actually starts.
        /// </summary>
        private const string AssetsUpdateCheckPostDataKey = "AssetsUpdateCheckPostData";
        /// <summary>
        /// PlayerPrefs flag, 1 once streaming assets have been copied to persistent storage; a
        /// missing key reads as 0 and forces a new copy.
        /// </summary>
        private const string StreamingAssetsSyncedKey = "StreamingAssetsSynced";
        /// <summary>
        /// PlayerPrefs flag, 1 once compressed archives have been unpacked; cleared when a new
        /// CompressedAssets file is downloaded.
        /// </summary>
        private const string StreamingAssetsUncompressedKey = "StreamingAssetsUncompressed";
        private const string VersionCodeKey = "VersionCode";
        private const string AboutKey = "About";

        private const string CompressedAssets = "CompressedAssets";
        private const string CompressedTextures = "CompressedTextures";

        /// <summary>
        /// Static, so it is shared across instances and stays true for the rest of the session once
        /// Awake sees a changed version code.
        /// </summary>
        public static bool IsFirstLaunchApp = false;

        /// <summary>
        /// Filled on first access through the Settings property; never assigned anywhere else.
        /// </summary>
        private AppUpdateSettings _appUpdateSettings;

        /// <summary>
        /// Active downloaders pumped by ExecDownload; a retry swaps out the first entry with the
        /// same URL for a new one.
        /// </summary>
        private readonly List<UDownloader> _downloaders = new List<UDownloader>();
        /// <summary>
        /// Per-URL values, summed by the DownloadSpeed, ReceiveSize and TotalSize properties to
        /// report combined progress across all parallel downloads.
        /// </summary>
        private readonly Dictionary<string, float> _downloadSpeed = new Dictionary<string, float>();
        /// <summary>
        /// Server entries keyed by flattened path; each value is a dictionary with fields such as
        /// url, md5, size, patch and newSha1. Stays null until the user approves a non-empty
        /// update.
        /// </summary>
        private Dictionary<string, object> _downloadList;
        private readonly Dictionary<string, long> _receiveSize = new Dictionary<string, long>();
        private readonly Dictionary<string, long> _totalSize = new Dictionary<string, long>();
        /// <summary>
        /// Expected MD5 for each download URL, checked by DownloadCompleted against the saved file.
        /// </summary>
        private readonly Dictionary<string, string> _urlMd5Maps = new Dictionary<string, string>();
        /// <summary>
        /// Number of downloads not yet verified; ExecDownload keeps pumping until it reaches zero,
        /// and corrupt or failed files are re-queued without decrementing it.
        /// </summary>
        private int _totalDownloadCount;

        public event Action OnAllBundleLoaded;
        public event Action<string> OnAppUnavailable;
        public event Action<string> OnAppVersionUpdate;
        public event Action<string> OnAssetUpdate;

        public event Action OnDownloadCompleted;

        /// <summary>
        /// Arguments are fraction done, received size, total size and speed, the last three already
        /// formatted by UDownloader.GetShownSize.
        /// </summary>
        public event Action<float, string, string, string> OnDownloadProgress;
        public event Action OnProcessAssetCompleted;

        /// <summary>
        /// Set to true from outside (typically the UI) to let CheckAssetUpdate continue after
        /// OnAssetUpdate; the coroutine polls it every frame.
        /// </summary>
        [InspectorReadOnly]
        public bool DecidToDownloadAssetUpdate = false;

        /// <summary>
        /// Must be set before any server check runs, because the Settings property calls it with
        /// the name "AppUpdateSettings" and throws when nothing is returned.
        /// </summary>
        public Func<string, AppUpdateSettings> SettingsLoader;
        public bool ShowLog;

        /// <summary>
        /// Shape of the app-state reply; Available defaults to true, so a reply without that field
        /// counts as available.
        /// </summary>
        [Serializable]
        private class AppState
        {
            public string Reason;
            public bool Available = true;
        }

        /// <summary>
        /// Shape of the version-check reply; Upgrade true means the caller is sent to Url and
        /// startup stops.
        /// </summary>
        [Serializable]
        public class VersionInfo
        {
            public bool Upgrade;
            public string Url;
        }

        private string _aboutText = string.Empty;

        /// <summary>
        /// Sum of the expected sizes reported so far; a URL only adds its size after its first
        /// progress callback.
        /// </summary>
        private long TotalSize
        {
            get
            {
                long totalSize = 0;
                foreach (var v in _totalSize.Values)
                {
                    totalSize += v;
                }

                return totalSize;
            }
        }

        private long ReceiveSize
        {
            get
            {
                long receiveSize = 0;
                foreach (var v in _receiveSize.Values)
                {
                    receiveSize += v;
                }

                return receiveSize;
            }
        }

        private float DownloadSpeed
        {
            get
            {
                float speed = 0;
                foreach (var v in _downloadSpeed.Values)
                {
                    speed += v;
                }

                return speed;
            }
        }

        #endregion

        #region UnityFunctions

        /// <summary>
        /// When the bundled About asset's VersionCode differs from the stored one (including a
        /// fresh install, where GetInt returns 0), every one-time step is reset so the next
        /// SyncAssetManifest copies and unpacks again and CheckAssetUpdate rebuilds its post data
        /// from scratch.
        /// </summary>
        private void Awake()
        {
            var about = Resources.Load<About>(AboutKey);
            if (about != null)
            {
                _aboutText = about.ToString();
                if (about.VersionCode != PlayerPrefs.GetInt(VersionCodeKey))
                {
                    IsFirstLaunchApp = true;
                    // Zeroing both flags here is what makes SyncAssetManifest clear persistent
                    // storage and re-copy the new build's streaming assets.
                    PlayerPrefs.SetInt(StreamingAssetsSyncedKey, 0);
                    PlayerPrefs.SetInt(StreamingAssetsUncompressedKey, 0);

                    PlayerPrefs.SetInt(VersionCodeKey, about.VersionCode);
                    PlayerPrefs.SetString(AboutKey, GameConfig.Version + "(" + about.VersionCode + ")");
                    // Cached hashes describe the previous install's files, so they are dropped to
                    // force a fresh hash scan.
                    PlayerPrefs.DeleteKey(AssetsUpdateCheckPostDataKey);

                    PlayerPrefs.Save();
                }
            }

            Debug.Log("IsFirstLaunchApp : " + IsFirstLaunchApp);
        }

        /// <summary>
        /// Removing the key makes the next SyncAssetManifest behave as on first launch, clearing
        /// and re-copying streaming assets.
        /// </summary>
        public static void DeleteStreamingAssetsSyncedKey()
        {
            PlayerPrefs.DeleteKey(StreamingAssetsSyncedKey);
        }

        public static void DeleteAssetsUpdateCheckPostDataKey()
        {
            PlayerPrefs.DeleteKey(AssetsUpdateCheckPostDataKey);
        }

        /// <summary>
        /// Removing the key makes the next UncompressAssets unpack every Compressed* archive again.
        /// </summary>
        public static void DeleteStreamingAssetsUncompressedKey()
        {
            PlayerPrefs.DeleteKey(StreamingAssetsUncompressedKey);
        }

        /// <summary>
        /// Deletes both archive files and the whole platform bundle folder so a re-sync starts from
        /// an empty state and leaves no stale bundles from an earlier build.
        /// </summary>
        private static void ClearPersistentDataPath()
        {
            var compressedAssetsPath = PathUtils.PathCombine(Application.persistentDataPath, CompressedAssets);
            if (File.Exists(compressedAssetsPath))
                File.Delete(compressedAssetsPath);

            var compressedTexturesPath = PathUtils.PathCombine(Application.persistentDataPath, CompressedTextures);
            if (File.Exists(compressedTexturesPath))
                File.Delete(compressedTexturesPath);

            var assetbundleDirPath = PathUtils.PathCombine(Application.persistentDataPath, Common.Utility.GetPlatformName());
            if (Directory.Exists(assetbundleDirPath))
                Directory.Delete(assetbundleDirPath, true);
        }

        /// <summary>
        /// Call order: copy (only when not yet synced), then UncompressAssets, then
        /// LoadAssetbundle; the last two always run, each guarded only by its own flag. The synced
        /// flag is written only after every copy has finished, so an interrupted copy is repeated
        /// on the next launch.
        /// </summary>
        public IEnumerator SyncAssetManifest()
        {
            if (PlayerPrefs.GetInt(StreamingAssetsSyncedKey) == 0)
            {
                if (ShowLog)
                {
                    Debug.Log("SyncAssetManifest");
                }

                ClearPersistentDataPath();
                var manifest = Resources.Load<StreamingAssetsManifest>("StreamingAssetsManifest");
                if (manifest != null)
                {
                    // On iOS the streaming assets folder is a normal file path, so files are
                    // copied synchronously; other platforms read each file through a web request,
                    // which works even where streaming assets are packed inside the app package.
                    if (Application.platform == RuntimePlatform.IPhonePlayer)
                    {
                        foreach (var path in manifest.Paths)
                        {
                            var source = PathUtils.PathCombine(Application.streamingAssetsPath, path);
                            var dest = PathUtils.PathCombine(Application.persistentDataPath, path);
                            var dir = Path.GetDirectoryName(dest);
                            if (dir != null && !Directory.Exists(dir))
                            {
                                Directory.CreateDirectory(dir);
                            }

                            // File.Copy without overwrite throws if the destination exists;
                            // ClearPersistentDataPath above has already removed the bundle folder
                            // and archives.
                            File.Copy(source, dest);
                        }
                    }
                    else
                    {
                        // Uses two pooled requests; each callback writes its file and counts down
                        // uncompleteCount, which the loop below polls once per frame.
                        var wwwPool = new WWWPool(2, true, false);
                        var uncompleteCount = manifest.Paths.Length;
                        foreach (var manifestPath in manifest.Paths)
                        {
                            var path = manifestPath;
                            // Manifest paths may contain backslashes; they are switched to forward
                            // slashes everywhere except on Windows so the file URL and destination
                            // resolve correctly.
                            if (Application.platform != RuntimePlatform.WindowsEditor &&
                                Application.platform != RuntimePlatform.WindowsPlayer)
                            {
                                path = manifestPath.Replace('\\', '/');
                            }

                            var source = PathUtils.PathCombine(Application.streamingAssetsPath, path);
                            // In the editor a listed file may not exist; it is skipped and
                            // subtracted from the pending count so the wait below can still
                            // finish.
                            if (Application.isEditor && !File.Exists(source))
                            {
                                uncompleteCount--;
                                continue;
                            }

                            // Paths without a scheme get a file URL prefix so the web request can
                            // read local files; paths that already carry a scheme are left as they
                            // are.
                            if (!source.Contains("://"))
                            {
                                source = "file://" + source;
                            }

                            var destPath = PathUtils.PathCombine(Application.persistentDataPath, path);
                            wwwPool.Spawn()
                                .Communicate(source, null, (success, error, bytes) =>
                                {
                                    var dir = Path.GetDirectoryName(destPath);
                                    if (dir != null && !Directory.Exists(dir))
                                    {
                                        Directory.CreateDirectory(dir);
                                    }

                                    File.WriteAllBytes(destPath, bytes);
                                    uncompleteCount--;
                                });
                        }

                        // Waits for every callback; if a callback never runs, this coroutine never
                        // ends.
                        while (uncompleteCount > 0)
                        {
                            yield return null;
                        }

                        wwwPool.Destroy();
                    }
                }

                PlayerPrefs.SetInt(StreamingAssetsSyncedKey, 1);
                PlayerPrefs.Save();
            }

            yield return StartCoroutine(UncompressAssets());
            yield return StartCoroutine(LoadAssetbundle());
        }

        /// <summary>
        /// Each archive is unpacked on its own background thread; the shared count is lowered with
        /// Interlocked in a finally block, so an exception in one archive still lets the frame loop
        /// below end. The flag is set even if an archive failed to unpack.
        /// </summary>
        private IEnumerator UncompressAssets()
        {
            if (PlayerPrefs.GetInt(StreamingAssetsUncompressedKey) == 0)
            {
                if (ShowLog)
                {
                    Debug.Log("UncompressAssets");
                }

                var paths = Directory.GetFiles(Application.persistentDataPath, CompressedPattern,
                    SearchOption.AllDirectories);
                var count = paths.Length;
                if (count > 0)
                {
                    foreach (var path in paths)
                    {
                        // Copied into a local per iteration so each thread's closure captures its
                        // own path instead of a shared loop variable.
                        var localpath = path;
                        var outputPath = Application.persistentDataPath;
                        // An archive whose name ends with "Textures" (for example
                        // CompressedTextures) goes into a Textures subfolder; all others unpack
                        // straight into persistent storage.
                        if (localpath.EndsWith("Textures"))
                        {
                            outputPath = PathUtils.PathCombine(outputPath, "Textures");
                        }

                        Loom.StartSingleThread(() =>
                        {
                            try
                            {
                                SharpZip.DecomparessFile(localpath, outputPath, null);
                            }
                            finally
                            {
                                Interlocked.Decrement(ref count);
                            }
                        }, System.Threading.ThreadPriority.AboveNormal, true);
                    }

                    while (count > 0)
                    {
                        yield return null;
                    }
                }

                PlayerPrefs.SetInt(StreamingAssetsUncompressedKey, 1);
                PlayerPrefs.Save();
            }
        }

        /// <summary>
        /// Starts ABManager, then uses the instance found in the scene to load every bundle, and
        /// raises OnAllBundleLoaded only after that coroutine completes.
        /// </summary>
        private IEnumerator LoadAssetbundle()
        {
            if (ShowLog)
            {
                Debug.Log("LoadAssetbundle");
            }

            ABManager.Initialize();

            var abManager = FindObjectOfType<ABManager>();

            yield return StartCoroutine(abManager.LoadAllAssetbundles());

            if (OnAllBundleLoaded != null)
            {
                OnAllBundleLoaded();
            }
        }

        /// <summary>
        /// Posts the game symbol and configured region. A network error or unparseable reply is
        /// ignored and startup continues; only an explicit unavailable reply raises
        /// OnAppUnavailable and then waits float.MaxValue seconds, which halts any coroutine chain
        /// yielding on this one.
        /// </summary>
        public IEnumerator CheckAppState()
        {
            // Doubled braces are literal JSON braces; placeholder {1} is the region and {0} the
            // app, so the order of the arguments differs from their order in the text.
            var cmdData = string.Format("{{\"region\":\"{1}\",\"app\":\"{0}\"}}", GameConfig.GameSymbol,
                GameConfig.Region);
            var www = Common.Utility.PostJson(Settings.AppState, cmdData);
            www.timeout = Settings.Timeout;
            yield return www.Send();
            if (www.isError)
            {
                if (ShowLog)
                {
                    Debug.Log("CheckAppState\n" + www.error);
                }
            }
            else
            {
                if (ShowLog)
                {
                    Debug.Log("CheckAppState\n" + www.downloadHandler.text);
                }

                // Parse errors are swallowed and leave res null, which counts as available.
                AppState res = null;
                try
                {
                    res = JsonUtility.FromJson<AppState>(www.downloadHandler.text);
                }
                catch (Exception)
                {
                }

                if (res != null && !res.Available)
                {
                    OnAppUnavailable?.Invoke(res.Reason);
                    yield return Yielders.GetWaitForSeconds(float.MaxValue);
                }
            }
        }

        /// <summary>
        /// Loads the settings lazily once and caches them; every server call reads endpoint URLs
        /// and Timeout from here.
        /// </summary>
        private AppUpdateSettings Settings
        {
            get
            {
                if (_appUpdateSettings == null && SettingsLoader != null)
                {
                    _appUpdateSettings = SettingsLoader("AppUpdateSettings");
                }

                if (_appUpdateSettings == null)
                {
                    throw new Exception("_appUpdateSettings not Loaded");
                }

                return _appUpdateSettings;
            }
        }

        /// <summary>
        /// Same check for a given region, but reports through the callback instead of blocking:
        /// network errors and unparseable replies give (true, null), and only an explicit
        /// unavailable reply gives (false, reason).
        /// </summary>
        public IEnumerator CheckAppState(ServerRegion serverRegion, Action<bool, string> callback)
        {
            var cmdData = string.Format("{{\"region\":\"{1}\",\"app\":\"{0}\"}}", GameConfig.GameSymbol,
                serverRegion);
            var www = Common.Utility.PostJson(Settings.AppState, cmdData);
            www.timeout = Settings.Timeout;
            yield return www.Send();
            if (www.isError)
            {
                if (ShowLog)
                {
                    Debug.Log("CheckAppState\n" + www.error);
                }

                callback?.Invoke(true, null);
            }
            else
            {
                if (ShowLog)
                {
                    Debug.Log("CheckAppState\n" + www.downloadHandler.text);
                }

                AppState res = null;
                try
                {
                    res = JsonUtility.FromJson<AppState>(www.downloadHandler.text);
                }
                catch (Exception)
                {
                }

                if (res != null && !res.Available)
                {
                    callback?.Invoke(false, res.Reason);
                }
                else
                {
                    callback?.Invoke(true, null);
                }
            }
        }

        /// <summary>
        /// Posts version, channel, platform, app and device id. If the reply asks for an upgrade,
        /// OnAppVersionUpdate gets the download URL and the coroutine waits float.MaxValue seconds
        /// so startup does not continue; errors and other replies let it continue.
        /// </summary>
        public IEnumerator CheckVersionUpdate()
        {
            var cmdData =
                $"{{\"version\":\"{GameConfig.Version}\",\"channel\":\"{GameConfig.ChannelId}\",\"platform\":\"{GameConfig.Platform}\",\"app\":\"{GameConfig.GameSymbol}\",\"deviceId\":\"{Identifys.DeviceId}\"}}";
            if (ShowLog)
            {
                Debug.Log(cmdData);
            }

            var www = Common.Utility.PostJson(Settings.VersionUpdate, cmdData);
            www.timeout = Settings.Timeout;
            yield return www.Send();
            if (www.isError)
            {
                if (ShowLog)
                {
                    Debug.Log("CheckVersionUpdate\n" + www.error);
                }
            }
            else
            {
                if (ShowLog)
                {
                    Debug.Log("CheckVersionUpdate\n" + www.downloadHandler.text);
                }

                VersionInfo res = null;
                try
                {
                    res = JsonUtility.FromJson<VersionInfo>(www.downloadHandler.text);
                }
                catch (Exception)
                {
                }

                if (res != null && res.Upgrade)
                {
                    OnAppVersionUpdate?.Invoke(res.Url);
                    yield return Yielders.GetWaitForSeconds(float.MaxValue);
                }
            }
        }

        /// <summary>
        /// Builds, or reuses from PlayerPrefs, a JSON body describing every local asset by hash,
        /// posts it, and if the server lists files to fetch, waits for user approval before handing
        /// over to DownloadAssets. DownloadAssets runs in every case but does nothing while
        /// _downloadList is null or empty.
        /// </summary>
        public IEnumerator CheckAssetUpdate()
        {
            var cmdData = PlayerPrefs.GetString(AssetsUpdateCheckPostDataKey);
            // The cached body is kept until DownloadAssets starts, so an interrupted session
            // re-sends the same hashes instead of rescanning and rehashing every file.
            if (string.IsNullOrEmpty(cmdData))
            {
                var fileMaps = new Dictionary<string, string>();
                var spath = PathUtils.PathCombine(Application.persistentDataPath, CompressedAssets);
                if (File.Exists(spath))
                {
                    var ssha1 = FileHashUtils.SHA1File(spath);
                    fileMaps[CompressedAssets] = ssha1;
                }

                var tpath = PathUtils.PathCombine(Application.persistentDataPath, CompressedTextures);
                if (File.Exists(tpath))
                {
                    var tsha1 = FileHashUtils.SHA1File(tpath);
                    fileMaps[CompressedTextures] = tsha1;
                }

                // Each bundle file is keyed by its path relative to persistent storage with
                // separators replaced by '_'; for example, with platform name P, the file
                // P/ui/main becomes the key P_ui_main.
                var path = PathUtils.PathCombine(Application.persistentDataPath, Common.Utility.GetPlatformName());
                if (Directory.Exists(path))
                {
                    var files = Directory.GetFiles(path, "*.*", SearchOption.AllDirectories);
                    // 建立 assets name sha1 映射，用于 streaming 和 热更新文件之间 sha1 比较
                    var dic = new Dictionary<string, string>();
                    var platformName = Common.Utility.GetPlatformName();
                    // The platform manifest sits at P/P inside persistent storage; its recorded
                    // SHA1 values are reused for matching keys so unchanged bundles need not be
                    // hashed from disk.
                    var manifestPath = PathUtils.PathCombine(Application.persistentDataPath, platformName, platformName);
                    if (File.Exists(manifestPath))
                    {
                        var manifest = JsonUtility.FromJson<AssetBundleManifest>(File.ReadAllText(manifestPath));
                        var builds = manifest.Builds;
                        foreach (var assetBundleBuild in builds)
                        {
                            var name = platformName + "_" + assetBundleBuild.AssetBundleName.Replace(Path.DirectorySeparatorChar, DirectorySeparatorCharReplace);
                            dic.Add(name, assetBundleBuild.Sha1);
                        }
                    }

                    foreach (var file in files)
                    {
                        var filePath = Path.GetFileName(file);
                        // Names that begin with a dot are skipped, so hidden system files are
                        // never reported to the server.
                        if (filePath != null && !filePath.StartsWith("."))
                        {
                            var relativePath = file
                                .Replace(Application.persistentDataPath + Path.DirectorySeparatorChar, string.Empty)
                                .Replace(Path.DirectorySeparatorChar, DirectorySeparatorCharReplace);
                            if (dic.ContainsKey(relativePath))
                            {
                                fileMaps[relativePath] = dic[relativePath];
                            }
                            else
                            {
                                // Files not listed in the manifest are hashed directly from disk.
                                var sha1 = FileHashUtils.SHA1File(file);
                                fileMaps[relativePath] = sha1;
                            }
                        }
                    }
                }

                // versionCode falls back to int.MaxValue when ABManager has no manifest loaded.
                var parameters = new Dictionary<string, object>
                {
                    {"app", GameConfig.GameSymbol},
                    {"version", GameConfig.Version},
                    {"deviceId", Identifys.DeviceId},
                    {"platform", Common.Utility.GetPlatformName()},
                    {"OS", Common.Utility.GetPlatformName()},
                    {"channel", GameConfig.ChannelId},
                    {
                        "versionCode",
                        ABManager.AssetBundleManifest == null
                            ? int.MaxValue
                            : ABManager.AssetBundleManifest.VersionCode
                    },
                    {"fileMaps", fileMaps}
                };
                cmdData = Json.Serialize(parameters);
                PlayerPrefs.SetString(AssetsUpdateCheckPostDataKey, cmdData);
                PlayerPrefs.Save();
            }

            if (ShowLog)
            {
                Debug.Log(cmdData);
            }

            var www = Common.Utility.PostJson(Settings.AssetUpdate, cmdData);
            www.timeout = Settings.Timeout;
            yield return www.Send();
            if (www.isError)
            {
                if (ShowLog)
                {
                    Debug.LogError("CheckAssetUpdate\n" + www.error);
                }
            }
            else
            {
                if (ShowLog)
                {
                    Debug.Log("CheckAssetUpdate\n" + www.downloadHandler.text);
                }

                if (!string.IsNullOrEmpty(www.downloadHandler.text))
                {
                    var dic = Json.Deserialize(www.downloadHandler.text) as Dictionary<string, object>;
                    if (dic != null)
                    {
                        // totalSize is what the server says must be downloaded;
                        // PreProcessDownloadList lowers it for files already in the temporary
                        // cache.
                        var totalSize = (long) dic["totalSize"];
                        var downloadList = dic["downloadList"] as Dictionary<string, object>;
                        PreProcessDownloadList(downloadList, ref totalSize);
                        // Only a positive remaining size prompts the user and stores the list;
                        // otherwise _downloadList keeps its previous value.
                        if (totalSize > 0)
                        {
                            DecidToDownloadAssetUpdate = false;
                            OnAssetUpdate?.Invoke(UDownloader.GetShownSize(totalSize));
                            while (!DecidToDownloadAssetUpdate) yield return null;
                            _downloadList = downloadList;
                        }
                    }
                }
            }

            yield return StartCoroutine(DownloadAssets());
        }

        /// <summary>
        /// Resumes interrupted sessions: an entry whose file already sits in the temporary cache
        /// with the expected MD5 (case-insensitive) loses its url field, so DownloadAssets will not
        /// fetch it again, and its size is subtracted from the total. Such entries stay in the
        /// list, so DownloadAssets still patches or moves the cached file. Example: total 300 with
        /// a cached, matching 100-byte file leaves 200.
        /// </summary>
        private void PreProcessDownloadList(Dictionary<string, object> downloadList, ref long downloadSize)
        {
            foreach (var key in downloadList.Keys)
            {
                var cachedPath = PathUtils.PathCombine(Application.temporaryCachePath, key);
                // The key must resolve inside both the cache and persistent storage before its
                // cached path is touched.
                if (IsPathKeyInside(key) && File.Exists(cachedPath))
                {
                    var info = downloadList[key] as Dictionary<string, object>;
                    if (info != null && string.Equals(info["md5"].ToString(), FileHashUtils.MD5File(cachedPath),
                        StringComparison.CurrentCultureIgnoreCase))
                    {
                        if (ShowLog)
                        {
                            Debug.Log("file already download : " + key);
                        }

                        info.Remove("url");
                        downloadSize -= (long) info["size"];
                    }
                }
            }
        }

        /// <summary>
        /// Verifies a finished download against the expected MD5. A match lowers the pending count;
        /// a mismatch deletes the file and queues a new download, leaving the count unchanged so
        /// ExecDownload keeps waiting. A URL with no expected hash is logged and counted as done.
        /// </summary>
        private void DownloadCompleted(string url, string savePath, float time)
        {
            if (_urlMd5Maps.ContainsKey(url))
            {
                if (string.Equals(_urlMd5Maps[url], FileHashUtils.MD5File(savePath),
                    StringComparison.CurrentCultureIgnoreCase))
                {
                    _totalDownloadCount--;
                }
                else
                {
                    Debug.LogError("file corrupted " + url + "\n" + savePath);
                    File.Delete(savePath);
                    ReDownloadAsset(url, savePath);
                }
            }
            else
            {
                Debug.LogError("urlMd5Maps dont Contains : " + url + "\n" + savePath);
                _totalDownloadCount--;
            }
        }

        /// <summary>
        /// Records each URL's expected size once, then reports combined progress. Example: two
        /// files of 100 and 300 bytes with 50 and 150 received give 200/400 = 0.5.
        /// </summary>
        private void DownloadProgress(string url, long receiveSize, long totalSize, float speed)
        {
            if (!_totalSize.ContainsKey(url))
            {
                _totalSize.Add(url, totalSize);
            }

            _receiveSize[url] = receiveSize;
            _downloadSpeed[url] = speed;
            OnDownloadProgress?.Invoke(ReceiveSize / (float) TotalSize,
                UDownloader.GetShownSize(ReceiveSize),
                UDownloader.GetShownSize(TotalSize),
                UDownloader.GetShownSize(DownloadSpeed) + "/s");
        }

        /// <summary>
        /// Order: drop the cached check body, queue and run every download, then patch or move each
        /// file into a clean temporary output folder, move the output into persistent storage,
        /// unpack, and reload all bundles. If any patch fails, the coroutine restarts
        /// CheckAssetUpdate and stops here, and with the cached body gone the hashes are rebuilt
        /// from the current files.
        /// </summary>
        private IEnumerator DownloadAssets()
        {
            if (_downloadList != null && _downloadList.Count > 0)
            {
                PlayerPrefs.DeleteKey(AssetsUpdateCheckPostDataKey);
                PlayerPrefs.Save();

                // Progress state is reset so totals only cover this batch.
                _totalDownloadCount = 0;
                _totalSize.Clear();
                _receiveSize.Clear();
                _downloadSpeed.Clear();

                // Only entries that still have a url and resolve inside both base folders are
                // downloaded; entries whose url was removed by PreProcessDownloadList are already
                // in the cache.
                foreach (var key in _downloadList.Keys.ToArray())
                {
                    var dic = _downloadList[key] as Dictionary<string, object>;
                    if (dic != null && dic.ContainsKey("url") && IsPathKeyInside(key))
                    {
                        _totalDownloadCount++;
                        var url = dic["url"].ToString();
                        _urlMd5Maps[url] = dic["md5"].ToString();
                        DownloadAsset(url, key);
                    }
                }

                yield return StartCoroutine(ExecDownload());
                OnDownloadCompleted?.Invoke();

                var processCount = 0;
                var failedCount = 0;
                // mvoe to temp output dir for caculate new file sha1
                var tempOutput = PathUtils.PathCombine(Application.temporaryCachePath, "Output");
                if (Directory.Exists(tempOutput))
                {
                    Directory.Delete(tempOutput, true);
                }

                Directory.CreateDirectory(tempOutput);
                // Runs over every entry, including those already cached, so each file found in the
                // temporary cache is applied.
                foreach (var pathKey in _downloadList.Keys.ToArray())
                {
                    // A new CompressedAssets archive clears the unpacked flag, so UncompressAssets
                    // below unpacks it again.
                    if (pathKey.Contains(CompressedAssets))
                    {
                        PlayerPrefs.DeleteKey(StreamingAssetsUncompressedKey);
                        PlayerPrefs.Save();
                    }

                    // Turns the flat key back into a nested relative path, such as P_ui_main into
                    // P/ui/main on systems using '/'.
                    var localPath = pathKey.Replace(DirectorySeparatorCharReplace, Path.DirectorySeparatorChar);
                    var sourcePath = PathUtils.PathCombine(Application.temporaryCachePath, pathKey);
                    if (IsPathKeyInside(pathKey) &&
                        IsInsideFolder(tempOutput, PathUtils.PathCombine(tempOutput, pathKey)) &&
                        File.Exists(sourcePath))
                    {
                        string newSha1 = null;
                        var isPatch = false;

                        // Interlocked because patch threads decrement this counter while the main
                        // thread increments it; the frame loop below waits for it to return to
                        // zero.
                        Interlocked.Increment(ref processCount);

                        var dic = _downloadList[pathKey] as Dictionary<string, object>;
                        // A patch entry carries the expected SHA1 of the rebuilt file; entries
                        // without a patch field are whole files.
                        if (dic != null && dic.ContainsKey("patch"))
                        {
                            newSha1 = dic["newSha1"].ToString();
                            isPatch = (bool) dic["patch"];
                        }

                        // Passed to the patch routine as a factory, which can then open the
                        // downloaded patch file as many times as it needs.
                        Func<Stream> openSourceStream = () =>
                            new FileStream(sourcePath, FileMode.Open, FileAccess.Read, FileShare.Read);

                        // Patches rebuild the new file on a background thread from the current
                        // file in persistent storage plus the downloaded patch, and the result is
                        // accepted only when its SHA1 matches newSha1. A mismatch or exception
                        // raises failedCount. The downloaded patch is always deleted in finally.
                        if (isPatch)
                        {
                            var oldFile = PathUtils.PathCombine(Application.persistentDataPath, localPath);
                            var newFile = PathUtils.PathCombine(tempOutput, pathKey);
                            Loom.StartSingleThread(() =>
                            {
                                try
                                {
                                    using (var oldStream =
                                        new FileStream(oldFile, FileMode.Open, FileAccess.Read, FileShare.Read))
                                    {
                                        using (var newStream = new FileStream(newFile, FileMode.Create))
                                        {
                                            BsDiff.BinaryPatchUtility.Apply(oldStream, openSourceStream, newStream);
                                        }
                                    }

                                    var patchedSha1 = FileHashUtils.SHA1File(newFile);
                                    if (!string.Equals(newSha1, patchedSha1,
                                        StringComparison.CurrentCultureIgnoreCase))
                                    {
                                        Debug.LogErrorFormat(
                                            "pathed result dont match the orginal, patchedSha1 : {0}, newSha1 : {1}, oldSha1 : {2}, sourceSha1: {3}",
                                            patchedSha1, newSha1,
                                            FileHashUtils.SHA1File(oldFile),
                                            FileHashUtils.SHA1File(sourcePath));
                                        Interlocked.Increment(ref failedCount);
                                    }
                                }
                                catch (Exception)
                                {
                                    Interlocked.Increment(ref failedCount);
                                }
                                finally
                                {
                                    Interlocked.Decrement(ref processCount);
                                    File.Delete(sourcePath);
                                }
                            }, System.Threading.ThreadPriority.AboveNormal, true);
                        }
                        else
                        {
                            // Whole files are moved straight into the output folder and counted
                            // done on the main thread.
                            File.Move(sourcePath, PathUtils.PathCombine(tempOutput, pathKey));
                            Interlocked.Decrement(ref processCount);
                        }
                    }
                }

                while (processCount > 0)
                {
                    yield return null;
                }

                // Nothing has been written to persistent storage yet, so a failed patch leaves the
                // installed files untouched before the check is retried.
                if (failedCount > 0)
                {
                    Debug.LogError("Diff Patch Has Some Failed CheckAssetUpdate Again");
                    StartCoroutine(CheckAssetUpdate());
                    yield break;
                }

                // copy file from temp output to download dir
                var outputFiles = Directory.GetFiles(tempOutput, "*.*", SearchOption.TopDirectoryOnly);
                // Output files are flat, keyed by their underscore names, so only the top level is
                // listed; each name is turned back into a nested path and skipped if it would
                // resolve outside persistent storage.
                foreach (var file in outputFiles)
                {
                    var filePath = Path.GetFileName(file);
                    if (filePath != null && !filePath.StartsWith("."))
                    {
                        var destFile =
                            PathUtils.PathCombine(Application.persistentDataPath,
                                filePath.Replace(DirectorySeparatorCharReplace, Path.DirectorySeparatorChar));
                        if (!IsInsideFolder(Application.persistentDataPath, destFile))
                        {
                            continue;
                        }

                        // An existing file is deleted first because File.Move does not overwrite.
                        if (File.Exists(destFile))
                        {
                            File.Delete(destFile);
                        }

                        File.Move(file, destFile);
                    }
                }

                // Bundles are unloaded before reloading so the updated files on disk replace those
                // already in memory.
                yield return StartCoroutine(UncompressAssets());
                if (OnProcessAssetCompleted != null)
                {
                    OnProcessAssetCompleted();
                }

                // 下载了压缩包，需要先卸载资源，然后重新加载
                yield return ABManager.Unload();
                yield return StartCoroutine(LoadAssetbundle());
            }
        }

        /// <summary>
        /// Resolves both paths fully and checks the path starts with the base folder plus one
        /// separator. Example: base /data/files gives root /data/files/, so /data/files/a passes
        /// while /data/files2/a and /data/files/../x (which resolves to /data/x) fail.
        /// </summary>
        private static bool IsInsideFolder(string baseDir, string path)
        {
            var root = Path.GetFullPath(baseDir)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, StringComparison.Ordinal);
        }

        /// <summary>
        /// A server key is used both as a flat name in the cache and, after replacing '_' with
        /// separators, as a nested path in persistent storage; both forms must stay inside their
        /// base folder.
        /// </summary>
        private static bool IsPathKeyInside(string pathKey)
        {
            var localPath = pathKey.Replace(DirectorySeparatorCharReplace, Path.DirectorySeparatorChar);
            return IsInsideFolder(Application.temporaryCachePath,
                       PathUtils.PathCombine(Application.temporaryCachePath, pathKey)) &&
                   IsInsideFolder(Application.persistentDataPath,
                       PathUtils.PathCombine(Application.persistentDataPath, localPath));
        }

        /// <summary>
        /// Saves into the temporary cache under the flat key. Failures are logged and retried
        /// through ReDownloadAsset with no limit, so the pending count only falls through
        /// DownloadCompleted.
        /// </summary>
        private void DownloadAsset(string url, string path)
        {
            if (ShowLog)
            {
                Debug.Log("DownloadAsset : " + url + "\n" + path);
            }

            var download = new UDownloader();
            download.DownloadAsync(url, PathUtils.PathCombine(Application.temporaryCachePath, path), false);
            download.OnDownloadCompleted += DownloadCompleted;
            download.OnDownloadProgress += DownloadProgress;
            download.OnDownloadFailed += (s, savePath, e) =>
            {
                Debug.LogException(e);
                ReDownloadAsset(s, savePath);
            };

            _downloaders.Add(download);
        }

        /// <summary>
        /// Drops the first downloader with this URL from the pumped list, then starts a fresh
        /// download to the same path.
        /// </summary>
        private void ReDownloadAsset(string url, string path)
        {
            for (var i = 0; i < _downloaders.Count; i++)
            {
                if (_downloaders[i] != null && _downloaders[i].Url == url)
                {
                    _downloaders.RemoveAt(i);
                    break;
                }
            }

            DownloadAsset(url, path);
        }

        /// <summary>
        /// UDownloader progresses only when its Update is called, so this loop pumps every
        /// downloader once per frame until all expected downloads are verified.
        /// </summary>
        private IEnumerator ExecDownload()
        {
            while (_totalDownloadCount > 0)
            {
                for (var index = 0; index < _downloaders.Count; index++)
                {
                    var download = _downloaders[index];
                    if (download != null)
                    {
                        download.Update();
                    }
                }

                yield return null;
            }
        }

        /// <summary>
        /// Releases every downloader still in the list when the component is destroyed.
        /// </summary>
        private void OnDestroy()
        {
            foreach (var download in _downloaders)
            {
                if (download != null)
                {
                    download.Release();
                }
            }
        }

        #endregion
    }
}
