/*
 * Runs the login stage. It settles the user id per platform, lets the player pick a server and
 * sends the Login RPC. On some platforms it then checks whether the signed-in social account is
 * bound to a different user. After login it starts Photon and the AV client, and rejoins any
 * unfinished battle. Otherwise it loads Level2 additively or starts the fight tutorial. Login,
 * CheckSocialAccount and LoginSuccess form a chain in which each step runs from the callback of
 * the one before it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;

using GameFramework;
using VelviVo;
using Photon;
using GA;

using ExitGames.Client.Photon;

using PhotonHashtable = ExitGames.Client.Photon.Hashtable;

public class Level1 : UnityEngine.MonoBehaviour
{
    public GameObject LoadingPagePrefab;
    public PhotonPlugin PhotnPrefab;

    public AV AVPrefab;

    private LoadingPage _loadingPage;

    private void Awake()
    {
        Dravinix.TimeEx.ResumeTime();
        FilterWordManager.Init();
        Dravinix.TextInterceptionMgr.Init();
    }

    /// <summary>
    /// On Android, an empty UserId opens the account login popup and stops here. Other non-Windows
    /// platforms fall back to DeviceId. Windows keeps UserId as it is.
    /// </summary>
    private IEnumerator Start()
    {
        if (GameConfig.Platform == Platform.Android)
        {
            if (string.IsNullOrEmpty(Identifys.UserId))
            {
                PageMgr.ShowPopPage("PopPage_AccountLogin", null);
                yield break;
            }
        }
        else if (GameConfig.Platform != Platform.Windows)
        {
            if (string.IsNullOrEmpty(Identifys.UserId))
            {
                Identifys.UserId = Identifys.DeviceId;
            }
        }

        AccountLoginSuccess();
    }

    private void OnDestroy()
    {
        // Level2 is loaded additively, so this check only finds it when Level1 is destroyed while
        // Level2 is loaded.
        if (SceneManager.GetSceneByName("Level2").IsValid() && MonoSingleton<Dravinix.BGMController>.Inst != null)
            MonoSingleton<Dravinix.BGMController>.Inst.PlayMainMenuMusic();
    }

    public void AccountLoginSuccess()
    {
        StartCoroutine(MonoSingletonAC<ServerMgr>.Inst.ShowSelectServer(() =>
        {
            // Only GooglePlay, AppStore and WeiXin go through the social account check after
            // login.
            if (GameConfig.Platform == Platform.GooglePlay || GameConfig.Platform == Platform.AppStore || GameConfig.Platform == Platform.WeiXin)
                Login(true);
            else
                Login();
        }));
    }

    private void Login(bool needCheckScoialAccount = false)
    {
        _loadingPage = PageMgr.ShowBasePage("LoginPage", null, null, LoadingPagePrefab) as LoadingPage;
        _loadingPage.LoadingTip = (string)MonoSingletonAC<TempData>.Inst.Pop("LoadingTip");
        // The Random.Range value varies the third argument between 0.2 and 0.5 on each login.
        _loadingPage.SetLoadingProgress(0, 0.7f, Random.Range(0.2f, 0.5f), "Loading");

        ResetLocalData();

        Client.Request(new JsonRPCParam("Login"), (jsonRPCParam, result) =>
        {
            if (result.Success)
            {
                if (needCheckScoialAccount)
                    CheckSocialAccount();
                else
                    StartCoroutine(LoginSuccess());
                return;
            }

            // Any failed Login request ends in this dialog, and pressing OK quits the app.
            ConfirmPage.Show("Warning", Dravinix.LocalizeUtils.GetRequestResult(result.Code, result.ErrorMsg), "OK", Application.Quit);
        });
    }

    private void ResetLocalData()
    {
        Dravinix.ProfileMgr.Reset();
        Dravinix.ProfileMgr.LocalSettings.ClearKeyCaches();
        Dravinix.ProfileMgr.LocalUserProfile.ClearKeyCaches();
        Dravinix.ProfileMgr.LocalSettings.Reload();
        HashCodeMgr.Reset();
    }

    /// <summary>
    /// The CheckAccount request runs only when the social login is authenticated and its user id
    /// differs from the profile's SocialUserId. Every other path, including a failed request or a
    /// reply without a SwitchBindingData dictionary, goes straight on to LoginSuccess.
    /// </summary>
    private void CheckSocialAccount()
    {
        if (Singleton<SocialManager>.Inst.Authed())
        {
            var userIdOnSocialLogin = Singleton<SocialManager>.Inst.GetUserId();
            if (userIdOnSocialLogin != Singleton<UserProfile>.Inst.SocialUserId)
            {
                Client.Request("CheckAccount", userIdOnSocialLogin).ContinueWith(t =>
                {
                    if (t.Result.Success && t.Result.ContainsKey("SwitchBindingData"))
                    {
                        var data = t.Result["SwitchBindingData"] as Dictionary<string, object>;
                        if (data != null)
                        {
                            var userAlias = Dravinix.DataUtil.TryGetString(data, "UserAlias", string.Empty);
                            var userId = Dravinix.DataUtil.TryGetString(data, "UserId", string.Empty);
                            var exp = Dravinix.DataUtil.TryGetInt(data, "Exp");
                            var level = Dravinix.CfgDataCollection.GetExpCfgData().GetLevel(exp);
                            var platform = GameConfig.Platform;
                            ConfirmPage.Show(
                                /* Title   */ LanguageManager.GetValue("Switch" + platform + "BindingDataWarnTitle"),
                                /* Message */ LanguageManager.GetValue("Switch" + platform + "BindingDataWarnMsg", userAlias, level),
                                /* Left    */ "Cancel",
                                /* Action  */ () =>
                                {
                                    Singleton<SocialManager>.Inst.Logout();
                                    StartCoroutine(LoginSuccess());
                                },
                                /* Right   */ "Ok",
                                /* Action  */ () =>
                                {
                                    // Ok adopts the bound account's id and calls Login without the
                                    // social check, so the second login cannot ask again.
                                    Identifys.UserId = userId;
                                    Login();
                                },
                                true,
                                true
                            );
                            return;
                        }
                    }
                    StartCoroutine(LoginSuccess());
                }, TaskScheduler.FromCurrentSynchronizationContext());
                return;
            }
        }
        StartCoroutine(LoginSuccess());
    }

    private IEnumerator LoginSuccess()
    {
        Debug.Log("LoginSuccess : " + Singleton<UserProfile>.Inst.id);
        Dravinix.ProfileMgr.LocalUserProfile.ImportLocalUserData();

        RoleDataManager.SubmitUserData();

        LoadPhotonPlugin();

        MonoSingletonAC<GameRoomMgr>.Inst.Reset();

        GameAnalysis.Login();

        yield return LoadAVPrefab();

        CheckUnfinishedBattle();
    }

    private void LoadPhotonPlugin()
    {
        // An existing PhotonPlugin is reused rather than duplicated, and SetAuth runs in both
        // cases.
        var photon = FindObjectOfType<PhotonPlugin>();
        if (photon == null)
        {
            photon = Instantiate(PhotnPrefab);
        }
        photon.SetAuth();
    }

    private IEnumerator LoadAVPrefab()
    {
        var AV = FindObjectOfType<AV>();

        var AVParams = Loader.ScriptableConfigLoader<AVParams>("AVParams");
        if (AV == null)
        {
            AV = Instantiate(AVPrefab);
            AV.name = "AV";
        }
        AV.CreatClient(Singleton<UserProfile>.Inst.id);
        var time = 0f;
        // This polls once per frame using unscaled time, so the wait still advances when
        // Time.timeScale is 0. With ConnectTimeout at 5 and 60 fps, it gives up after about 300
        // frames. A timeout only logs a warning and login continues.
        while (!AV.Connected && time < AVParams.ConnectTimeout)
        {
            time += Time.unscaledDeltaTime;
            yield return null;
        }
        if (!AV.Connected)
            Debug.LogWarning("Connect To AV Timeout");
    }

    private void CheckUnfinishedBattle()
    {
        string ip;
        int port;
        string id;
        if (PhotonPlugin.HasUnfinishedBattle(out ip, out port, out id))
        {
            var player = PhotonNetwork.player;
            // CurrentScene is set on the local player before the rejoin attempt.
            var customProperties = new PhotonHashtable() { { "CurrentScene", SceneManager.GetActiveScene().name } };
            player.SetCustomProperties(customProperties);
            PhotonClient.ConnectToPhotonAndRejoinRoomAsync(ip, port, id, false).ContinueWith(t =>
            {
                // Only a failed rejoin clears the stored room and continues to Next; a successful
                // rejoin leaves Next uncalled here.
                if (!t.Result)
                {
                    PhotonPlugin.ClearLastPhotonRoom();
                    PhotonNetwork.Disconnect();
                    Next();
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }
        else
        {
            Next();
        }
    }

    private void Next()
    {
        // Players who have finished the LearnFight stage go to Level2. The scene is loaded
        // additively, so Level1 stays loaded.
        if (MonoSingletonAC<Dravinix.TutorialMgr>.Inst.IsComplete(Dravinix.TutorialStage.LearnFight))
        {
            SceneManager.LoadSceneAsync("Level2", LoadSceneMode.Additive);
        }
        else
        {
            _loadingPage.SetLoadingProgress(-1, 1, 0.2f, "Loading");
            MonoSingletonAC<Dravinix.TutorialMgr>.Inst.LearnHowToFight();

            // 新手引导埋点：完成角色创建
            GameAnalysis.Reward_NewPlayerRegister();
        }
    }
}
