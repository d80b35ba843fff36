/*
 * Shows the reward screen after a level race and lets the player return to the hangar or start the
 * next race step. LevelRaceRewardModel adds hint, status and replay-button values to the shared
 * reward model. The page creates one in Awake, binds it as the view's context, and refills it on
 * every bring-in from the battle status, fight data managers and race records. Replay eligibility
 * is computed when the page is shown and checked again on tap before the next level loads.
 */
using UnityEngine;
using Dravinix;
using System.Collections;
using EZData;
using MyDebug;

public class LevelRaceRewardModel : RewardModel
{
    public LevelRaceRewardModel()
    {
    }

    private readonly Property<string> _privateRewardHintProperty = new Property<string>();
    public Property<string> RewardHintProperty
    {
        get { return _privateRewardHintProperty; }
    }
    public string RewardHint
    {
        get
        {
            return this.RewardHintProperty.GetValue();
        }
        set
        {
            this.RewardHintProperty.SetValue(value);
        }
    }

    private readonly Property<string> _privateRaceStatusProperty = new Property<string>();
    public Property<string> RaceStatusProperty
    {
        get { return _privateRaceStatusProperty; }
    }
    public string RaceStatus
    {
        get
        {
            return this.RaceStatusProperty.GetValue();
        }
        set
        {
            this.RaceStatusProperty.SetValue(value);
        }
    }

    private readonly Property<bool> _privateCanPlayAgainProperty = new Property<bool>();
    public Property<bool> CanPlayAgainProperty
    {
        get { return _privateCanPlayAgainProperty; }
    }
    public bool CanPlayAgain
    {
        get
        {
            return this.CanPlayAgainProperty.GetValue();
        }
        set
        {
            this.CanPlayAgainProperty.SetValue(value);
        }
    }

    private readonly Property<string> _privateTxtOnPlayAgainBtnProperty = new Property<string>();
    public Property<string> TxtOnPlayAgainBtnProperty
    {
        get { return _privateTxtOnPlayAgainBtnProperty; }
    }
    public string TxtOnPlayAgainBtn
    {
        get
        {
            return this.TxtOnPlayAgainBtnProperty.GetValue();
        }
        set
        {
            this.TxtOnPlayAgainBtnProperty.SetValue(value);
        }
    }
}

public class LevelRaceRewardPage : BaseGameOverRewardPage
{
    /// <summary>
    /// Created in Awake, so OnCreate and every later call depend on Awake having run first.
    /// </summary>
    private LevelRaceRewardModel rootDataModel;
    
    public UIGridExtend grid;

    public GameObject scoreObj;

    public GameObject timeObj;

    public GameObject expObj;

    public GameObject goldObj;

    public GameObject shardObj;
    
    public GameObject fragmentObj;
    
    public GameObject crystalObj;
    
    public RewardPageAnim pageAnim;

    void Awake()
    {
        rootDataModel = new LevelRaceRewardModel();
        View.SetContext(rootDataModel);
    }
    
    public override void OnCreate(Hashtable param)
    {
        rootDataModel.ExpIconName = UIDataUtils.GetExpIconName();
    }
    
    public override void OnBringIn(Hashtable param)
    {
        base.OnBringIn(param);
        InitPage();
    }

    public override void OnFinishBringIn(Hashtable param)
    {
        base.OnFinishBringIn(param);
        pageAnim.Play();
    }
    
    void InitPage()
    {
        RefreshPage();
    }
    
