/*
 * Drives the in-flight HUD by keeping a HUDPageContext bound to the NGUI view up to date. The
 * values come from three sources: per-frame reads of the player's plane, Messenger events
 * broadcast by gameplay code, and public methods that other systems call directly. Awake creates
 * and binds the context and subscribes the handlers, Start runs Init to set up mode-dependent
 * labels and icons, and Release unsubscribes the same handlers. Mode-specific fields (gameMode,
 * missionID, scuffleData, bossFightStatusFlag) are cached in Init. Event handlers check these
 * fields to decide whether an update applies to the current mode. Button callbacks forward input
 * to FightOperateController rather than acting on the plane themselves.
 */
using UnityEngine;
using Dravinix;
using System.Collections;
using CYBEVIO;
using MyDebug;
using EZData;

public class HUDPageLogic : MonoSingleton<HUDPageLogic>
{
    /// <summary>
    /// Number of lives in multi-life modes; restLifeCnt counts down from it and the three life
    /// icons are greyed against it.
    /// </summary>
    private const int TOTAL_LIFE = 3;

    /// <summary>
    /// NGUI root that receives Context in Awake; every HUD value shown comes through that binding.
    /// </summary>
    public NguiRootContext View;
    public HUDPageContext Context;
    private UIPanel panel;
    private UIPlayTween playTween;

    /// <summary>
    /// Image bars driven by fillAmount from the SetLifeBar and SetEnergyBar events; energyOutBar is
    /// the overlay that flashes when energy runs out.
    /// </summary>
    public UISprite lifeBar;
    public UISprite energyBar;
    public UISprite energyOutBar;
    public UISprite aim;

    public UIGrid premiumGrid;
    public GameObject prXp;
    public GameObject prGold;
    public GameObject prAttack;
    public GameObject PrArmor;

    private PlayerPlaneAction playerPlaneAction;
    private FlyController flyController;
    private GameModes gameMode;
    private int missionID;
    private ScuffleData scuffleData;

    /// <summary>
    /// Selects what boss mode shows in the fight-status box: 0 means not boss mode, 1 means elapsed
    /// time refreshed each second, 2 means armor percentage taken from PlayerRefreshHpRate.
    /// </summary>
    private int bossFightStatusFlag;

    //for joystick
    public GameObject joystickBtns;
    /// <summary>
    /// Exactly one of these two button groups is active, chosen in RefreshControlPad from the
    /// control-pad setting.
    /// </summary>
    public GameObject acceBtns;
    public JoyStickEF3 joystickControl;

    //for warning time
    private float lastShowTime;

    //for tutorial
    private Color disappearColor = new Color(1, 1, 1, 0);
    /// <summary>
    /// Alpha of a spent life icon; whiteColor marks a life still available.
    /// </summary>
    private Color grayColor = new Color(1, 1, 1, 0.5f);
    private Color whiteColor = new Color(1, 1, 1, 1);

    //for multi life
    private int restLifeCnt = TOTAL_LIFE;

    //for speedup and speeddown button
    private Color orgBtnColor = new Color(1.0f, 1.0f, 1.0f, 0.5882353f);
    /// <summary>
    /// Tint of a latched speed button in control-pad mode; orgBtnColor is the unlatched tint.
    /// </summary>
    private Color activeColor = new Color(1.0f, 0.9647059f, 0.0f, 0.5882353f);
    /// <summary>
    /// Latched flags set by the joystick speed buttons; while one is true, Update re-sends the
    /// matching press every frame, and the two are kept mutually exclusive.
    /// </summary>
    private bool isSpeedUpActive;
    private bool isSpeedDownActive;

    //for Dfm
    private static readonly Color COLOR_DFM_DISABLE = new Color(1, 1, 1, 0.5f);

    //for missile disabled color
    private static readonly Color COLOR_MISSILE_READY = Color.white;
    /// <summary>
    /// The ready colours and the block colour are the two states FireMissile chooses between, based
    /// on readyCnt.
    /// </summary>
    private static readonly Color COLOR_MISSILE_GR_READY = Color.white;
    private static readonly Color COLOR_MISSILE_BLOCK = Color.red;

    //for pvp bad net warnning
    private float badNetworkWarningSustain;

    //for energy warning
    private bool lastEnergyEnough;
    /// <summary>
    /// True while EnergyOutAnimEnum is running; EnergyOutAnimation checks it so repeated warnings
    /// do not stack popups, sounds or fades.
    /// </summary>
    private bool isInOutEnergyFade;

    /// <summary>
    /// The context must be created and bound before AddListener, because handlers write to Context
    /// as soon as events arrive.
    /// </summary>
    void Awake()
    {
        panel = GetComponent<UIPanel>();

        Context = new HUDPageContext();
        View.SetContext(Context);

        playTween = GetComponent<UIPlayTween>();

        AddListener();
    }


