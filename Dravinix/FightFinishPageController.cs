/*
 * Runs the end-of-fight sequence as coroutines. MissionOver_Enum picks a localized result text and
 * color and plays the game-over animation. For the duel, scuffle and Photon modes it also shows a
 * score page and waits for a tap. It then chains into FinishFight and ShowOverPage, which pause
 * time, open the reward page for the current game mode, and wait on a tick counter and on public
 * flags that other code must clear. Waits use real time through YieldTime so they keep running
 * while time is paused, and a listened message can shorten the reward wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Dravinix;

public class FightFinishPageController : MonoBehaviour //Logic
{
    /// <summary>
    /// Set by OnTapEvt while the score page is up; MissionOver_Enum polls it before moving on.
    /// </summary>
    public bool tapToContinue = false;
    private bool isCompelete = false;
    public bool IsCompelete
    {
        get
        {
            return isCompelete;
        }
    }
	public bool hasExtraPage = false;
    public bool hasLevelUpPage = false;
    public bool hasPlaneUnlock = false;
    private static FightFinishPageController _inst;
    /// <summary>
    /// Creates a new GameObject carrying this component when no instance exists; IsExist checks
    /// without creating one.
    /// </summary>
    public static FightFinishPageController Inst
    {
        get
        {
            if (_inst == null)
            {
                var go = new GameObject("FightFinishPageController");
                _inst = go.AddComponent<FightFinishPageController>();
            }
            return _inst;
        }
    }

    public static bool IsExist
    {
        get
        {
            return _inst != null;
        }
    }

    /// <summary>
    /// Counts 0.2 s ticks in ShowOverPage; CancelFixedWait jumps it to 15 to end that wait early.
    /// </summary>
    int waitCnt = 0;
    bool isWaitingPageFinish = false;
    public bool IsWaitingPageFinish
    {
        get
        {
            return isWaitingPageFinish;
        }
    }

    void Awake()
    {
        // Registered here and removed in OnDestroy, so the cancel message reaches only a live
        // instance.
        AddListener();
    }

    void OnDestroy()
    {
        _inst = null;
        RemoveListener();
    }

    public IEnumerator MissionOver_Enum(bool isCompelete, PvpResult result = PvpResult.None)
    {
        this.isCompelete = isCompelete;

        MonoSingleton<HUDPageLogic>.inst.BringOut();
        string msg = string.Empty;

        // Starts as the win color; both branches below overwrite it.
        Color color = BattleManager.Inst.winColor;
        if (result == PvpResult.None)
        {
            color = isCompelete ? BattleManager.Inst.winColor : BattleManager.Inst.loseColor;
            // normal mode
            if (MonoSingleton<BeforeGameInfo>.inst.GameMode == GameModes.NORMAL_MODE)
            {
                msg = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("GAMEOVER");
            }
            else if (MonoSingleton<BeforeGameInfo>.inst.GameMode == GameModes.LABS_NAVAL_BATTLE)
            {
                msg = isCompelete ? MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Result_MissionComplete") : MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Result_MissionFailed");
            }else
            {
                msg = isCompelete ? MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Result_CareerComplete") : MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Result_CareerFailed");
            }
        }
        // competetion finish
        else
        {
            color = GetColorByPvpResult(result);
            // The result's enum name forms the key, so a result named X reads the text stored
            // under Result_X.
            msg = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Result_" + result.ToString());
        }

        MonoSingleton<Dravinix.BGMController>.inst.FadeOut();
        Messenger<bool>.Broadcast("TurnInGameAudio", false);

        GameModes[] myGameModes = new GameModes[] { GameModes.DUEL, GameModes.SCUFFLE, GameModes.PHOTON_VER_1V1, GameModes.PHOTON_VER_2V2 };
        bool isMyMode = false;
        foreach (GameModes mode in myGameModes)
        {
            if (MonoSingleton<BeforeGameInfo>.inst.GameMode == mode)
            {
                isMyMode = true;
                break;
            }
        }
        if(isMyMode)
        {
            MonoSingleton<GameOverAnimLogic>.inst.Init("MatchFinished", Color.white, false);
            yield return StartCoroutine(YieldTime(1f));
            // While the game-over animation is showing, time is paused again every frame; the next
            // loop then waits for the level to report ready before the score page opens.
            while (MonoSingleton<GameOverAnimLogic>.inst.isShow)
            {
                TimeEx.PauseTime();
                yield return null;
            }
            while (!MonoSingleton<Level4>.inst.LevelFullReady)
            {
                yield return null;
            }

            MonoSingleton<FadeControl>.inst.SetToTransparent();
            MonoSingleton<PageController>.inst.ShowFightScorePage(true);
            if (FightScorePage.Inst != null)
                FightScorePage.Inst.SetResultTitle(msg, color);

            // Subscribed here and removed after the tap, so taps count only while the score page
            // is shown.
            ExtFingerGestures.OnTapEvt += OnTapEvt;
        }
        else
        {
            MonoSingleton<GameOverAnimLogic>.inst.Init(msg, Color.white, false);
            yield return StartCoroutine(YieldTime(2.5f));
        }


        // After a further second the code waits for a tap; a tap made during that second already
        // counts because the handler is subscribed.
        if (isMyMode)
        {
            yield return StartCoroutine(YieldTime(1f));

            while (!tapToContinue)
            {
                yield return null;
            }

            ExtFingerGestures.OnTapEvt -= OnTapEvt;
            MonoSingleton<PageController>.inst.HidePage("FightScorePage");
            MonoSingleton<GameOverAnimLogic>.inst.Bring(false);
        }

        yield return StartCoroutine(FinishFight(0.1f));
    }

    void OnTapEvt(TapGesture gesture)
    {
        tapToContinue = true;
    }

    IEnumerator YieldTime(float needTime)
    {
        var entertime = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup - entertime < needTime)
        {
            yield return null;
        }
    }

    IEnumerator FinishFight(float showPageTime)
    {
        FightTimeMgr.Inst.StopTiming();
        float entertime = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup - entertime < showPageTime)
        {
            yield return null;
        }
        yield return StartCoroutine(ShowOverPage());
    }

    IEnumerator ShowOverPage()
    {
        TimeEx.PauseTime();

        // Marks the over page ready through BattleManager after a delay of 1 on RealTimeInvoker.
        RealTimeInvoker.InvokeDelay(SetOverPageReady, 1);
        isWaitingPageFinish = true;
        waitCnt = 0;
        int needCnt = 15;
        bool isBoth = false;
        // Example: NextLevel 8 gives (8 - 5) % 3 = 0, so the rating prompt is queued, while 9
        // gives 1 and it is not; levels 5, 8, 11 and so on qualify, and only when a level-up page
        // is flagged.
        if (hasLevelUpPage && MonoSingleton<FightStatusDataMgr>.inst.NextLevel >= 5 && (MonoSingleton<FightStatusDataMgr>.inst.NextLevel - 5) % 3 == 0)
        {
            isBoth = true;
        }
		var gameMode = MonoSingleton<BeforeGameInfo>.inst.GameMode;
        if (gameMode == GameModes.NORMAL_MODE)
        {
            MonoSingleton<PageController>.inst.ShowSurvivalRewardPage();//显示顶上来的RewardPage
            PlayScoreAudioDelay();
        }
        else if (gameMode == GameModes.BOSS || gameMode == GameModes.SCUFFLE || gameMode == GameModes.DUEL || gameMode == GameModes.CANNON_ONLY)
        {
            MonoSingleton<PageController>.inst.ShowCareerRewardPage();
            PlayScoreAudioDelay();
        }
        else if (gameMode == GameModes.PHOTON_VER_1V1 || gameMode == GameModes.PHOTON_VER_2V2)
        {
            MonoSingleton<PageController>.inst.ShowPvpRewardPage();
            PlayScoreAudioDelay();
        }
        else if (gameMode == GameModes.LEVEL_RACE || gameMode == GameModes.LEVEL_RACE_X2)
        {
            MonoSingleton<PageController>.inst.ShowLevelRaceRewardPage();
            PlayScoreAudioDelay();
            // Shortens the fixed wait to 8 ticks, about 1.6 s, instead of 15 ticks, about 3 s.
            needCnt = 8;
        }
        else if (gameMode == GameModes.LABS_NAVAL_BATTLE)
        {
            MonoSingleton<PageController>.inst.ShowNavalBattleRewardPage();
        }

        // Each tick is 0.2 s of real time; waitCnt set to 15 from elsewhere ends this loop at its
        // next check for either limit.
        while (waitCnt < needCnt)
        {
            yield return StartCoroutine(YieldTime(0.2f));
            waitCnt++;
        }

        if (MonoSingleton<FightStatusDataMgr>.inst.SurvialExtraCrystal > 0)
        {
            hasExtraPage = true;
            MonoSingleton<PageController>.inst.ShowSurvivalExtraBonusPage();
        }

        // hasExtraPage is set true just before the page opens, and the loop ends only when other
        // code sets it back to false.
        while (hasExtraPage)
        {
            yield return null;
        }
        bool canShow = false;
        if (gameMode == GameModes.LEVEL_RACE)
        {
            // The cast requires the battle status to be a BattleStatus_LevelRace in both race
            // modes.
            canShow = ((BattleStatus_LevelRace)BattleStatusMgr.BattleStatus).gameResult == Dravinix.GameResult.Win;
        }
        else if (gameMode == GameModes.LEVEL_RACE_X2)
        {
            canShow = ((BattleStatus_LevelRace)BattleStatusMgr.BattleStatus).gameResult == Dravinix.GameResult.Win;
        }
        if (canShow)
        {
            hasExtraPage = true;
            MonoSingleton<PageController>.inst.ShowLevelRaceBonusPage(gameMode, MonoSingleton<BeforeGameInfo>.inst.levelRaceType, MonoSingleton<BeforeGameInfo>.inst.missionIndex);
        }

        while (hasExtraPage)
        {
            yield return null;
        }

        yield return null;

        if (hasLevelUpPage)
        {
            MonoSingleton<PageController>.inst.ShowLevelUpPage();
        }

        while (hasLevelUpPage)
        {
            yield return null;
        }

        yield return null;

        // hasPlaneUnlock is not set in this class, so the loop below waits only if other code set
        // it.
        PlaneUnlockedPage.StatisticsNewPlane();

        while (hasPlaneUnlock)
        {
            yield return null;
        }

        isWaitingPageFinish = false;

        yield return null;

        // The rating prompt comes last, after all result pages have closed.
        if (isBoth)
        {
            ShowRatePage();
        }
    }

    void ShowRatePage()
    {
        // The title key depends on the channel id: GooglePlay uses RateTile_NoChinese, and any
        // other channel uses RateTile_MAC.
        var conetnt = MonoBehaviourSingleton<LanguageManager>.inst.GetValue(MonoBehaviourSingleton<ChannelManager>.inst.GetChannelId() == "GooglePlay" ? "RateTile_NoChinese" : "RateTile_MAC");
        var msg = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("RateHint");
        var confirm = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("RateReview");
        var cancel = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("RateLater");
        // The handler unsubscribes itself in OnClickRatePage, so it handles a single alert click.
        PlatformToolsManager.alertButtonClickedEvent += OnClickRatePage;

        PlatformToolsBinding.ShowAlert(conetnt, msg, cancel, confirm);
    }

    void OnClickRatePage(string btn)
    {
        // The alert reports the clicked button's text, so it is matched against the same localized
        // label passed to ShowAlert as confirm.
        if (btn == MonoBehaviourSingleton<LanguageManager>.inst.GetValue("RateReview"))
        {
            Application.OpenURL(MonoSingleton<GameConfigManager>.inst.Config.Rate_url);
        }

        PlatformToolsManager.alertButtonClickedEvent -= OnClickRatePage;
    }

    void SetOverPageReady()
    {
        BattleManager.Inst.SetOverPageReady(true);
    }

    Color GetColorByPvpResult(PvpResult result)
    {
        return BattleManager.Inst.GetColorByPvpResult(result);
    }

    void PlayScoreAudioDelay()
    {
        RealTimeInvoker.InvokeDelay(PlayScoreAudio, 0.2f);
    }

    [ContextMenu("PlayScoreAudio")]
    void PlayScoreAudio()
    {
    }

    #region Listener

    void AddListener()
    {
        Messenger.AddListener("RewardPageAnimCancelPlay", OnRewardPageAnimCancelPlay);
    }

    void RemoveListener()
    {
        Messenger.RemoveListener("RewardPageAnimCancelPlay", OnRewardPageAnimCancelPlay);
    }

    void OnRewardPageAnimCancelPlay()
    {
        CancelFixedWait();
    }

    public void CancelFixedWait()
    {
        // 15 is the largest wait limit used, so this ends the fixed wait in every mode.
        waitCnt = 15;
    }

    #endregion
}