    void RefreshPage()
    {
        var manager = BattleManager.Inst;
        FightStatusDataMgr fbDataMgr = MonoSingleton<FightStatusDataMgr>.inst;
        GameModes gameMode = MonoSingleton<BeforeGameInfo>.inst.GameMode;
        int levelRaceStep = MonoSingleton<BeforeGameInfo>.inst.missionIndex;
        // Both race controllers record the result in the level race battle status.
        var raceStatus = (BattleStatus_LevelRace)BattleStatusMgr.BattleStatus;
        // 1 when the race status records a win, 0 otherwise. It picks both the title and the
        // replay button text.
        int passedFlag = raceStatus.gameResult == Dravinix.GameResult.Win ? 1 : 0;
        rootDataModel.Title = passedFlag == 1
            ? MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Win")
            : MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Result_Lose");
        // Line 805 replaces this colour with winColor in every case.
        rootDataModel.TitleColor = passedFlag == 1 ? manager.winColor : manager.loseColor;
        
        LevelRaceType raceType = MonoSingleton<BeforeGameInfo>.inst.levelRaceType;
        GameModes mode = MonoSingleton<BeforeGameInfo>.inst.GameMode;
        rootDataModel.RewardHint = string.Empty;
        bool isInOpenTime = LevelRaceRecordHelper.IsInOpenTime(mode);
        bool isPassedFullStep = LevelRaceRecordHelper.IsFullPassed(mode, raceType);
        // Replay is offered only while the race is open and not every step is passed.
        if (isInOpenTime && !isPassedFullStep)
        {
            rootDataModel.CanPlayAgain = true;
        }
        else
        {
            rootDataModel.CanPlayAgain = false;
        }
        
        if (rootDataModel.CanPlayAgain)
        {
            // After a win the button names the next step: missionIndex 3 gives the step text
            // followed by ":4". After a loss it offers a replay. When replay is not offered, the
            // text is left as it was.
            if (passedFlag == 1)
            {
                rootDataModel.TxtOnPlayAgainBtn = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("step") + ":" + (levelRaceStep + 1);
            }
            else
            {
                rootDataModel.TxtOnPlayAgainBtn = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("PlayAgain");
            }
        }
        rootDataModel.RaceStatus = MonoBehaviourSingleton<LanguageManager>.inst.GetValue
            ("LevelRaceStep", raceType, levelRaceStep);
        
        rootDataModel.TitleColor = manager.winColor;
        rootDataModel.GameTime = (int)FightTimeMgr.Inst.GameTime;
        rootDataModel.RewardExp = fbDataMgr.RewardExp;
        rootDataModel.RewardGold = fbDataMgr.RewardGold;
        rootDataModel.RewardShard = fbDataMgr.RewardPowerShard;
        rootDataModel.RewardFragment = fbDataMgr.RewardPowerFragment;
        rootDataModel.RewardCrystal = fbDataMgr.RewardPowerCrystal;
        
        // gos and rewards are parallel arrays, so index i of one must describe the same reward as
        // index i of the other; reordering one without the other shows the wrong entry. An entry
        // is visible only for an amount above zero.
        GameObject[] gos = new[] { expObj, goldObj, fragmentObj, shardObj, crystalObj };
        int[] rewards = new[] { fbDataMgr.RewardExp, fbDataMgr.RewardGold, fbDataMgr.RewardPowerFragment, fbDataMgr.RewardPowerShard, fbDataMgr.RewardPowerCrystal };
        for (int i = 0; i < rewards.Length; i++)
        {
            gos[i].SetActive(rewards[i] > 0);
        }
        
        // Only the x2 race mode has a score; other modes hide the score entry and leave Score
        // unset.
        if (gameMode == GameModes.LEVEL_RACE_X2)
        {
            scoreObj.SetActive(true);
            rootDataModel.Score = raceStatus.score;
        }
        else
        {
            scoreObj.SetActive(false);
        }

        // Called after the SetActive changes so the grid lays out only the entries now shown.
        grid.Reposition();
    }

    public void OnTapMenu()
    {
        MyDebug.Debug.Log("OnTapMenu");
        pageAnim.CancelPlay();
        // Prevents a second BackToHangar coroutine while one is already running; the page
        // animation is cancelled either way.
        if (isInBackingCoroutine)
        {
            return;
        }
        StartCoroutine(BackToHangar());
    }

    public void OnTapPlayAgain()
    {
        MyDebug.Debug.Log("OnTapPlayAgain");
        pageAnim.CancelPlay();
        
        if (FightFinishPageController.Inst.IsWaitingPageFinish)
        {
            return;
        }
        // Open time and full completion are checked again at tap time, since either may have
        // changed while the page was shown. If the race is closed or fully passed, the player goes
        // back to the hangar.
        GameModes GameModes = MonoSingleton<BeforeGameInfo>.inst.GameMode;
        bool isInOpenTime = LevelRaceRecordHelper.IsInOpenTime(GameModes);
        if (isInOpenTime)
        {
            LevelRaceType raceType = MonoSingleton<BeforeGameInfo>.inst.levelRaceType;
            bool isPassedFullStep = LevelRaceRecordHelper.IsFullPassed(GameModes, raceType);
            if (isPassedFullStep)
            {
                OnTapMenu();
            }
            else
            {
                if (GameModes == GameModes.LEVEL_RACE)
                {
                    // The next level is the recorded current level plus one, clamped to 1..max:
                    // current 4 with max 10 gives 5, current 10 gives 10, current 0 gives 1. Other
                    // modes keep the existing missionIndex.
                    MonoSingleton<BeforeGameInfo>.inst.missionIndex = Mathf.Clamp(LevelRaceRecordMgr.Inst.GetCurLevel(raceType) + 1, 1,  
                        DataMgrSingleton<LevelRaceDataMgr>.Inst.GetMaxLevel(raceType));
                }
                else if (GameModes == GameModes.LEVEL_RACE_X2)
                {
                    MonoSingleton<BeforeGameInfo>.inst.missionIndex = Mathf.Clamp(LevelRaceX2RecordMgr.Inst.GetCurLevel(raceType) + 1, 1, 
                        DataMgrSingleton<LevelRaceX2DataMgr>.Inst.GetMaxLevel(raceType));
                }
                // The profile snapshot and a fresh random terrain are prepared before the scene
                // load starts.
                UserProfile.inst.TakeSnapshot();
                MonoSingleton<BeforeGameInfo>.inst.TerrainName = Utils.GenerateRandomTerrain();
                Utils.LoadLevel("Level4");
            }
        }
        else
        {
            OnTapMenu();
        }
    }
}