    /// <summary>
    /// Shows speed and height once PlayerInit has supplied a flyController, forwards latched speed
    /// buttons, and counts down the network warning.
    /// </summary>
    void Update()
    {
        if (flyController != null)
        {
            int aTemp;

            // While the boss entrance animation plays, the plane's normal speed is shown instead
            // of the live speed.
            if (EnterAnimMgr.IsAnimPlaying)  //for Boss Time line
            {
                aTemp = (int)(playerPlaneAction.PlaneProperty.NormalSpeed * DataMgrSingleton<EtcParam>.Inst.planeSpeedDisplayScale);
            }
            else
            {
                // Live speed is the engine speed plus the speed gained from gravity, multiplied by
                // the display scale from EtcParam.
                aTemp = (int)((flyController.powerSystem.currentSpeed + flyController.powerSystem.currentGravitySpeed) * DataMgrSingleton<EtcParam>.Inst.planeSpeedDisplayScale);
            }

            // Rounds to the nearest ten. For example, a scaled value of 246 gives 24.6, which
            // rounds to 25 and shows as 250.
            aTemp = (int)(Mathf.Round((float)aTemp / 10) * 10);
            Context.Speed = aTemp;


            int aTempY;

            //Just set the last digit to 0 or 5 (cut off, no readjust)
            aTempY = Mathf.RoundToInt(this.flyController.transform.position.y) % 10;
            // Snaps the rounded height down to a multiple of 5. For example, 43 has remainder 3
            // and shows 40, while 48 has remainder 8 and shows 48 - 8 + 5 = 45.
            if ((aTempY >= 0) && (aTempY <= 4))
            {
                Context.Height = Mathf.RoundToInt(this.flyController.transform.position.y) - aTempY;
            }
            else
            {
                Context.Height = Mathf.RoundToInt(this.flyController.transform.position.y) - aTempY + 5;
            }
        }
        else
        {                    
            // With no player plane yet, or none assigned, both readouts show zero.
            Context.Speed = Context.Height = 0;
        }


        //for sppedup and speed down button
        if (isSpeedUpActive)
        {
            SpeedUpPress();
        }
        if (isSpeedDownActive)
        {
            SpeedDownPress();
        }

        //for pvp bad net warnning update
        PvpWifiWarnningUpdate();
    }

    /// <summary>
    /// Init runs here rather than in Awake so that other singletons have finished their own Awake
    /// before BeforeGameInfo and the data managers are read.
    /// </summary>
    void Start()
    {
        Init();
        Messenger.Broadcast("HUDPartZoomOut");
    }

    /// <summary>
    /// Undoes AddListener so that destroyed HUD instances no longer receive Messenger events or
    /// swipe callbacks.
    /// </summary>
    public override void Release()
    {
        RemoveListener();
    }

    /// <summary>
    /// Reads the chosen mode and mission, then sets every mode-dependent part of the HUD. Later
    /// event handlers depend on gameMode, missionID and scuffleData being cached here.
    /// </summary>
    private void Init()
    {
        // Runs first so that the joystick or accelerometer buttons and the DFM flag match the
        // saved settings before anything else is shown.
        RefreshControlPad();

        gameMode = MonoSingleton<BeforeGameInfo>.inst.GameMode;
        missionID = MonoSingleton<BeforeGameInfo>.inst.missionIndex;
        // scuffleData is read later by the rank text; it is looked up with missionID in every
        // mode, not only in scuffle.
        scuffleData = DataMgrSingleton<ScuffleDataMgr>.Inst.GetScuffleData(missionID);


        Context.gameMode = gameMode;

        // Every missile icon starts in the ready colour; PlayerInit resets the icons the same way
        // on each respawn.
        Context.MissileIconColor = COLOR_MISSILE_READY;
        Context.MissileGrIconColor = COLOR_MISSILE_GR_READY;
        Context.RightMissileIconColor = Context.LeftMissileIconColor = COLOR_MISSILE_READY;
        Context.RightMissileGrIconColor = Context.LeftMissileGrIconColor = COLOR_MISSILE_GR_READY;
        Context.WifiWarnning = false;
        Context.WifiWarnningTime = 0;

        InitLifeIcon();
        JudgeFightStatus();
        // Writes the initial "0:0" score, but only in PvP or duel, which are the only cases
        // OnRefreshFightScore handles.
        OnRefreshFightScore(0, 0);
        InitTopLabel();

        if (MonoSingleton<BeforeGameInfo>.inst.GameMode == GameModes.CANNON_ONLY)
        {
            Context.EnableMissile = false;
        }
        else
        {
            if (MonoSingleton<BeforeGameInfo>.inst.GameMode == GameModes.LABS_NAVAL_BATTLE)
            {
                // Naval battle shows two missile slots; the flag is only ever set here and never
                // cleared.
                Context.DisplayTwoMissile = true;
            }
            Context.EnableMissile = true;
        }

        // Each premium icon is shown or hidden from the snapshot flags, and the grid is then
        // repositioned so visible icons close the gaps.
        PremiumSnapshot tempSS = PremiumRecordMgr.Inst.Snapshot;

        prXp.SetActive(tempSS.xp);
        prGold.SetActive(tempSS.gold);
        prAttack.SetActive(tempSS.attack);
        PrArmor.SetActive(tempSS.armor);

        premiumGrid.Reposition();

        Context.SpeedUpBtnColor = orgBtnColor;
        Context.SpeedDownBtnColor = orgBtnColor;

        //for dfm, openDfm
        RefreshOpenDFM();

        //for SPD and ALT icon
        Context.AltitudeIcon = UIDataUtils.GetALTIconName();
        Context.SpeedIcon = UIDataUtils.GetSPDIconName();
    }

    /// <summary>
    /// Multi-life modes reset the count to full and show the icons; every other mode hides them.
    /// </summary>
    private void InitLifeIcon()
    {
        if (IsMultiLife())
        {
            restLifeCnt = TOTAL_LIFE;
            RefreshLifeIcon();
        }
        else
        {
            DisappearLifeIcon();
        }
    }

