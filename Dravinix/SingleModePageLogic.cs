/*
 * Drives the single-player entry page: it builds and binds a SingleModePageModel in Awake, refills
 * it on bring-in and on RefreshGameModePage messages, and routes taps to survival, career or
 * naval-battle play. Career and naval entries share one pattern: when refused, a lock dialog plus
 * BtnClip07; otherwise BtnClip04, clearing the stored new flag, hiding this page and opening the
 * target page.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CYBEVIO;

/// <summary>
/// The logic of single mode page
/// 单机模式入口页控制类
/// </summary>
public class SingleModePageLogic : BasePage
{
    private SingleModePageModel rootDataModel;
    public UIScrollView scrollView;
    public Transform forcusChild;

    //================================================================================
    #region Unity functions

    void Awake()
    {   // 这里必须构造！
        rootDataModel = new SingleModePageModel();
        View.SetContext(rootDataModel);
        // Listens to the same RefreshGameModePage message as the mode-selection page, so one
        // broadcast refreshes both pages.
        Messenger.AddListener("RefreshGameModePage", InitPage);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("RefreshGameModePage", InitPage);
    }
    #endregion

    public override void OnCreate(Hashtable param)
    {
    }

    public override void OnBringIn(Hashtable param)
    {
        base.OnBringIn(param);
        InitPage();
    }

    public override void OnFinishBringIn(Hashtable param)
    {
        StartCoroutine(MoveToFirstChild());
    }

    private IEnumerator MoveToFirstChild()
    {
        yield return new WaitForSeconds(0.2f);
        NguiUtilsExtend.RestrictWithinView_Scroll(scrollView, forcusChild);
    }

    private void InitPage()
    {
        rootDataModel.Title = LanguageManager.inst.GetValue("SelectMode");
        // Best wave reached over the configured maximum, e.g. "12/30".
        rootDataModel.WaveStatus = UserProfile.inst.SurvivalMaxWave + "/" + Dravinix.CfgDataCollection.GetSurvivalModeCfgData(true).MaxWave;
        rootDataModel.CareerStarStatus = CareerRecordMgr.Inst.GetTotalStar() + "/" + DataMgrSingleton<CareerTaskMgr>.Inst.GetMaxStarWholeCareer();
        // The lock comes from CanCreateEquipment; the 4 set below is only shown to the player and
        // is never compared.
        rootDataModel.IsLockCareer = !UserProfile.inst.CanCreateEquipment();
        rootDataModel.LockLevelCareer = 4;
        rootDataModel.UnlockLabsLevel = 7;
        rootDataModel.NavalProgress = LanguageManager.inst.GetValue("completed") + ":" +
            NavalBattleRecordMgr.Inst.GetPassedMissionCnt() + "/" +
            DataMgrSingleton<NavalBattleDataMgr>.Inst.GetOpenMissionCnt();
        // The literal 7 here, UnlockLabsLevel and the check in OnTapLabs have to agree, or the
        // display and the tap behaviour will differ.
        rootDataModel.IsLockLabs = UserProfile.inst.Level < 7;

        RefreshNewGameModeFlag();
    }

    private void RefreshNewGameModeFlag()
    {
        rootDataModel.NewCareerMode = LocalUserProfileManager.inst.CareereModeNew;
        rootDataModel.NewNavalBattleMode = LocalUserProfileManager.inst.NavalBattleModeNew;
    }

    public void OnTapSurvival()
    {
        StartSurvivalMission();
    }

    public void OnTapCareer()
    {
        if (!UserProfile.inst.CanCreateEquipment())
        {
            string strLockTitle = LanguageManager.inst.GetValue("ModeLockTitle");
            string strLockMsg = LanguageManager.inst.GetValue("CareerLockMsg", 4);
            PageController.inst.ShowConfirmDialogPage(strLockTitle, strLockMsg,
                LanguageManager.inst.GetValue("OK"), null, false, false);
            xUIBtnSound.PlayClip(xUIBtnSound.BtnClip.BtnClip07);
        }
        else
        {
            xUIBtnSound.PlayClip(xUIBtnSound.BtnClip.BtnClip04);
            LocalUserProfileManager.inst.CareereModeNew = false;
            RefreshNewGameModeFlag();
            ExitPage();

            PageController.inst.ShowCareerPage();
        }
    }

    public void OnTapLabs()
    {
        if (UserProfile.inst.Level < 7)
        {
            string strLockTitle = LanguageManager.inst.GetValue("ModeLockTitle");
            string strLockMsg = LanguageManager.inst.GetValue("MissionModeLockMsg", 7);
            PageController.inst.ShowConfirmDialogPage(strLockTitle, strLockMsg,
                LanguageManager.inst.GetValue("OK"), null, false, false);
            xUIBtnSound.PlayClip(xUIBtnSound.BtnClip.BtnClip07);
        }
        else
        {
            xUIBtnSound.PlayClip(xUIBtnSound.BtnClip.BtnClip04);
            LocalUserProfileManager.inst.NavalBattleModeNew = false;
            RefreshNewGameModeFlag();
            ExitPage();
            PageController.inst.ShowAntiWarshipModePage();
        }
    }

    private void StartSurvivalMission()
    {
        // Mode, random terrain and profile snapshot are set before the delayed scene load, so they
        // are in place when Level4 starts; this page is not hidden first.
        BeforeGameInfo.inst.GameMode = GameModes.SURVIVAL;
        BeforeGameInfo.inst.TerrainName = Utils.GenerateRandomTerrain();

        UserProfile.inst.TakeSnapshot();

        RealTimeInvoker.InvokeDelay(DelayLoad, 0.5f);
    }

    private void DelayLoad()
    {
        Utils.LoadLevel("Level4");
    }

    /// <summary>
    /// 关闭页面
    /// </summary>
    private void ExitPage()
    {
        Hide();
    }

    public void OnTapBackBtn()
    {
        // The mode-selection page's OnBringIn reruns its InitPage, so its values are fresh on
        // return.
        Hide();
        PageController.inst.ShowGameModePage();
    }
}
