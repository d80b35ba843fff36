/*
 * Drives one match from loading to results on the scene's MissionStateMachine component. Start
 * picks and loads the terrain, starts the fight timer and attaches the controller for the current
 * game mode. While the component is enabled, message listeners track wave units, kills, boss kills
 * and critical strikes. Callers report the outcome through MissionComplete, GameFailed or PvpOver,
 * which run a coroutine chain: the result title, an optional tap wait, then the reward page and
 * the extra, level-up and plane-unlock pages, each held until its has* flag is cleared. Counters
 * and rewards are kept in encoded form through Utils, and PostGameResult sends them through Client
 * as JSON.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Dravinix;
using GameFramework;

/// <summary>
/// Scene-level controller for one match: picks the terrain, starts the timer, adds the mode
/// controller, counts kills and rewards, and runs the end-of-match pages.
/// </summary>
public class MissionStateMachine : MonoBehaviour
{
    /// <summary>
    /// The cached reference stays null until Inst is read, even if the component already exists.
    /// </summary>
    private static MissionStateMachine _instance;
    public static MissionStateMachine Inst
    {
        get
        {
            // Looked up lazily on first access and cleared in OnDestroy, so a reload finds the new
            // scene's instance.
            if (_instance == null)
            {
                // If no instance is in the scene, FindObjectOfType returns null and nothing is
                // cached, so the next access searches again.
                _instance = FindObjectOfType(typeof(MissionStateMachine)) as MissionStateMachine;
            }
            return _instance;
        }
    }

    /// <summary>
    /// Reports only whether the getter has already cached an instance; it never searches the scene.
    /// </summary>
    public static bool Exist()
    {
        return _instance != null;
    }

    public bool isInMovie = false;
    /// <summary>
    /// Copied from BeforeGameInfo in Start after any survival reroll, so it names the terrain
    /// actually created.
    /// </summary>
    TerrainNames terrainName;
    /// <summary>
    /// True when the current plane is not among the player's planes.
    /// </summary>
    bool isTestFly;
    /// <summary>
    /// Set true by MissionOver_Enum and set false at the end of Start; nothing else in this class
    /// changes it.
    /// </summary>
    bool isFinished;
    /// <summary>
    /// Turned true by a delayed call one real second into ShowOverPage, and never reset here.
    /// </summary>
    bool overPageReady = false;

    public bool IsTestFly
    {
        get { return isTestFly; }
    }

    public bool IsFinished
    {
        get { return isFinished; }
    }

    public bool OverPageReady
    {
        get { return overPageReady; }
    }


    /// <summary>
    /// Colours for the result title, set in the inspector; GetColorByPvpResult picks among them.
    /// </summary>
    public Color winColor;
    public Color loseColor;
    public Color drawColor;

    /// <summary>
    /// Units seen through AIUnitInit, split by PlayerType; OnAIDestroyByMission removes them again.
    /// </summary>
    private List<UnitManager> waveEnemys = new List<UnitManager>();
    private List<UnitManager> waveFriends = new List<UnitManager>();

    //mission award
    private int __kills = -1;
    /// <summary>
    /// Each counter like this one stores only the EncodeInt form in its __ field. Always read and
    /// write through the private property, because the raw field is not the count. The -1 start is
    /// a raw stored value, so the starting count is whatever DecodeInt makes of it.
    /// </summary>
    private int kills
    {
        get { return Utils.DecodeInt(__kills); }
        set { __kills = Utils.EncodeInt(value); }
    }

    private int __killsBoss = -1;
    private int killsBoss
    {
        get { return Utils.DecodeInt(__killsBoss); }
        set { __killsBoss = Utils.EncodeInt(value); }
    }

    private int __rewardExp = -1;
    private int rewardExp
    {
        get { return Utils.DecodeInt(__rewardExp); }
        set { __rewardExp = Utils.EncodeInt(value); }
    }

    private int __rewardGold = -1;
    private int rewardGold
    {
        get { return Utils.DecodeInt(__rewardGold); }
        set { __rewardGold = Utils.EncodeInt(value); }
    }

    private int __rewardPowerFragment = -1;
    private int rewardPowerFragment
    {
        get { return Utils.DecodeInt(__rewardPowerFragment); }
        set { __rewardPowerFragment = Utils.EncodeInt(value); }
    }

    private int __rewardPowerShard = -1;
    private int rewardPowerShard
    {
        get { return Utils.DecodeInt(__rewardPowerShard); }
        set { __rewardPowerShard = Utils.EncodeInt(value); }
    }

    private int __rewardPowerCrystal = -1; 
    private int rewardPowerCrystal
    {
        get { return Utils.DecodeInt(__rewardPowerCrystal); }
        set { __rewardPowerCrystal = Utils.EncodeInt(value); }
    }

    /// <summary>
    /// Assigning the current value again sends no "RefeshKills" broadcast; only a real change does.
    /// </summary>
    public int KillEnemyNum
    {
        get { return kills; }
        set 
        {
            // origin is read in decoded form before the write, so the comparison is between real
            // counts.
            int origin = kills;
            kills = value;

            if (origin != value)
            {
                BroadcastRefeshKills();
            }
        }
    }
    
    public int RewardExp
    {
        get { return rewardExp; }
    }

    public int RewardGold
    {
        get { return rewardGold; }
    }

    public int RewardPowerFragment
    {
        get { return rewardPowerFragment; }
    }

    public int RewardPowerShard
    {
        get { return rewardPowerShard; }
    }

    public int RewardPowerCrystal
    {
        get { return rewardPowerCrystal; }
    }

    /// <summary>
    /// With the XP premium active, the amount is multiplied by the premium's affect cast to int, so
    /// a fractional multiplier is truncated first. Updating the total also recomputes nextLevel and
    /// raises the level-up page flag.
    /// </summary>
    public void AddRewardExp(int addValue)
    {
        // The premium record is checked first. If the XP premium is on but PremiumDataMgr has no
        // Exp entry, the amount is added unchanged.
        if (PremiumRecordMgr.Inst.Snapshot.xp)
        {
            Premium premium = DataMgrSingleton<PremiumDataMgr>.Inst.GetPremium(PremiumType.Exp);
            if (premium != null)
            {
                // For example, 40 exp with affect 2 becomes 80. With affect 1.5 the cast gives 1,
                // and the amount stays 40.
                addValue *= (int)premium.affect;
            }
        }
        
        // Using += on the property decodes the stored value, adds, and stores the result encoded
        // again.
        this.rewardExp += addValue;

        // The level is taken from the profile's saved Exp plus everything earned this match.
        // Several small additions can therefore cross a level between them.
        this.nextLevel = DataMgrSingleton<ExpDataMgr>.Inst.GetLevel(UserProfile.inst.Exp + rewardExp);
        if (UserProfile.inst.Level < this.nextLevel)
        {
            // Only ever set true in this class. ShowOverPage waits until other code sets it back
            // to false.
            hasLevelUpPage = true;
        }
    }

    /// <summary>
    /// Gold follows the same premium rule as experience, using the Gold premium.
    /// </summary>
    public void AddRewardGold(int addValue)
    {
        if (PremiumRecordMgr.Inst.Snapshot.gold)
        {
            Premium premium = DataMgrSingleton<PremiumDataMgr>.Inst.GetPremium(PremiumType.Gold);
            if (premium != null)
            {
                addValue *= (int)premium.affect;
            }
        }
        // Unlike AddRewardExp, this touches no level or page state.
        this.rewardGold += addValue;
    }

    /// <summary>
    /// Fragments, shards and crystals get no premium multiplier.
    /// </summary>
    public void AddRewardPowerFragment(int addValue)
    {
        this.rewardPowerFragment += addValue;
    }

    public void AddRewardPowerShard(int addValue)
    {
        this.rewardPowerShard += addValue;
    }

    //for survial
    private int __maxWave = -1;
    private int maxWave
    {
        get { return Utils.DecodeInt(__maxWave); }
        set { __maxWave = Utils.EncodeInt(value); }
    }
    /// <summary>
    /// A public read-only view of the same encoded field; writes go through SetMaxWave.
    /// </summary>
    public int MaxWave
    {
        get { return Utils.DecodeInt(__maxWave); }
    }
    /// <summary>
    /// Writes the encoded field directly. This matches setting the maxWave property.
    /// </summary>
    public void SetMaxWave(int _value)
    {
        __maxWave = Utils.EncodeInt(_value);
    }

    /// <summary>
    /// These scores are plain auto-properties, not encoded, and are set by other code.
    /// </summary>
    public int TeammateScore
    {
        get;
        set;
    }
    public int OpponentScore 
    { 
        get; 
        set;
    }

    public int VsPoint
    {
        get;
        set;
    }
    /// <summary>
    /// Set at the start of MissionOver_Enum, where it is None for non-versus endings.
    /// PostGameResult reports it for PvP modes.
    /// </summary>
    public PvpResult PvpResult
    {
        get;
        set;
    }

    //victory gift
    private int __survialExtraCrystal = -1;
    /// <summary>
    /// Read only in ShowOverPage, where a value above zero opens the survival extra bonus page.
    /// </summary>
    private int survialExtraCrystal
    {
        get { return Utils.DecodeInt(__survialExtraCrystal); }
        set { __survialExtraCrystal = Utils.EncodeInt(value); }
    }
    public int SurvialExtraCrystal
    {
        get { return survialExtraCrystal; }
    }

    public void AddRewardPowerCrystal(int addValue)
    {
        this.rewardPowerCrystal += addValue;
    }

    public void AddSurvialExtraCrystal(int addValue)
    {
        this.survialExtraCrystal += addValue;
    }


    private int __criCnt = -1;
    private int criCnt { get { return Utils.DecodeInt(__criCnt); } set { __criCnt = Utils.EncodeInt(value); } }
    /// <summary>
    /// Raised by the PlayerCriticalStrike message and sent as criCnt in PostGameResult.
    /// </summary>
    public int CriCnt { get { return criCnt; } }
    // Use this for initialization
    IEnumerator Start()
    {
        // Checked once at start; later changes to the owned planes do not update it.
        isTestFly = !UserProfile.inst.ContainsPlane(UserProfile.inst.CurrentPlane);


        // These are the modes this component manages. The switch below must list the same modes,
        // or a managed mode would load terrain and timing but get no controller.
        GameModes[] manageModes = new GameModes[] { GameModes.BOSS, GameModes.SURVIVAL, GameModes.DUEL, GameModes.CANNON_ONLY, GameModes.SCUFFLE, GameModes.TUTORIAL, GameModes.PHOTON_VER_1V1, GameModes.PHOTON_VER_2V2 };
        bool isManage = false;
        foreach (GameModes it in manageModes)
        {
            if (MonoSingleton<BeforeGameInfo>.inst.gameMode == it)
            {
                isManage = true;
                break;
            }
        }

        if (isManage)
        {
            // Setting enabled true keeps the OnEnable listeners. Setting it false in the else
            // branch runs OnDisable, which removes them, so unmanaged modes count no kills or
            // units here.
            enabled = true;

            // In debug runs the terrain chosen before the game is kept.
            if (MonoSingleton<BeforeGameInfo>.inst.gameMode == GameModes.SURVIVAL && !MonoSingleton<BeforeGameInfo>.inst.isDebug)
            {
                // Picks a random enum position and casts it back, so this relies on TerrainNames
                // values running 0..N-1 with no gaps.
                var terrainNames = System.Enum.GetValues(typeof(TerrainNames));
                int index = UnityEngine.Random.Range(0, terrainNames.Length);
                MonoSingleton<BeforeGameInfo>.inst.terrainName = (TerrainNames)index;
            }
            terrainName = MonoSingleton<BeforeGameInfo>.inst.terrainName;

            MonoSingleton<TerrainManager>.inst.CreateTerrain(terrainName);
            // Waits one frame at a time with no timeout. Until the terrain reports loaded, no
            // timer or controller is set up and isFinished is not reset.
            while (!MonoSingleton<TerrainManager>.inst.isLoaded)
            {
                yield return null;
            }
            //set timing
            if (MonoSingleton<BeforeGameInfo>.inst.gameMode == GameModes.DUEL)
            {
                var data = DataMgrSingleton<DuelDataMgr>.Inst.GetDuelData(MonoSingleton<BeforeGameInfo>.inst.missionIndex);
                // Duel and scuffle read their game time from the mission's data row, looked up by
                // missionIndex.
                FightTimeMgr.Inst.Timing((float)data.GameTime);
            }
            else if (MonoSingleton<BeforeGameInfo>.inst.gameMode == GameModes.SCUFFLE)
            {
                var data = DataMgrSingleton<ScuffleDataMgr>.Inst.GetScuffleData(MonoSingleton<BeforeGameInfo>.inst.missionIndex);
                FightTimeMgr.Inst.Timing((float)data.GameTime);
            }
            else if (!MonoSingleton<BeforeGameInfo>.inst.PvpMode)
            {
                // Other modes start the timer with no argument while PvpMode is false. When
                // PvpMode is true, no timer is started here.
                FightTimeMgr.Inst.Timing();
            }
            //add controller
            switch (MonoSingleton<BeforeGameInfo>.inst.gameMode)
            {
                case GameModes.SURVIVAL:
                    gameObject.AddComponent<SurvivalController>();
                    break;
                case GameModes.DUEL:
                    gameObject.AddComponent<DuelController>();
                    break;
                case GameModes.BOSS:
                    gameObject.AddComponent<BossController>();
                    break;
                case GameModes.CANNON_ONLY:
                    gameObject.AddComponent<CannonOnlyController>();
                    break;
                case GameModes.SCUFFLE:
                    gameObject.AddComponent<ScuffleController>();
                    break;
                case GameModes.TUTORIAL:
                    gameObject.AddComponent<TutorialController>();
                    break;
                case GameModes.PHOTON_VER_1V1:
                case GameModes.PHOTON_VER_2V2:
                    gameObject.AddComponent<PvpController>();
                    break;
            }

            // Recorded only for managed modes.
            Statistics.inst.RecordGameMode();
        }
        else
        {
            enabled = false;
        }

        // Runs in both branches; in managed modes it runs only after the terrain has loaded.
        this.isFinished = false;
        FlightAcceleration.setNeutralVector();
    }

    void OnEnable()
    {
        // Listeners exist exactly while the component is enabled, and OnDisable removes the same
        // three.
        AddListener();
    }

    void OnDisable()
    {
       RemoveListener();
    }

    void OnDestroy()
    {
        // Clears the cache so Inst searches again once this object is gone.
        _instance = null;
    }

    /// <summary>
    /// 任务成功
    /// </summary>
    public void MissionComplete()
    {
        // MissionOver_Enum sets isFinished before its first yield, and StartCoroutine runs up to
        // that yield at once. A second call, even in the same frame, therefore returns here.
        if (this.isFinished)
        {
            return;
        }

        this.StartCoroutine(MissionOver_Enum(true));
    }
    /// <summary>
    /// 任务失败
    /// </summary>
    public void GameFailed()
    {
        if (this.isFinished)
        {
            return;
        }

        this.StartCoroutine(MissionOver_Enum(false));
    }

    /// <summary>
    /// Unlike MissionComplete and GameFailed, this has no isFinished guard, so each call starts
    /// another end sequence.
    /// </summary>
    public void PvpOver(PvpResult result)
    {
        this.StartCoroutine(MissionOver_Enum(false, result));
    }


    public Color GetColorByPvpResult(PvpResult result)
    {
        // Any result other than Win, Planish and Lose, such as None, keeps white.
        Color color = Color.white;
        switch (result)
        {
            case PvpResult.Win:
                color = winColor;
                break;
            case PvpResult.Planish:
                color = drawColor;
                break;
            case PvpResult.Lose:
                color = loseColor;
                break;
        }
        return color;
    }

    private bool tapToContinue = false;
    private int nextLevel = 0;

    public bool hasExtraPage = false;
    public bool hasLevelUpPage = false;
    public bool hasPlaneUnlock = false;

    /// <summary>
    /// End sequence: stop the timer, broadcast GameOver, show the result title, then for versus
    /// modes wait for a tap on the frozen screen before the reward pages.
    /// </summary>
    IEnumerator MissionOver_Enum(bool isCompelete, PvpResult result = PvpResult.None)
    {
        // Both the timer stop and the GameOver broadcast happen in the calling frame, before any
        // wait.
        FightTimeMgr.Inst.StopTiming();
        Messenger.Broadcast("GameOver");

        MonoSingleton<HUDPageLogic>.inst.BringOut();  // 如果不加这一句，动画有可能出不来。
        isFinished = true;
        string gameInfoText = string.Empty;
        this.PvpResult = result;
        Color labelColor = winColor;
        // None means a non-versus ending, and isCompelete chooses between the two texts. Any other
        // result takes its colour and a key built from its name; for example, PvpResult.Win reads
        // "Result_Win".
        if (result == PvpResult.None)
        {
            if (isCompelete)
            {
                labelColor = winColor;
                gameInfoText = MonoSingleton<LanguageManager>.inst.GetValue("Result_MissionComplete");
            }
            else
            {
                labelColor = loseColor;
                gameInfoText = MonoSingleton<LanguageManager>.inst.GetValue("Result_MissionFailed");
                // A failed survival run shows the GAMEOVER text instead of the mission-failed
                // text.
                if (MonoSingleton<BeforeGameInfo>.inst.gameMode == GameModes.SURVIVAL)
                {
                    gameInfoText = MonoSingleton<LanguageManager>.inst.GetValue("GAMEOVER");
                }
            }
        }
        else
        {
            labelColor = GetColorByPvpResult(result);
            gameInfoText = MonoSingleton<LanguageManager>.inst.GetValue("Result_" + result.ToString());
        }

        MonoSingleton<Dravinix.BGMController>.inst.FadeOut();
        Messenger<bool>.Broadcast("TurnInGameAudio", false);
        if (MonoSingleton<BeforeGameInfo>.inst.gameMode == GameModes.DUEL ||
            MonoSingleton<BeforeGameInfo>.inst.gameMode == GameModes.SCUFFLE ||
            MonoSingleton<BeforeGameInfo>.inst.gameMode == GameModes.PHOTON_VER_1V1 ||
            MonoSingleton<BeforeGameInfo>.inst.gameMode == GameModes.PHOTON_VER_2V2)
        {
            MonoSingleton<GameOverAnimLogic>.inst.Init("MatchFinished", Color.white);
            // YieldTime counts real time, so it keeps working after timeScale is set to 0 below.
            yield return StartCoroutine(YieldTime(1));
            // There is no timeout here: the result page opens only after GameOverAnimLogic reports
            // isShow.
            while (!MonoSingleton<GameOverAnimLogic>.inst.isShow)
            {
                yield return null;
            }
            // Game time freezes here for versus modes; ShowOverPage sets it to 0 again for all
            // modes.
            Time.timeScale = 0;
            MonoSingleton<PageController>.inst.ShowPvpResultDetailPage(true);
            PvpResultDetailPage.inst.PlayResultTitle(gameInfoText, labelColor);

            // Subscribed only while waiting for the tap and removed afterwards, so later taps do
            // nothing.
            ExtFingerGestures.OnTapEvt += OnTapEvt;
            yield return StartCoroutine(YieldTime(1));
            // tapToContinue is set by OnTapEvt, and this wait has no timeout.
            while (!tapToContinue)
            {
                yield return null;
            }
            ExtFingerGestures.OnTapEvt -= OnTapEvt;
            MonoSingleton<PageController>.inst.ClickFirstMask();
            MonoSingleton<GameOverAnimLogic>.inst.Bring();
        }
        else
        {
            MonoSingleton<GameOverAnimLogic>.inst.Init(gameInfoText, Color.white);
            // Non-versus modes skip the tap and show the title for three real seconds.
            yield return StartCoroutine(YieldTime(3));
        }
        // Both branches then go through FinishFight with a 0.1 second real-time pause.
        yield return StartCoroutine(FinishFight(0.1f));
    }

    void OnTapEvt(TapGesture gesture)
    {
        tapToContinue = true;
    }

    /// <summary>
    /// Waits needTime seconds of unscaled real time, since game time is frozen during the result
    /// screens.
    /// </summary>
    IEnumerator YieldTime(float needTime)
    {
        float beginTime = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup - beginTime < needTime)
        {
            yield return null;
        }
    }

    public bool IsMissionTargetExist(List<UnitManager> unitList)
    {
        // Returns true as soon as one unit's unitAction has isTarget set, and false for an empty
        // list. It reads whichever list is passed in.
        foreach (var unit in unitList)
        {
            if (unit.unitAction.isTarget)
            {
                return true;
            }
        }
        return false;
    }

    IEnumerator FinishFight(float showPageTime)
    {
        FightTimeMgr.Inst.StopTiming();

        // The same real-time wait as YieldTime, written inline, so it still ends while timeScale
        // is 0.
        float time = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup - time < showPageTime)
        {
            yield return null;
        }

        yield return StartCoroutine(ShowOverPage());
    }

    public int NextLevel
    {
        get { return nextLevel; }
    }

    /// <summary>
    /// Shows the mode's reward page, then each follow-up page in turn: extra bonus, level-up, plane
    /// unlock. Each wait ends when other code clears its has* flag. The rate prompt comes last.
    /// </summary>
    IEnumerator ShowOverPage()
    {
        // Freezes game time for every mode; versus modes are already frozen from MissionOver_Enum.
        Time.timeScale = 0f;

        // overPageReady turns true one real second after the pages begin.
        RealTimeInvoker.InvokeDelay(SetOverPageReady, 1.0f);

        bool hasRatePage = false;
        // A rate prompt follows a level-up to level 5, 8, 11 and so on. For example, nextLevel 8
        // gives (8-5)%3 == 0.
        if (hasLevelUpPage && this.nextLevel >= 5 && (this.nextLevel - 5) % 3 == 0)
        {
            hasRatePage = true;
        }

        // TUTORIAL matches none of these branches, so it gets no reward page but still goes
        // through the later pages.
        if (MonoSingleton<BeforeGameInfo>.inst.gameMode == GameModes.SURVIVAL)
        {
            MonoSingleton<PageController>.inst.ShowSurvivalRewardPage();
        }
        else if (MonoSingleton<BeforeGameInfo>.inst.gameMode == GameModes.BOSS ||
            MonoSingleton<BeforeGameInfo>.inst.gameMode == GameModes.SCUFFLE ||
            MonoSingleton<BeforeGameInfo>.inst.gameMode == GameModes.DUEL ||
            MonoSingleton<BeforeGameInfo>.inst.gameMode == GameModes.CANNON_ONLY)
        {
            MonoSingleton<PageController>.inst.ShowCareerRewardPage();
        }
        else if (MonoSingleton<BeforeGameInfo>.inst.gameMode == GameModes.PHOTON_VER_1V1 || MonoSingleton<BeforeGameInfo>.inst.gameMode == GameModes.PHOTON_VER_2V2)
        {
            MonoSingleton<PageController>.inst.ShowPvpRewardPage();
        }

        // The first page gets two real seconds before any follow-up page.
        yield return StartCoroutine(YieldTime(2));


        // A survival extra crystal total above zero sets hasExtraPage here before showing its
        // page.
        if (SurvialExtraCrystal > 0)
        {
            hasExtraPage = true;
            MonoSingleton<PageController>.inst.ShowSurvivalExtraBonusPage();
        }

        // The loop waits whenever hasExtraPage is true, whichever code set it.
        while (hasExtraPage)
        {
            yield return null;
        }

        // One frame passes between each stage.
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

        // This class never sets hasPlaneUnlock; the wait below holds only while other code keeps
        // it true.
        PlaneUnlockedPage.StatisticsNewPlane();

        while (hasPlaneUnlock)
        {
            yield return null;
        }

        yield return null;


        // This was decided at the top, from the level-up state before those pages ran.
        if (hasRatePage)
        {
            ShowRatePage();
        }
    }

    private void SetOverPageReady()
    {
        overPageReady = true;
    }

    /// <summary>
    /// 显示评星界面
    /// </summary>
    void ShowRatePage()
    {
        // The button labels are localized strings, and OnClickRatePage recognises a button by
        // comparing against values from the same keys.
        string title = MonoSingleton<LanguageManager>.inst.GetValue("RateTile_NoChinese");
        string message = MonoSingleton<LanguageManager>.inst.GetValue("RateHint");
        string btn_yes = MonoSingleton<LanguageManager>.inst.GetValue("RateReview");
        string btn_no = MonoSingleton<LanguageManager>.inst.GetValue("RateLater");

        // Subscribed right before the alert is shown, and removed in OnClickRatePage after the
        // first click of either button.
        EtceteraAndroidManager.alertButtonClickedEvent += OnClickRatePage;
        // The RateLater label is passed before the RateReview label.
        EtceteraAndroid.showAlert(title, message, btn_no, btn_yes);
    }

    /// <summary>
    /// 响应评价界面。
    /// </summary>
    /// <param name="btn">响应的按钮。</param>
    void OnClickRatePage(string btn)
    {
        // Only the RateReview label opens the configured Store_url. The RateLater label and any
        // other text just unsubscribe.
        if (btn == MonoSingleton<LanguageManager>.inst.GetValue("RateReview"))
        {
            GameConfig gameConfig = MonoSingleton<Client>.inst.config;
            Application.OpenURL(gameConfig.Store_url);
        }
        else if (btn == MonoSingleton<LanguageManager>.inst.GetValue("RateLater"))
        {
        }

        EtceteraAndroidManager.alertButtonClickedEvent -= OnClickRatePage;
    }

    void BroadcastRefeshKills()
    {
        // Sends the decoded count, not the stored encoded value.
        Messenger<int>.Broadcast("RefeshKills", kills);
    }

    private void AddListener()
    {
        // Each name and handler here must match its RemoveListener call exactly.
        Messenger<UnitManager>.AddListener("AIDestroyByMission", OnAIDestroyByMission);
        Messenger<UnitManager, PlayerType>.AddListener("AIUnitInit", OnAIUnitInit);
        Messenger.AddListener("PlayerCriticalStrike", OnPlayerCriticalStrike);
    }

    private void RemoveListener()
    {
        Messenger<UnitManager>.RemoveListener("AIDestroyByMission", OnAIDestroyByMission);
        Messenger<UnitManager, PlayerType>.RemoveListener("AIUnitInit", OnAIUnitInit);
        Messenger.RemoveListener("PlayerCriticalStrike", OnPlayerCriticalStrike);
    }

    /// <summary>
    /// A unit is dropped from both wave lists. An opposing-camp kill counts only outside duel,
    /// scuffle and PvP, and boss planes are counted separately only in boss mode.
    /// </summary>
    private void OnAIDestroyByMission(UnitManager unitManager)
    {
        if (waveEnemys.Contains(unitManager))
        {
            waveEnemys.Remove(unitManager);
        }
        if (waveFriends.Contains(unitManager))
        {
            waveFriends.Remove(unitManager);
        }

        // A unit's camp is compared with GameInfo's camp. Friendly units are dropped from the
        // lists but never counted.
        if (unitManager.unitAction.camp != MonoSingleton<GameInfo>.inst.camp)
        {
            if (MonoSingleton<BeforeGameInfo>.inst.gameMode != GameModes.SCUFFLE &&
                MonoSingleton<BeforeGameInfo>.inst.gameMode != GameModes.DUEL &&
                MonoSingleton<BeforeGameInfo>.inst.gameMode != GameModes.PHOTON_VER_1V1 &&
                MonoSingleton<BeforeGameInfo>.inst.gameMode != GameModes.PHOTON_VER_2V2)
            {
                // Incrementing through the private property bypasses KillEnemyNum's setter, so the
                // broadcast is sent by hand.
                kills += 1;
                BroadcastRefeshKills();
            }

            // In boss mode a boss plane also counts toward the normal kills above.
            if (MonoSingleton<BeforeGameInfo>.inst.gameMode == GameModes.BOSS &&
                unitManager.unitAction.specificType == SpecificType.BossPlanes)
            {
                killsBoss += 1;
            }
        }

    }

    /// <summary>
    /// Any player type other than Enemy is filed as a friend. Duplicate init events add a unit only
    /// once.
    /// </summary>
    private void OnAIUnitInit(UnitManager unitManager, PlayerType playerType)
    {
        if (playerType == PlayerType.Enemy)
        {
            if (!waveEnemys.Contains(unitManager))
            {
                waveEnemys.Add(unitManager);
            }
        }
        else
        {
            if (!waveFriends.Contains(unitManager))
            {
                waveFriends.Add(unitManager);
            }
        }
    }

    void OnPlayerCriticalStrike()
    {
        // Decodes, adds one and re-encodes, so each PlayerCriticalStrike message counts once.
        this.criCnt += 1;
    }

    //结算时上传数据统计
    public void PostGameResult()
    {
        // Each key is added at most once per call, since Dictionary.Add throws on a repeated key.
        Dictionary<string, string> pMap = new Dictionary<string, string>();

        GameModes gameMode = MonoSingleton<BeforeGameInfo>.inst.gameMode;
        int missionID = MonoSingleton<BeforeGameInfo>.inst.missionIndex;
        pMap.Add("planeName", UserProfile.inst.CurrentPlane);
        pMap.Add("gameMode", gameMode.ToString());
        pMap.Add("missionID", missionID.ToString());
       
        pMap.Add("kills", kills.ToString());
        pMap.Add("rewardExp", rewardExp.ToString());
        pMap.Add("rewardGold", rewardGold.ToString());
        pMap.Add("rewardPowerFragment", rewardPowerFragment.ToString());
        pMap.Add("rewardPowerShard", rewardPowerShard.ToString());
        pMap.Add("rewardPowerCrystal", rewardPowerCrystal.ToString());
        // F0 rounds the fight time to whole seconds; for example, 93.6 gives "94".
        pMap.Add("gameTime", FightTimeMgr.Inst.GameTime.ToString("F0"));
        pMap.Add("criCnt", criCnt.ToString());

        // Local statistics get the four reward amounts before the request is sent.
        Statistics.inst.RecordMissionReward(rewardGold, rewardPowerFragment, rewardPowerShard, rewardPowerCrystal);

        // starNum stays 0 for survival, PvP and any other mode, and a zero is left out of the map.
        int starNum = 0;
        switch (gameMode)
        {
            case GameModes.SURVIVAL:
                {
                    pMap.Add("survivalMaxWave", maxWave.ToString());
                }
                break;
            case GameModes.BOSS:
                {
                    pMap.Add("killsBoss", killsBoss.ToString());
                    // The star count comes from CareerRecordMgr for the same mode and mission
                    // index.
                    starNum = CareerRecordMgr.Inst.GetStarNum(gameMode, missionID);
                }
                break;
            case GameModes.CANNON_ONLY:
                {
                    starNum = CareerRecordMgr.Inst.GetStarNum(gameMode, missionID);
                }
                break;
            case GameModes.DUEL:
                {
                    starNum = CareerRecordMgr.Inst.GetStarNum(gameMode, missionID);
                }
                break;
            case GameModes.SCUFFLE:
                {
                    starNum = CareerRecordMgr.Inst.GetStarNum(gameMode, missionID);
                }
                break;
            case GameModes.PHOTON_VER_1V1:
            case GameModes.PHOTON_VER_2V2:
                {
                    // PvP sends the vs point and the result's enum name, such as "Win".
                    pMap.Add("vsPoint", VsPoint.ToString());
                    pMap.Add("pvpResult", PvpResult.ToString());
                }
                break;
        }

        if (starNum != 0)
        {
            pMap.Add("starNum", starNum.ToString());
        }

        // The whole map becomes one JSON string, passed as the only request argument.
        MonoSingleton<Client>.inst.RequestWithoutMask("HandleGameResult", new object[] { MiniJSON.Json.Serialize(pMap) });
    }
}
