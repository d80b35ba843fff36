/*
 * Drives the mode-selection page: it creates a GameModePageModel, binds it to the view, and fills
 * it from the player profile, the stored new-mark flags and the level-race records each time the
 * page is brought in or a RefreshGameModePage message arrives. While the page object is enabled, a
 * once-per-second timer recomputes the level-race lock, open state, countdown and new mark. Tap
 * handlers check network, reputation, level and plane readiness, then either show a lock dialog or
 * hide this page and open the next one. The new-mark logic depends on order: HasNewPlaneForPvp
 * must be current before RefreshNewGameModeFlag decides whether the 2v2 mark shows.
 */
using UnityEngine;
using System.Collections;
using CYBEVIO;
using System.Collections.Generic;

/// <summary>
/// Game mode page logic, 模式选择页页面GameMode-Choose。
/// </summary>
public class GameModePageLogic : BasePage
{
    /// <summary>
    /// Created once in Awake and never replaced; the listeners, the repeating timer and the tap
    /// handlers all write into this one instance, which the view is bound to.
    /// </summary>
    private GameModePageModel rootDataModel;
    /// <summary>
    /// Assigned in the inspector; after the page finishes sliding in, MoveToFirstChild scrolls this
    /// view so that forcusChild lies inside its visible area.
    /// </summary>
    public UIScrollView scrollView;
    public Transform forcusChild;

    //================================================================================
    #region Unity functions

    void Awake()
    {   // 这里必须构造！
        rootDataModel = new GameModePageModel();
        View.SetContext(rootDataModel);
        // Listeners are removed only in OnDestroy, not in OnDisable, so they keep firing while the
        // page is hidden; a RefreshGameModePage broadcast reruns the whole InitPage.
        Messenger.AddListener("ReceivedLevelRaceReward", OnReceivedLevelRaceReward);
        Messenger.AddListener("RefreshGameModePage", InitPage);
    }

    void OnEnable()
    {
        // Starts with no delay and repeats every second, so the countdown is already filled on the
        // first visible frame; OnDisable cancels it, so no ticks run while the object is inactive.
        InvokeRepeating("CheckLevelRaceTimeLimit", 0f, 1f);
    }

    void OnDisable()
    {
        CancelInvoke("CheckLevelRaceTimeLimit");
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("ReceivedLevelRaceReward", OnReceivedLevelRaceReward);
        Messenger.RemoveListener("RefreshGameModePage", InitPage);
    }
    #endregion

    public override void OnCreate(Hashtable param)
    {
    }

    public override void OnBringIn(Hashtable param)
    {
        base.OnBringIn(param);
        // The model is refilled on every bring-in, so each showing reflects current profile data
        // rather than values left from the last visit.
        InitPage();
    }

    public override void OnFinishBringIn(Hashtable param)
    {
        StartCoroutine(MoveToFirstChild());
    }

    /// <summary>
    ///  【协程】延时（适配时会出问题），将第一个子物体移动到列表的显示范围内
    /// </summary>
    private System.Collections.IEnumerator MoveToFirstChild()
    {
        // WaitForSeconds counts scaled game time, so the scroll runs only after 0.2 s of game time
        // has passed.
        yield return new WaitForSeconds(0.2f);
        NguiUtilsExtend.RestrictWithinView_Scroll(scrollView, forcusChild);
    }

    /// <summary>
    /// 显示页面
    /// </summary>
    private void InitPage()
    {
        rootDataModel.Title = LanguageManager.inst.GetValue("SelectMode");
        // A negative season score falls back to the overall score: SeasonVSPoint -1 with VSPoint
        // 1200 shows 1200, while a season score of 0 shows 0.
        rootDataModel.Medal = UserProfile.inst.SeasonVSPoint < 0
            ? UserProfile.inst.VSPoint
            : UserProfile.inst.SeasonVSPoint;
        rootDataModel.IsLocked1v1 = false;
        rootDataModel.IsLockCareer = !UserProfile.inst.CanCreateEquipment();
        // Shown as wins/matches, e.g. 12 wins in 30 games gives "12/30".
        rootDataModel.Status1v1 = UserProfile.inst.PVP1WinCount + "/" + UserProfile.inst.PVP1Count;
        rootDataModel.LockLevel2V2 = 5;
        // Locked while the player level is below 5: level 4 is locked, level 5 is open.
        // OnTapVersus2V2 reads this flag instead of rechecking the level.
        rootDataModel.IsLocked2v2 = UserProfile.inst.Level < rootDataModel.LockLevel2V2;
        rootDataModel.Status2v2 = UserProfile.inst.PVP2WinCount + "/" + UserProfile.inst.PVP2Count;
        // Progress is a fraction scaled to a percent and rounded by F0: 0.456 becomes 45.6, then
        // "46", so the label ends in ": 46%".
        rootDataModel.LevelRaceStatus = LanguageManager.inst.GetValue("completed") +
            ": " + (LevelRaceRecordHelper.CalcProgress() * 100f).ToString("F0") + "%";
        // This first call still sees the old HasNewPlaneForPvp; UpdateHasNewPlaneForPvpState
        // reloads that flag and calls RefreshNewGameModeFlag again, and the second result is the
        // one kept.
        RefreshNewGameModeFlag();
        UpdateHasNewPlaneForPvpState();

        OnReceivedLevelRaceReward();
        RefreshLevelRaceName();
    }