    /// <summary>
    /// Greys icons from the first one onward as lives are used. With 3 left all are white, with 2
    /// the first is grey, with 1 the first two are grey, and with 0 all three are grey.
    /// </summary>
    private void RefreshLifeIcon()
    {
        Context.IsLifeIconVisible = true;

        Context.LifeIconColor1 = (restLifeCnt < TOTAL_LIFE) ? grayColor : whiteColor;
        Context.LifeIconColor2 = (restLifeCnt < 2) ? grayColor : whiteColor;
        Context.LifeIconColor3 = (restLifeCnt < 1) ? grayColor : whiteColor;
        Context.RestLifeCnt = restLifeCnt; // Tooltip.
    }

    private void DisappearLifeIcon()
    {
        Context.LifeIconColor1 = Context.LifeIconColor2 = Context.LifeIconColor3 = disappearColor;
        Context.IsLifeIconVisible = false;
    }

    private void InitTopLabel()
    {
        // Wave-based modes hide the top-middle number (arcade instead shows the wave starting at
        // "1"); timed modes show a starting time of 150 s for 1v1, 180 s for 2v2, or "02:00"
        // otherwise.
        if (gameMode == GameModes.BOSS || gameMode == GameModes.CANNON_ONLY || gameMode == GameModes.LABS_NAVAL_BATTLE)
        {
            Context.VisableTopMiddleLabel = false;
            Context.LabelBottomMiddle = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Wave", new object[0]);
        }
        else if (gameMode == GameModes.ARCADE)
        {
            Context.VisableTopMiddleLabel = true;
            Context.LabelTopMiddle = "1";
            Context.LabelBottomMiddle = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Wave", new object[0]);
        }
        else
        {
            Context.VisableTopMiddleLabel = true;
            if (gameMode == GameModes.PHOTON_VER_1V1) Context.LabelTopMiddle = Utils.SecondToMinSecFormate(150f);
            else if (gameMode == GameModes.PHOTON_VER_2V2) Context.LabelTopMiddle = Utils.SecondToMinSecFormate(180f);
            else Context.LabelTopMiddle = "02:00";
            Context.LabelBottomMiddle = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Time", new object[0]);
        }
        // The label starts white; UpdateTime turns it red once under 31 seconds remain.
        Context.ColorLabelTopMissle = Color.white;
    }

    /// <summary>
    /// Sets up the fight-status box (main value, optional minor value, and hint text) for the
    /// current mode. Reset values are written before the switch, so only the cases that use them
    /// override them.
    /// </summary>
    private void JudgeFightStatus()
    {
        if (TutorialMgr.Inst.IsWork)
        {
            Context.TestFly = false;
        }
        else
        {
            // The test-fly flag can only be true in arcade mode outside the tutorial, and only
            // when the current plane is a test-fly plane.
            if (MonoSingleton<BeforeGameInfo>.inst.GameMode == GameModes.ARCADE)
            {
                Context.TestFly = Singleton<PlaneRecordMgr>.inst.IsTestFlyPlane(Singleton<PlaneRecordMgr>.inst.CurrentPlane);
            }
            else
            {
                Context.TestFly = false;
            }
        }


        Context.ShowMinorFS = false;
        bossFightStatusFlag = 0;
        Context.FightStatusColor = Color.white;


        Context.BigMajorFSBox = false;
        // The PvP check takes priority over the mode switch, so any PvP game shows the team score
        // and never reaches the per-mode cases.
        if (MonoSingleton<BeforeGameInfo>.inst.PvpMode)
        {
            Context.ShowFightStatus = true;
            Context.FightStatusHint = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Score", new object[0]);
        }
        else
        {
            switch (MonoSingleton<BeforeGameInfo>.inst.GameMode)
            {
                case GameModes.DUEL:
                    Context.ShowFightStatus = true;
                    Context.FightStatusHint = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Score", new object[0]);
                    Context.FightStatus = "0";
                    Context.ShowMinorFS = true;
                    Context.MinorFSHint = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Kill", new object[0]);
                    Context.MinorFS = "0";
                    break;
                case GameModes.SCUFFLE:
                    Context.ShowFightStatus = true;
                    Context.FightStatusHint = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Rank", new object[0]);
                    // The rank is shown out of the NPC count plus the player. For example, 5 NPCs
                    // gives "1/6" at the start.
                    Context.FightStatus = "1/" + (scuffleData.NpcCnt + 1);
                    Context.ShowMinorFS = true;
                    Context.MinorFSHint = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Kill", new object[0]);
                    Context.MinorFS = "0";
                    break;
                case GameModes.CANNON_ONLY:
                    Context.ShowFightStatus = true;
                    Context.FightStatus = "0%";
                    Context.FightStatusHint = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("HitRate", new object[0]);
                    break;
                case GameModes.BOSS:
                    Context.ShowFightStatus = true;
                    var boss_task = DataMgrSingleton<CareerTaskMgr>.Inst.GetCareerTask(gameMode, missionID);
                    // Only the last career subtask decides the display. A time limit starts a
                    // once-per-second timer; anything else shows armor starting at 100%.
                    if (boss_task.TaskList[boss_task.TaskList.Count - 1].TaskType == CareerSubtaskType.TimeLimit) // last one is time limited Mission
                    {
                        bossFightStatusFlag = 1;
                        Context.FightStatusHint = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Time", new object[0]);
                        Context.FightStatus = "00:00";
                        InvokeRepeating("UpdateTimeInBossMode", 0, 1f);
                    }
                    else  // Normal War or the last one is Destroy Mission
                    {
                        bossFightStatusFlag = 2;
                        Context.FightStatusHint = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Armor", new object[0]);
                        Context.FightStatus = "100%";
                    }
                    break;
                case GameModes.LABS_NAVAL_BATTLE:
                    HideNavalBattleFightStatus(true);
                    break;
                case GameModes.LEVEL_RACE_X2:
                    Context.ShowFightStatus = true;
                    Context.FightStatusHint = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("SCORE", new object[0]);
                    LevelRaceX2Data levelRaceX2Data = DataMgrSingleton<LevelRaceX2DataMgr>.Inst.GetLevelRaceX2Data(MonoSingleton<BeforeGameInfo>.inst.levelRaceType);
                    LevelRaceX2LevelData levelRaceX2LevelData = levelRaceX2Data.GetLevelData(missionID);
                    // Shows "0/target" using the target score for this level-race type and
                    // mission.
                    OnRefreshLevelRaceX2Score(0, levelRaceX2LevelData.targetScore);
                    Context.ShowMinorFS = false;
                    Context.BigMajorFSBox = true;
                    break;

                default:
                    Context.ShowFightStatus = false;
                    break;
            }
        }
    }

