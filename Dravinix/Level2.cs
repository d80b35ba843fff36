/*
 * Boots the main-menu scene. Awake points PageMgr at this scene's UI roots, requests store product
 * data and subscribes to purchase results, which OnDestroy unsubscribes. Start checks for a
 * pending profile refresh, preloads cached pages, waits a frame and runs hangar setup. It then
 * opens either the page for the mode last played or MainPage. After the loading bar fills, it
 * unloads the Level1 and Level3 scenes if they are loaded and creates the AV client for the user
 * id.
 */
using UnityEngine;
using System.Collections;
using Dravinix;
using IAP;
using System.Linq;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class Level2 : MonoBehaviour
{

    public bool CachePage = true;
    public Transform UIParent;
    public Transform BlockParent;
    public Camera uiCam;

    /// <summary>
    /// Names passed to PageMgr.PreLoadPage when CachePage is set.
    /// </summary>
    List<string> cachePages = new List<string>() { 
        "PlaneCardPage",
        "BlockPage",
        
    };

    void Awake()
    {
        PageMgr.UIParent = UIParent;
        PageMgr.BlockParent = BlockParent;
        PageMgr.UICam = uiCam;
        // The product ids are every key of the IAP config's AllIAP table.
        IAPManager.Inst.RequestProductData(CfgDataCollection.GetIAPProductCfgData(true).AllIAP.Keys.ToList());
		if (IAPManager.Inst.IAP != null) {
			IAPManager.Inst.IAP.OnPurchaseSuccess += OnPurchaseSuccess;
        }
        ProfileMgr.WeaponProfile.VerifyActiveWeapon();
    }

    IEnumerator Start()
    {
        #region 监控数据

        CheckProfileUpdate();

        #endregion

        if (CachePage)
        {
            for (int i = 0, iMax = cachePages.Count; i < iMax; ++i)
            {
                PageMgr.PreLoadPage(cachePages[i]);
            }
        }


        #region 进入主界面

        yield return null; //等一帧以保证权重高的object全部被初始化completed了

        EnterHangar();

        var lastEnterMode = (string)MonoSingletonAC<TempData>.Inst.Pop("LastEnterMode");
        // A missing value, or TutorialMgr.IsWork being true, sends the player to MainPage instead.
        if (lastEnterMode != null && MonoSingletonAC<Dravinix.TutorialMgr>.Inst.IsWork == false)
        {
            // The string must name a GameMode member, or Enum.Parse throws.
            var lastMode = (GameMode)GameMode.Parse(typeof(GameMode), lastEnterMode);
            Debug.Log("LastEnterMode :" + lastMode);
            // Battle pages open only if the reputation profile allows battling; otherwise even an
            // act or PvP mode falls through to SingleModePage.
            if (lastMode.IsActMode() && ProfileMgr.ReputationProfile.CanBattle())
            {
                PageMgr.ShowBasePage("PHOTON_ACTPage");
            }
            else if ((lastMode.IsPVPMode() || lastMode == GameMode.PHOTON_VER_QuickMatch) && ProfileMgr.ReputationProfile.CanBattle())
            {
                PageMgr.ShowBasePage("PHOTON_VERPage");
            }
            else
            {
                var singleMode = PageMgr.ShowBasePage("SingleModePage") as VelviVo.SingleModePage;
                if (singleMode != null)
                {
                    if (lastMode.IsCareerMode())
                    {
                        singleMode.ChangeTitle(LanguageManager.GetValue("CAREER"), VelviVo.ModePage.CareerMode);
                    }
                    else if (lastMode == GameMode.LABS_NAVAL_BATTLE)
                    {
                        var str = string.Format(LanguageManager.GetValue("MissionModeTitle"), LanguageManager.GetValue("Thalassocracy"));
                        singleMode.ChangeTitle(str, VelviVo.ModePage.MissionMode);
                    }
                    else if (lastMode == GameMode.LEVEL_RACE || lastMode == GameMode.LEVEL_RACE_X2)
                    {
                        // The title follows the race mode currently open, not the one last played:
                        // after LEVEL_RACE_X2, if LEVEL_RACE is open, LEVEL_RACE_Name is used.
                        var levelrace = LevelRaceProfileHelper.GetOpenLevelRaceMode() == GameMode.LEVEL_RACE ? "LEVEL_RACE_Name" : "LEVEL_RACE_X2_Name";
                        var str = string.Format(LanguageManager.GetValue("SingleActiveTitle"), LanguageManager.GetValue(levelrace));
                        singleMode.ChangeTitle(str, VelviVo.ModePage.ActiveMode);
                    }


                }
            }
        }
        else
        {
            PageMgr.ShowBasePage("MainPage");
        }

        LoadingPage loadingPage = FindObjectOfType<LoadingPage>();
        if (loadingPage != null)
        {
            // The older scenes are unloaded only after this coroutine finishes.
            yield return StartCoroutine(loadingPage.WaitForFilled(1f, 0.5f));
        }

        Scene scene = SceneManager.GetSceneByName("Level1");
        if (scene.isLoaded)
        {
            yield return SceneManager.UnloadSceneAsync(scene);
        }

        // Level3 loads Level2 additively, so the transition scene stays loaded until it is
        // unloaded here.
        Scene netSelectScene = SceneManager.GetSceneByName("Level3");
        if (netSelectScene.isLoaded)
        {
            yield return SceneManager.UnloadSceneAsync(netSelectScene);
        }

        AV.CreatClient(Singleton<UserProfile>.Inst.id);

        #endregion

        yield break;
    }

    private void OnDestroy()
    {
        if (IAPManager.Inst.IAP != null)
        {
            IAPManager.Inst.IAP.OnPurchaseSuccess -= OnPurchaseSuccess;
        }
    }

    void OnPurchaseSuccess(string orderId, string productId, bool test)
    {
        // Test purchases skip the charge analytics but still show the reward tip.
        if (!test)
        {
            GA.GameAnalysis.ChargeRequest(orderId, productId);
            GA.GameAnalysis.ChargeSuccess(orderId);
        }
        var p = CfgDataCollection.GetIAPProductCfgData(true).Take(productId);

        var diamond = p as IAPProduct_Diamond;
        bool first = false;
        // The first-purchase check runs before the tip so the bonus is counted; for example, an
        // Amount of 100 with firstRwdAmt 20 shows 120.
        if (diamond != null)
            first = ProfileMgr.IAPRecordProfile.PreOperaDiamondIsFirstPurchase(diamond.primaryKey);

        if (diamond != null)
        {
            // Only the first resource entry is used as the diamond amount.
            int diamondAmount = diamond.GetIAPResList()[0].Amount;
            if (first)
                diamondAmount += diamond.firstRwdAmt;
            MonoSingleton<TipsMar>.Inst.Create(LanguageManager.GetValue("YouGotThe", diamondAmount, LanguageManager.GetValue("Store_Diamond")), TipsType.IAP);
        }
        else
        {
            var typecardp = p as IAPProduct_MonthlyCard;
            if (typecardp != null)
            {
                MonoSingleton<TipsMar>.Inst.Create("MonthlyCardPurchaseSucceed", TipsType.CommonBuy);
            }

            var tokenp = p as IAPProduct_Token;
            if (tokenp != null)
            {
                MonoSingleton<TipsMar>.Inst.Create(LanguageManager.GetValue("YouGotThe", tokenp.ResList[0].Amount, LanguageManager.GetValue("coinF")), TipsType.CommonBuy);
            }
            else
            {
                MonoSingleton<TipsMar>.Inst.Create("PackagePurchasedSuccessful", TipsType.CommonBuy);
                // Scans for the first resource id starting with FJ_ and parses the text between
                // the first and second underscore, so FJ_12 gives 12 and FJ_12_B also gives 12;
                // the loop stops at that entry even when parsing fails.
                foreach (var res in p.ResList)
                {
                    if (res.Id.StartsWith("FJ_"))
                    {
                        int index = 0;
                        if (int.TryParse(res.Id.Split('_')[1], out index))
                        {
                            MonoSingleton<Han>.Inst.NotifyNewPlaneParticleReady(index);
                        }

                        break;
                    }
                }
            }
        }
    }

    void EnterHangar()
    {
        // The tutorial's hangar step is entered while any of the three stages is unfinished.
        if (!MonoSingletonAC<Dravinix.TutorialMgr>.Inst.IsComplete(Dravinix.TutorialStage.PlaySuvive)
            || !MonoSingletonAC<Dravinix.TutorialMgr>.Inst.IsComplete(Dravinix.TutorialStage.BuyMissile)
            || !MonoSingletonAC<Dravinix.TutorialMgr>.Inst.IsComplete(Dravinix.TutorialStage.BuyEngine))
        {
            MonoSingletonAC<Dravinix.TutorialMgr>.Inst.EnterHangar();
        }
        ProfileMgr.PushPlaneProfile.RefreshPushPlane();

        ProfileMgr.RepositoryProfile.TryAutoSellOutdateExpiredDB();
    }

    void CheckProfileUpdate()
    {
        // When the watchdog has raised its update request, the pending marker is dropped;
        // otherwise a marker still set in game scope makes this scene send UpdateUserProfile
        // itself, and PopBool's default of false means no marker gives no request.
        bool requested = GameWatchdog.SeekEvent_RequestUpdateUserProfile();
        if (requested)
        {
            Dravinix.SGData.Pop("Mark_WaitServerResponse", Dravinix.SGData.DataScope.Game);
        }
        else if (Dravinix.SGData.PopBool("Mark_WaitServerResponse", false, Dravinix.SGData.DataScope.Game))
        {
            Client.Request("UpdateUserProfile");
        }
    }
}