    private void RefreshLevelRaceName()
    {
        if (LevelRaceRecordMgr.Inst.CanStartLevelRace())
        {
            GameModes mode = DataMgrSingleton<LevelRaceDataMgr>.Inst.GetCurrentCareLevelRaceMode();
            // The text key is the enum member's name plus "_Name", so renaming a GameModes member
            // needs a matching localization key.
            rootDataModel.LevelRaceName = LanguageManager.inst.GetValue(mode.ToString() + "_Name");
        }
        else
        {
            rootDataModel.LevelRaceName = string.Empty;
        }
    }

    private void RefreshNewGameModeFlag()
    {
        // 如果已经显示了新飞机的new标记，无限火力模式不再显示new标记

        if (rootDataModel.HasNewPlaneForPvp)
        {
            rootDataModel.NewPvp2Mode = false;
        }
        else
        {
            rootDataModel.NewPvp2Mode = LocalUserProfileManager.inst.Pvp2ModeNew;
        }
        rootDataModel.NewMarkInSingleMode =
            LocalUserProfileManager.inst.CareereModeNew ||
            LocalUserProfileManager.inst.NavalBattleModeNew;
    }

    public void OnTapLevelRace()    // 【注意】☆☆☆必须为公有
    {
        // Every refused tap keeps BtnClip07; only the branch that enters the race switches the
        // clip, and the single PlayClip at the end plays whichever was chosen.
        xUIBtnSound.BtnClip btnClip = xUIBtnSound.BtnClip.BtnClip07;

        if (LevelRaceRecordMgr.Inst.CanStartLevelRace())
        {
            int nTimeLimit;
            bool timeMatch = LevelRaceRecordHelper.CalcOpenTimeOffset(out nTimeLimit);

            if (timeMatch)
            {
                // Clearing the stored flag is what removes the level-race mark: NewLevelRaceMode
                // is recomputed from it by CheckLevelRaceTimeLimit on its next tick, not by
                // RefreshNewGameModeFlag.
                LocalUserProfileManager.inst.LevelRaceModeNew = false;
                RefreshNewGameModeFlag();
                ExitPage();
                PageController.inst.ShowLevelRacePage();
                btnClip = xUIBtnSound.BtnClip.BtnClip04;    // 进入限时挑战
            }
            else
            {
                string strLockTitle = LanguageManager.inst.GetValue("ModeLockTitle");
                string strLockMsg = GetLevelRaceLockTimeMsg();
                GameObject confirmGo = PageController.inst.ShowConfirmDialogPage(strLockTitle, strLockMsg,
                    LanguageManager.inst.GetValue("OK"), null, false, false);
                // The dialog receives GetLevelRaceLockTimeMsg so it can rebuild the countdown text
                // while it stays open instead of showing a fixed message.
                confirmGo.GetComponent<ConfirmDialogPage>().BindRefreshMessageCallback(1f, 1f, GetLevelRaceLockTimeMsg);
            }
        }
        else
        {
            string strLockTitle = LanguageManager.inst.GetValue("ModeLockTitle");
            // The 15 passed into the text is a literal, while availability is decided by
            // CanStartLevelRace, so the two are kept in step by hand.
            string strLockMsg = LanguageManager.inst.GetValue("levelRacelockMsg", 15);
            PageController.inst.ShowConfirmDialogPage(strLockTitle, strLockMsg, 
                LanguageManager.inst.GetValue("OK"), null, false, false);
        }

        xUIBtnSound.PlayClip(btnClip);
    }

    private string GetLevelRaceLockTimeMsg()
    {
        int nTimeLimit;
        bool bInTimeLimit = LevelRaceRecordHelper.CalcOpenTimeOffset(out nTimeLimit);
        if (bInTimeLimit)   // 如果正在开放，不显示剩余多少时间步骤
        {
            nTimeLimit = 0;
        }
        // Formats 0 when the race is open; otherwise formats the wait returned through
        // CalcOpenTimeOffset, placed after the LevelRaceWillStartIn text.
        string leftTimeStr = TimeFormatter.FormatTimeForPvpBounds(nTimeLimit);
        string strLockMsg = LanguageManager.inst.GetValue("LevelRaceWillStartIn") + leftTimeStr;

        return strLockMsg;
    }

    public void OnTapVersus1V1()
    {
        // These two checks return without any dialog or sound from this method.
        if (!Utils.InternetReachability())
        {
            return;
        }

        if (!Utils.CheckReputation())
        {
            return;
        }

        if (!PlaneRecordMgr.inst.ReadyForVersusMode())
        {
            OnTapChoosePlane();
            return;
        }

        // The profile snapshot and game mode are set before the page is hidden, and autoJoinRoom
        // is set before the versus page opens.
        UserProfile.inst.TakeSnapshot();
        BeforeGameInfo.inst.GameMode = GameModes.PHOTON_VER_1V1;
        ExitPage();
        PhotonMatchingManager.inst.autoJoinRoom = true;
        PageController.inst.ShowVersusPage();
    }