    /// <summary>
    /// Hiding also clears the minor status. Showing resets the box to "0" with a white colour and
    /// the Time hint, ready for UpdateNavalBattleFightTime.
    /// </summary>
    public void HideNavalBattleFightStatus(bool hide)
    {
        Context.ShowFightStatus = !hide;
        Context.ShowMinorFS = false;

        if (hide == false)
        {
            Context.FightStatus = "0";
            Context.FightStatusColor = Color.white;
            Context.FightStatusHint = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Time", new object[0]);
        }
    }

    public void UpdateNavalBattleFightTime(float fightTime)
    {
        UpdateNavalBattleFightTime(fightTime, Color.white);
    }

    /// <summary>
    /// The colour is written only when it changes, so repeated calls with the same colour just
    /// refresh the time text.
    /// </summary>
    public void UpdateNavalBattleFightTime(float fightTime, Color color)
    {
        if (Context.FightStatusColor != color)
        {
            Context.FightStatusColor = color;
        }

        Context.FightStatus = Utils.SecondToMinSecFormate(fightTime);
    }

    /// <summary>
    /// Called by InvokeRepeating once a second. It only writes while the boss time-limit display
    /// (flag 1) is active.
    /// </summary>
    private void UpdateTimeInBossMode()
    {
        if (gameMode == GameModes.BOSS && bossFightStatusFlag == 1)
        {
            Context.FightStatus = Utils.SecondToMinSecFormate(FightTimeMgr.Inst.DisplayTime);
        }
    }

    /// <summary>
    /// Shows own team first, then opponent, as in "3:1". Only PvP and duel use this; other modes
    /// ignore the event.
    /// </summary>
    private void OnRefreshFightScore(int teammateScore, int opponentScore)
    {
        if (MonoSingleton<BeforeGameInfo>.inst.PvpMode)
        {
            //NOTE: second value is opponent score, first one is own team score
            Context.FightStatus = teammateScore + ":" + opponentScore;
        }
        else if(gameMode == GameModes.DUEL)
        {
            Context.FightStatus = teammateScore + ":" + opponentScore;
        }
    }

    private void OnRefreshHitRate(float hitRate)
    {
        if (gameMode == GameModes.CANNON_ONLY)
        {
            // Shows the hit ratio as a whole percentage. For example, 0.876 shows as "88%".
            Context.FightStatus = (hitRate * 100f).ToString("F0") + "%";
        }
    }

    private void OnRefeshKills(int kills)
    {
        if (gameMode == GameModes.DUEL || gameMode == GameModes.SCUFFLE)
        {
            Context.MinorFS = kills.ToString();
        }
    }

    private void OnRefreshPlayerRank(int curRank)
    {
        if (gameMode == GameModes.SCUFFLE)
        {
            Context.FightStatus = curRank + "/" + (scuffleData.NpcCnt + 1);
        }

    }

    /// <summary>
    /// Applies only to the boss armor display (flag 2) and truncates. For example, a rate of 0.456
    /// shows as "45%".
    /// </summary>
    private void OnPlayerRefreshHpRate(float curRate)
    {
        if (gameMode == GameModes.BOSS && bossFightStatusFlag == 2)
        {
            Context.FightStatus = (int)(curRate * 100) + "%";
        }
    }

    private void OnRefreshLevelRaceX2Score(int score, int targetScore)
    {
        Context.FightStatus = score.ToString() + "/" + targetScore;
    }

    /// <summary>
    /// The single-argument form writes the middle label; the two-argument form writes the current
    /// and maximum waves to the left and right labels.
    /// </summary>
    public void UpdateWave(int currentWave)
    {
        Context.LabelTopMiddle = currentWave + string.Empty;
    }

    public void UpdateWave(int currentWave, int maxWave)
    {
        Context.LabelTopLeft = currentWave + string.Empty;
        Context.LabelTopRight = maxWave + string.Empty;
    }

