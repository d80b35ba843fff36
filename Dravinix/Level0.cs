/*
 * Runs the first boot stage: wires the UI bindings, the JSON-RPC result handler and asset
 * decryption, then drives the update flow and loads Level1. Awake registers the AppUpdateMgr
 * callbacks. Start then shows the loading page and runs the OBB download, the manifest sync and
 * the version and asset checks in order. Each step waits on the one before it. The loading page in
 * _loadingPage is shared between the two: Start creates it and the Awake callbacks update or stop
 * it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using GameFramework;
using VelviVo;
using UIBinding;
using Common;
using Photon;
using ExitGames.Client.Photon;

public class Level0 : UnityEngine.MonoBehaviour
{
    public GameObject LoadingPagePrefab;
    public AppUpdateMgr AppUpdateMgr;

    private LoadingPage _loadingPage;

    /// <summary>
    /// These handlers use _loadingPage, which is only assigned in Start, so they depend on
    /// AppUpdateMgr raising its events after Start has shown the page.
    /// </summary>
    private void Awake()
    {
        Debug.Log("GameConfig.ChannelId : " + GameConfig.ChannelId);
        AsyncJsonRPC.ResultProcesser += RPCResultProcesser.Process;
        Screen.sleepTimeout = SleepTimeout.SystemSetting;
        ABManager.InitializeEncryption(HardCode.AssetBundle, DESEncryption.Decrypt);
        UIBinding.TextBinding.I18NModifier = LanguageManager.GetValue;

        UGUIImageBinding.SpriteLoader = SpriteCache.Get;

        UGUIRawImageBinding.TextureLoader = Loader.TextureLoader;
        UGUIRawImageBinding.TextureSizeLoader = Loader.TextureSizeLoader;

        UGUIItemCollectionBinding.PrefabLoader = Loader.UIPrefabLoader;

        PageMgr.PageLoader = Loader.UIPrefabLoader;

        AppUpdateMgr.OnAppUnavailable += reason =>
        {
            _loadingPage.StopLoadProgress();
        };

        AppUpdateMgr.OnAppVersionUpdate += url =>
        {
            _loadingPage.StopLoadProgress();
            ConfirmPage.Show("VersionUpgradeTitle", "VersionUpgradeMsg", "Ok", () => { Application.OpenURL(url); });
        };

        AppUpdateMgr.OnAssetUpdate += size =>
        {
            _loadingPage.StopLoadProgress();
            // Cancel quits the app. Update only sets DecidToDownloadAssetUpdate, which is how the
            // player's choice reaches AppUpdateMgr.
            ConfirmPage.Show("AssetUpdateTitle", LanguageManager.GetValue("AssetUpdateMsg", size), "Cancel", Application.Quit, "Update", () => AppUpdateMgr.DecidToDownloadAssetUpdate = true);
        };

        AppUpdateMgr.OnDownloadProgress += (progress, receive, total, speed) => _loadingPage.SetDownloadProgress(progress, LanguageManager.GetValue("DownloadAssets", receive, total, speed));

        AppUpdateMgr.OnDownloadCompleted += () => _loadingPage.SetLoadingProgress(0, 1, 0.3f, "AnalyzeAssets");

        AppUpdateMgr.OnProcessAssetCompleted += () =>
        {
            MonoSingleton<PageCache>.InstAC.Unload();
            XLuaEnvManager.Inst.Unload();
        };

        // SettingsLoader is switched to Loader's version only after the main script, the language
        // data and the audio config have been loaded from the bundles.
        AppUpdateMgr.OnAllBundleLoaded += () =>
        {
            XLuaEnvManager.Inst.LoadMainSctipt();
            LanguageManager.Inst.LoadLanguage();
            Dravinix.UnitsAudioHelper.LoadAudioConfigData();
            AppUpdateMgr.SettingsLoader = Loader.AppUpdateSettingsLoader;
        };
    }

    private IEnumerator Start()
    {
        _loadingPage = PageMgr.ShowBasePage("LoginPage", null, null, LoadingPagePrefab) as LoadingPage;
        _loadingPage.SetLoadingProgress(0, 0.4f, 0.2f, "PrepareAssets");

        yield return StartCoroutine(ObbManager.DownloadOBB());

        yield return StartCoroutine(AppUpdateMgr.SyncAssetManifest());

        // While the internet is unreachable, this loop shows the disconnect page unless a
        // ConfirmPage is already up, then retries the next frame. Once the network is back, it
        // hides that page and runs both update checks once.
        while (true)
        {
            if (Utility.InternetReachabe)
            {
                PageMgr.Hide("ConfirmPage");
                _loadingPage.SetLoadingProgress(-1, 0.7f, 0.1f, "UpdateAssets");

                yield return StartCoroutine(AppUpdateMgr.CheckVersionUpdate());

                yield return StartCoroutine(AppUpdateMgr.CheckAssetUpdate());

                break;
            }

            if (!PageMgr.IsPageActice("ConfirmPage"))
                PageHepler.ShowDisconnectPage();

            Debug.LogWarning("InternetNotReachabe");

            yield return null;
        }

        // The tip is stored in TempData so that Login in Level1 can pop it and show the same tip
        // on its own loading page.
        MonoSingletonAC<TempData>.Inst.Put("LoadingTip", _loadingPage.LoadingTip);
        yield return StartCoroutine(_loadingPage.WaitForFilled(1f, 0.5f));

        SceneManager.LoadSceneAsync("Level1");
    }
}