    public void OnTapVersus2V2()
    {
        if (!Utils.InternetReachability())
        {
            return;
        }

        if (!Utils.CheckReputation())
        {
            return;
        }

        if (rootDataModel.IsLocked2v2)
        {
            string strLockTitle = LanguageManager.inst.GetValue("ModeLockTitle");
            string strLockMsg = LanguageManager.inst.GetValue("2v2lockMsg", 5);
            PageController.inst.ShowConfirmDialogPage(strLockTitle, strLockMsg, 
                LanguageManager.inst.GetValue("OK"), null, false, false);
            xUIBtnSound.PlayClip(xUIBtnSound.BtnClip.BtnClip07);
        }
        else
        {
            // The enter sound plays before the readiness check, so a tap that is redirected to
            // plane preparation still plays BtnClip04.
            xUIBtnSound.PlayClip(xUIBtnSound.BtnClip.BtnClip04);

            if (!PlaneRecordMgr.inst.ReadyForVersusMode())
            {
                OnTapChoosePlane();
                return;
            }
            // The stored 2v2 new flag is cleared only on an actual entry, not on a locked or
            // redirected tap.
            LocalUserProfileManager.inst.Pvp2ModeNew = false;
            RefreshNewGameModeFlag();

            UserProfile.inst.TakeSnapshot();
            BeforeGameInfo.inst.GameMode = GameModes.PHOTON_VER_2V2;
            ExitPage();
            PhotonMatchingManager.inst.autoJoinRoom = true;
            PageController.inst.ShowVersusPage();
        }
    }

    /// <summary>
    /// 进入为打空战准备飞机的页面
    /// </summary>
    public void OnTapChoosePlane()
    {
        PageController.inst.ShowChoosePlanePage();

        // Clearing and then re-reading the flag turns HasNewPlaneForPvp off, so the 2v2 mark can
        // reappear if Pvp2ModeNew is still set; this page itself is not hidden.
        LocalUserProfileManager.inst.SetNewPlaneForPvp(false);
        UpdateHasNewPlaneForPvpState();
    }

    /// <summary>
    /// 更新是否有指定PVP玩法的新飞机
    /// </summary>
    private void UpdateHasNewPlaneForPvpState()
    {
        rootDataModel.HasNewPlaneForPvp = LocalUserProfileManager.inst.GetNewPlaneForPvp();
        RefreshNewGameModeFlag();
    }

    /// <summary>
    /// 收到关卡挑战领取的回调
    /// </summary>
    private void OnReceivedLevelRaceReward()
    {
        // Runs from InitPage and on each ReceivedLevelRaceReward message, so the badge updates
        // even while the page is hidden.
        rootDataModel.HasLevelRaceReward = LevelRaceRecordHelper.HasAnyReward();
    }

    /// <summary>
    /// Three outcomes: not startable sets the lock, a level hint and an empty countdown; startable
    /// and open sets open with the remaining time; startable but closed sets not-open with the wait
    /// time. In the locked case IsLevelRaceOpen keeps its earlier value.
    /// </summary>
    private void CheckLevelRaceTimeLimit()
    {
        bool bLevelRaceOpened = false;
        if (LevelRaceRecordMgr.Inst.CanStartLevelRace())
        {
            rootDataModel.IsLockLevelRace = false;
            int nTimeLimit = 0;
            bool timeMatch = LevelRaceRecordHelper.CalcOpenTimeOffset(out nTimeLimit);
            if (timeMatch)
            {
                bLevelRaceOpened = true;
                rootDataModel.IsLevelRaceOpen = true;
                rootDataModel.LevelRaceTimeLimit = TimeFormatter.FormatTimeForPvpBounds(nTimeLimit);
            }
            else
            {
                rootDataModel.IsLevelRaceOpen = false;
                rootDataModel.LevelRaceTimeLimit = TimeFormatter.FormatTimeForPvpBounds(nTimeLimit);
            }
        }
        else
        {
            rootDataModel.IsLockLevelRace = true;
            rootDataModel.LevelRaceLockHint = LanguageManager.inst.GetValue("Level") + 15;
            rootDataModel.LevelRaceTimeLimit = string.Empty;
        }

        bool newLevelRaceMode = false;
        // The mark needs both an open race and the stored new flag, so a closed or locked race
        // never shows it.
        if (bLevelRaceOpened && LocalUserProfileManager.inst.LevelRaceModeNew)
        {
            newLevelRaceMode = true;
        }
        rootDataModel.NewLevelRaceMode = newLevelRaceMode;
    }

	/// <summary>
	/// 关闭页面
	/// </summary>
	private void ExitPage()
    {
        Hide();
    }

    public void OnTapSingleMode()
    {
        // The single-mode page's back button reverses this step by hiding itself and calling
        // ShowGameModePage.
        ExitPage();
        PageController.inst.ShowSingleModePage();
    }
}