    /// <summary>
    /// Writes the remaining time and tints it red below 31 s. In PvP, the 30 s and 10 s warnings
    /// fire only on the call where time first drops below the threshold, because lastShowTime holds
    /// the previous value. For example, going from 31.2 to 30.8 shows "30" once.
    /// </summary>
    public void UpdateTime(float time)
    {
        string aTimeStr = Utils.SecondToMinSecFormate(time);
        Context.LabelTopMiddle = aTimeStr;

        if (time < 31)
        {
            if (MonoSingleton<BeforeGameInfo>.inst.PvpMode && lastShowTime >= 31)
            {
                WarningTime(30, true, 2f);
            }

            Context.ColorLabelTopMissle = Color.red;

            if (time < 11)
            {
                // NearTheTime is broadcast on every call below 11 s, but only in these listed
                // modes.
                if (gameMode == GameModes.SCUFFLE || gameMode == GameModes.DUEL ||
                    gameMode == GameModes.PHOTON_VER_1V1 || gameMode == GameModes.PHOTON_VER_2V2
                    || gameMode == GameModes.LABS_NAVAL_BATTLE)
                {                    
                    Messenger<float>.Broadcast("NearTheTime", time);

                    if (MonoSingleton<BeforeGameInfo>.inst.PvpMode && lastShowTime >= 11)
                    {
                        WarningTime(10, true, 1);
                    }
                }            
            }
        }
        else
        {
            Context.ColorLabelTopMissle = Color.white;
        }

        lastShowTime = time;
    }

    public void WarningTime(float time)
    {
        string aWarningString = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("TimeRemaining", new object[0]);
        // This form stays on screen until hidden (autoHide false) with a 3 s sustain; the other
        // overload lets the caller choose both.
        PageController.inst.ShowWarningTextPage(aWarningString + ": " + Mathf.FloorToInt(time), false, 3f);
    }

    public void WarningTime(float time, bool autoHide, float sustain)
    {
        string aWarningString = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("TimeRemaining", new object[0]);

        PageController.inst.ShowWarningTextPage(aWarningString + ": " + Mathf.FloorToInt(time), autoHide, sustain);
    }

    public void HideWaringTime()
    {
        PageController.inst.HideWarningTextPage();
    }


    public void MissileBtn()
    {
        FightOperateController.Inst.LaunchMissile();
    }

    public void MissileGrBtn()
    {
        FightOperateController.Inst.LaunchMissileGr();
    }

    public void CannonBtnPress()
    {
        FightOperateController.Inst.ShootingCannon();
    }

    public void CannonBtnRelease()
    {
        FightOperateController.Inst.CancelShootingCannon();
    }

    /// <summary>
    /// Also called every frame from Update while the joystick speed-up button is latched.
    /// </summary>
    public void SpeedUpPress()
    {
        FightOperateController.Inst.SpeedingUp();
    }

    public void SpeedUpRelease()
    {
        FightOperateController.Inst.CanncelSpeedingUp();
    }

    public void SpeedDownPress()
    {
        FightOperateController.Inst.SpeedingDown();
    }

    public void SpeedDownRelease()
    {
        FightOperateController.Inst.CancelSpeedingDown();
    }

    public void DfmBtn()
    {
        FightOperateController.Inst.Dfm();
    }

    public void OnTapPause()
    {
        // Pausing does nothing once the battle has finished.
        if (BattleManager.Inst.IsFinished)
        {
            return;
        }

        if (TutorialMgr.Inst.IsWork)
        {
            // During the tutorial, the tap opens calibration instead of pause, except at the
            // calibrate step itself.
            if (TutorialController.CurFTState != Dravinix.FightTutorialState.s02_Calibrate)
            {
                PageController.inst.ShowCalibratePage(true);
            }
        }
        else
        {
            // An ongoing calibration is cancelled and its page closed before the pause page opens.
            if (PageController.inst.IsCalibrating())
            {
                PageController.inst.CancelCalibrating();
                PageController.inst.ShowCalibratePage(false);  //close calibration page
            }

            PageController.inst.ShowPausePage(true);
        }
    }

    #region InputControl

    private void FingerGestures_OnFingerSwipe(PresentSwipeGesture gesture)
    {
        FightOperateController.Inst.FingerSwipe(gesture);
    }

    /// <summary>
    /// Toggles the speed-up latch. Both buttons are first released and reset to the normal tint,
    /// and speed-down is unlatched. Pressing an already latched button turns it off; otherwise it
    /// lights up and Update starts sending presses.
    /// </summary>
    public void SpeedUpClick_joystick()
    {
        ResetSpeedBtn_joystick();
        isSpeedDownActive = false;
        if (isSpeedUpActive)
        {
            Context.SpeedUpBtnColor = orgBtnColor;
        }
        else
        {
            Context.SpeedUpBtnColor = activeColor;
        }

        isSpeedUpActive = !isSpeedUpActive;
    }

    public void SpeedDownClick_joystick()
    {
        ResetSpeedBtn_joystick();
        isSpeedUpActive = false;
        if (isSpeedDownActive)
        {
            Context.SpeedDownBtnColor = orgBtnColor;
        }
        else
        {
            Context.SpeedDownBtnColor = activeColor;
        }

        isSpeedDownActive = !isSpeedDownActive;
    }

    /// <summary>
    /// Releases both speed inputs on FightOperateController and restores both tints, without
    /// touching the latch flags.
    /// </summary>
    private void ResetSpeedBtn_joystick()
    {
        SpeedUpRelease();
        SpeedDownRelease();

        Context.SpeedUpBtnColor = orgBtnColor;
        Context.SpeedDownBtnColor = orgBtnColor;
    }

    /// <summary>
    /// Fully unlatches both speed buttons. It runs on player death, on running out of energy, and
    /// when control settings are refreshed.
    /// </summary>
    private void CloseJoystickBtn()
    {
        ResetSpeedBtn_joystick();
        isSpeedUpActive = false;
        isSpeedDownActive = false;
    }

    #endregion

    /// <summary>
    /// Counts the warning time down each frame and turns the network warning off when it reaches
    /// zero.
    /// </summary>
    private void PvpWifiWarnningUpdate()
    {
        if (badNetworkWarningSustain > 0)
        {
            badNetworkWarningSustain -= Time.deltaTime;
            if (badNetworkWarningSustain <= 0)
            {
                Context.WifiWarnning = false;
            }
        }
    }

    /// <summary>
    /// Shows the warning for the ping in seconds, with a minimum of 2.8 s. For example, 4500 ms
    /// keeps it for 4.5 s and 1000 ms for 2.8 s. The warning is switched on every time this event
    /// arrives.
    /// </summary>
    private void OnWifiWarnning(bool show, int ping)
    {
        Context.WifiWarnning = true;

        float val = (float)ping / 1000;
        badNetworkWarningSustain = Mathf.Max(val, 2.8f);
    }

    #region MessengeAction

    /// <summary>
    /// Every subscription here has a matching removal in RemoveListener; a handler added without
    /// one would keep being called after Release.
    /// </summary>
    private void AddListener()
    {
        Messenger<GameObject>.AddListener("PlayerInit", PlayerInit);
        Messenger<float>.AddListener("SetLifeBar", SetLifeBar);
        Messenger<float, bool>.AddListener("SetEnergyBar", SetEnergyBar);
        Messenger<float>.AddListener("SetCannonHeat", SetCannonHeat);
        Messenger<WeaponType, bool, bool, int>.AddListener("FireMissile", FireMissile);
        Messenger.AddListener("PlayerDestroy", PlayerDestroy);
        Messenger<int , int>.AddListener("RefreshFightScore", OnRefreshFightScore);
        Messenger<int>.AddListener("RefeshKills", OnRefeshKills);
        Messenger<float>.AddListener("RefreshHitRate", OnRefreshHitRate);
        Messenger<int>.AddListener("RefreshPlayerRank", OnRefreshPlayerRank);
        Messenger<float>.AddListener("PlayerRefreshHpRate", OnPlayerRefreshHpRate);
        Messenger<bool>.AddListener("SwitchReticleDFM", OnSwitchReticleDFM);
        Messenger.AddListener("RefreshSetting", RefreshControlPad);
        Messenger.AddListener("OutOfEnergy", OutOfEnergy);
        Messenger.AddListener("WarnEnergyNotEnough", EnergyOutAnimation);

        ExtFingerGestures.OnPresentSwipeEvt += FingerGestures_OnFingerSwipe;

        Messenger<string>.AddListener("SwitchMissileInGame", OnSwitchMissileInGame);
        Messenger<string>.AddListener("SwitchMissileGrInGame", OnSwitchMissileGrInGame);
        Messenger<string>.AddListener("SwitchCannonInGame", OnSwitchCannonInGame);
        Messenger<string>.AddListener("PlayerFireMissile", OnPlayerFireMissile);
        Messenger<string>.AddListener("PlayerFireCannon", OnPlayerFireCannon);
        Messenger<bool , int>.AddListener("PvpWifiWarnning", OnWifiWarnning);
        Messenger<int, int>.AddListener("RefreshLevelRaceX2Score", OnRefreshLevelRaceX2Score);
    }

    private void RemoveListener()
    {
        Messenger<GameObject>.RemoveListener("PlayerInit", PlayerInit);
        Messenger<float>.RemoveListener("SetLifeBar", SetLifeBar);
        Messenger<float, bool>.RemoveListener("SetEnergyBar", SetEnergyBar);
        Messenger<float>.RemoveListener("SetCannonHeat", SetCannonHeat);
        Messenger<WeaponType, bool, bool, int>.RemoveListener("FireMissile", FireMissile);
        Messenger<int, int>.RemoveListener("RefreshFightScore", OnRefreshFightScore);
        Messenger<float>.RemoveListener("RefreshHitRate", OnRefreshHitRate);
        Messenger<int>.RemoveListener("RefeshKills", OnRefeshKills);
        Messenger<int>.RemoveListener("RefreshPlayerRank", OnRefreshPlayerRank);
        Messenger<float>.RemoveListener("PlayerRefreshHpRate", OnPlayerRefreshHpRate);
        Messenger<bool>.RemoveListener("SwitchReticleDFM", OnSwitchReticleDFM);
        Messenger.RemoveListener("PlayerDestroy", PlayerDestroy);
        Messenger.RemoveListener("RefreshSetting", RefreshControlPad);
        Messenger.RemoveListener("OutOfEnergy", OutOfEnergy);
        Messenger.RemoveListener("WarnEnergyNotEnough", EnergyOutAnimation);

        ExtFingerGestures.OnPresentSwipeEvt -= FingerGestures_OnFingerSwipe;

        Messenger<string>.RemoveListener("SwitchMissileInGame", OnSwitchMissileInGame);
        Messenger<string>.RemoveListener("SwitchMissileGrInGame", OnSwitchMissileGrInGame);
        Messenger<string>.RemoveListener("SwitchCannonInGame", OnSwitchCannonInGame);
        Messenger<string>.RemoveListener("PlayerFireMissile", OnPlayerFireMissile);
        Messenger<string>.RemoveListener("PlayerFireCannon", OnPlayerFireCannon);
        Messenger<bool, int>.RemoveListener("PvpWifiWarnning", OnWifiWarnning);
        Messenger<int, int>.RemoveListener("RefreshLevelRaceX2Score", OnRefreshLevelRaceX2Score);
    }

    /// <summary>
    /// Caches the plane components that Update and the energy colour read, plays the HUD tween
    /// forward, and resets missile, cannon and DFM indicators for the new plane.
    /// </summary>
    private void PlayerInit(GameObject player)
    {
        flyController = player.GetComponent<FlyController>();
        playerPlaneAction = player.GetComponent<PlayerPlaneAction>();

        playTween.Play(true);

        Context.MissileIconColor = COLOR_MISSILE_READY;
        Context.MissileGrIconColor = COLOR_MISSILE_GR_READY;
        Context.RightMissileIconColor = Context.LeftMissileIconColor = COLOR_MISSILE_READY;
        Context.RightMissileGrIconColor = Context.LeftMissileGrIconColor = COLOR_MISSILE_GR_READY;

        Context.CannonHeatBarVal = 1f;
        OnSwitchReticleDFM(playerPlaneAction.CanDFM());

        // On a respawn in multi-life modes, broadcasts how many earlier deaths there were, not
        // counting this one. After one death (2 lives left) it sends 0; after two deaths it sends
        // 1.
        if (IsMultiLife())
        {
            if (restLifeCnt < TOTAL_LIFE)
            {
                Messenger<int>.Broadcast("PlaneInitAfterPlaneDestroy", (TOTAL_LIFE - restLifeCnt - 1));
            }
        }

        UpdateSetEnergyBarColor();
    }

    private void PlayerDestroy()
    {
        MyDebug.Debug.Log("PlayerDestroy<<<<");

        // Plays the HUD tween in reverse; each death in a multi-life mode also uses up one life
        // and greys its icon.
        playTween.Play(false);

        if (IsMultiLife())
        {
            restLifeCnt--;
            RefreshLifeIcon();
        }

        CloseJoystickBtn();
    }

    private void SetLifeBar(float val)
    {
        lifeBar.fillAmount = val;
    }

    /// <summary>
    /// An immediate value is set straight away. A delayed value restarts the animation, stopping
    /// any running one first, so only one animation ever drives the bar.
    /// </summary>
    private void SetEnergyBar(float val, bool isDelay)
    {
        if (isDelay == false)
        {
            energyBar.fillAmount = val;
            UpdateSetEnergyBarColor();
        }
        else
        {
            StopCoroutine("SetEnergyBarDelay");
            StartCoroutine("SetEnergyBarDelay", val);

        }        
    }

    private void SetCannonHeat(float val)
    {
        Context.CannonHeatBarVal = val;
    }

    /// <summary>
    /// The bar colour is reassigned only when the has-enough state changes. Because the cached flag
    /// starts false, the first call only recolours the bar when the plane has enough energy.
    /// </summary>
    private void UpdateSetEnergyBarColor()
    {
        bool enough = playerPlaneAction.EnoughEnergyToSpecialMove(energyBar.fillAmount);
        if (enough != lastEnergyEnough)
        {
            if (enough)
            {
                energyBar.color = new Color(73f * UIDataUtils.CX, 201f * UIDataUtils.CX, 306f * UIDataUtils.CX);
            }
            else
            {
                energyBar.color = new Color(202f * UIDataUtils.CX, 63f * UIDataUtils.CX, 0f * UIDataUtils.CX);
            }
        }

        lastEnergyEnough = enough;
    }

    /// <summary>
    /// Moves the fill linearly from its current value towards the target over about 0.7 s, updating
    /// the colour each frame as the fill passes the special-move threshold.
    /// </summary>
    private IEnumerator SetEnergyBarDelay(float targetVal)
    {
        float needTime = 0.7f;
        float passTime = 0;

        float orgVal = energyBar.fillAmount;

        while (passTime < needTime)
        {
            energyBar.fillAmount = Mathf.Lerp(orgVal, targetVal, passTime / needTime);
            passTime += Time.deltaTime;

            UpdateSetEnergyBarColor();
            yield return null;
        }        

    }

    /// <summary>
    /// When EtcParam enables the feature, a missile type with no ready rounds turns red and turns
    /// back to the ready colour once at least one is ready.
    /// </summary>
    private void FireMissile(WeaponType weaponType, bool isLeft, bool isDisappear, int readyCnt)
    {
        if (DataMgrSingleton<EtcParam>.Inst.displayMissileBtnColorStatus)
        {
            if (weaponType == WeaponType.Missile)
            {
                Context.MissileIconColor = (readyCnt > 0) ? COLOR_MISSILE_READY : COLOR_MISSILE_BLOCK;
            }
            else if (weaponType == WeaponType.MissileGr)
            {
                Context.MissileGrIconColor = (readyCnt > 0) ? COLOR_MISSILE_READY : COLOR_MISSILE_BLOCK;
            }
        }

    }

    private void OutOfEnergy()
    {
        CloseJoystickBtn();
    }

    private void EnergyOutAnimation()
    {
        if (isInOutEnergyFade)
        {
            return;
        }

        // Pops a red message held for 2 s with a 2 s fade, then starts the bar flash and the block
        // sound.
        TxtMsgPage.PopTxtMsg(MonoBehaviourSingleton<LanguageManager>.inst.GetValue("OutOfEnergy", new object[0]), UIDataUtils.Hash(new object[] { "sustain", 2, "fadeout", 2, "color", Color.red }));
        StartCoroutine("EnergyOutAnimEnum");
        UnitsAudioHelper.PlayeUIClip("SpecialMoveBlock");        
    }

    /// <summary>
    /// Shows the full overlay bar, fades its alpha from 0.5 to 0 over one second, then hides it and
    /// clears the guard flag.
    /// </summary>
    private IEnumerator EnergyOutAnimEnum()
    {
        float needTime = 0.3f;
        float passTime = 0f;

        isInOutEnergyFade = true;
        energyOutBar.fillAmount = 1f;
        energyOutBar.enabled = true;

        float orgAlpha = 0.5f;
        energyOutBar.alpha = orgAlpha;

        //blink 1 time
        needTime = 1f;
        passTime = 0f;
        while (passTime < needTime)
        {
            var lerpVal = (passTime / needTime);
            energyOutBar.alpha = Mathf.Lerp(orgAlpha, 0.0f, lerpVal);
            passTime += Time.deltaTime;
            yield return null;
        }

        energyOutBar.enabled = false;
        isInOutEnergyFade = false;
    }

    private void OnSwitchMissileInGame(string missileName)
    {
        RefreshMissileLeftAmount(missileName);
    }

    private void OnSwitchMissileGrInGame(string missileName)
    {
        RefreshMissileLeftAmount(missileName);        
    }
    
    private void OnSwitchCannonInGame(string cannonName)
    {
        RefreshCannonLeftAmount(cannonName);
    }

    private void OnSwitchReticleDFM(bool canDFM)
    {
        if (canDFM)
        {
            Context.DFMColor = Color.white;
        }
        else
        {
            Context.DFMColor = COLOR_DFM_DISABLE;
        }
    }

    /// <summary>
    /// Runs from Init and whenever settings change. It unlatches the speed buttons before swapping
    /// button groups, so a latched speed input cannot carry over into the other scheme.
    /// </summary>
    private void RefreshControlPad()
    {
        CloseJoystickBtn();
        joystickBtns.SetActive(MonoSingleton<LocalUserProfileManager>.inst.IsControlPad);
        acceBtns.SetActive(!MonoSingleton<LocalUserProfileManager>.inst.IsControlPad);
        RefreshOpenDFM();
    }

    private void OnPlayerFireMissile(string missileName)
    {
        RefreshMissileLeftAmount(missileName);
    }

    private void OnPlayerFireCannon(string cannonName)
    {
        RefreshCannonLeftAmount(cannonName);
    }

    /// <summary>
    /// The weapon's type decides which record manager supplies the remaining count; other types
    /// leave both missile counts unchanged.
    /// </summary>
    private void RefreshMissileLeftAmount(string missileName)
    {
        var wTemp = DataMgrSingleton<WeaponAttrMgr>.Inst.GetWeaponAttr(missileName);
        if (wTemp.WType == WeaponType.MissileGr)
        {
            Context.MissileGrLeftAmount = MissileGrRecordMgr.Inst.GetAmountLeftWithConsume(missileName);
        }
        else if (wTemp.WType == WeaponType.Missile)
        {
            Context.MissileLeftAmount = MissileRecordMgr.Inst.GetAmountLeftWithConsume(missileName);
        }
    }

    private void RefreshCannonLeftAmount(string cannonName)
    {
        Context.CannonLeftAmount = CannonRecordMgr.Inst.GetAmountLeftWithConsume(cannonName);
    }

    private void RefreshOpenDFM()
    {
        Context.OpenDFM = MonoSingleton<LocalUserProfileManager>.inst.IsOpenDFM;
    }

    
#endregion

#region Play Anim in NGUI

    public void BringIn()
    {
        BringPage(true);
    }

    public void BringOut()
    {
        BringPage(false);
    }

    /// <summary>
    /// Bringing in plays the tween forward and enables the panel; bringing out reverses it and
    /// disables the panel.
    /// </summary>
    private void BringPage(bool bringIn)
    {
        playTween.Play(bringIn);
        panel.enabled = bringIn;
    }

    /// <summary>
    /// Disables rendering without playing the tween, so the HUD disappears at once.
    /// </summary>
    public void HidePanelWithoutMovement()
    {
        panel.enabled = false;
    }
#endregion

#region For Multi-Live

/// <summary>
/// Modes where the player respawns and the three life icons are used; every other mode hides them.
/// </summary>
private bool IsMultiLife()
{
    return gameMode == GameModes.PHOTON_VER_1V1 || gameMode == GameModes.PHOTON_VER_2V2 ||
        gameMode == GameModes.LEVEL_RACE || gameMode == GameModes.LABS_NAVAL_BATTLE;
}

#endregion
}
