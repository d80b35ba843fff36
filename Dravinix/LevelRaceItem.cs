/*
 * One card in the level-race list, bound to a game mode and a race type. BindRaceType stores both
 * and fills the bound text through DisplayX1 or DisplayX2. Each of those reads the single or
 * double mode's managers and shows one of three states: coming soon, fully passed, or in progress
 * with goal, step counter and enemy bonuses. OnTapTask branches on the same stored mode. A tap
 * shows the all-completed dialog, claims a pending reward and raises OnReceivedLevelRaceBonus,
 * starts the next step, opens plane choice, or leaves the race page when the event window is
 * closed. BindRaceType must run before any tap, because the tap handlers read the fields it sets.
 */
using UnityEngine;
using EZData;
using CYBEVIO;

public class LevelRaceItem : Context
{
    public delegate void ReceivedLevelRaceBonusDelegate();
    /// <summary>
    /// Raised after a reward is claimed so the owner can rebuild the list; it is null-checked
    /// before each raise.
    /// </summary>
    public event ReceivedLevelRaceBonusDelegate OnReceivedLevelRaceBonus;

    private readonly Property<string> _privateTitleProperty = new Property<string>();
    public Property<string> TitleProperty { get { return this._privateTitleProperty; } }
    public string Title
    {
        get { return this.TitleProperty.GetValue(); }
        set { this.TitleProperty.SetValue(value); }
    }

    private readonly Property<bool> _privateIsLockedProperty = new Property<bool>();
    public Property<bool> IsLockedProperty { get { return this._privateIsLockedProperty; } }
    public bool IsLocked
    {
        get { return this.IsLockedProperty.GetValue(); }
        set { this.IsLockedProperty.SetValue(value); }
    }

    private readonly Property<string> _privatePlayTimeProperty = new Property<string>();
    public Property<string> PlayTimeProperty { get { return this._privatePlayTimeProperty; } }
    public string PlayTime
    {
        get { return this.PlayTimeProperty.GetValue(); }
        set { this.PlayTimeProperty.SetValue(value); }
    }

    private readonly Property<string> _privateTaskStatusProperty = new Property<string>();
    public Property<string> TaskStatusProperty { get { return this._privateTaskStatusProperty; } }
    public string TaskStatus
    {
        get { return this.TaskStatusProperty.GetValue(); }
        set { this.TaskStatusProperty.SetValue(value); }
    }

    private readonly Property<string> _privateClassIconProperty = new Property<string>();
    public Property<string> ClassIconProperty { get { return this._privateClassIconProperty; } }
    public string ClassIcon
    {
        get { return this.ClassIconProperty.GetValue(); }
        set { this.ClassIconProperty.SetValue(value); }
    }

    private readonly Property<string> _privateTaskProgressProperty = new Property<string>();
    public Property<string> TaskProgressProperty { get { return this._privateTaskProgressProperty; } }
    public string TaskProgress
    {
        get { return this.TaskProgressProperty.GetValue(); }
        set { this.TaskProgressProperty.SetValue(value); }
    }

    private readonly Property<string> _privateAttrProperty = new Property<string>();
    public Property<string> AttrProperty { get { return this._privateAttrProperty; } }
    public string Attr
    {
        get { return this.AttrProperty.GetValue(); }
        set { this.AttrProperty.SetValue(value); }
    }

    private readonly Property<string> _privateEnemyAttrAdditionProperty = new Property<string>();
    public Property<string> EnemyAttrAdditionProperty { get { return this._privateEnemyAttrAdditionProperty; } }
    public string EnemyAttrAddition
    {
        get { return this.EnemyAttrAdditionProperty.GetValue(); }
        set { this.EnemyAttrAdditionProperty.SetValue(value); }
    }

    /// <summary>
    /// Set only by BindRaceType. For modes other than LEVEL_RACE and LEVEL_RACE_X2, OnTapTask does
    /// nothing and BindRaceType updates no display fields.
    /// </summary>
    private GameModes openedLevelRaceType;
    private LevelRaceType raceType;

    public void OnTapTask()
    {
        if (this.openedLevelRaceType == GameModes.LEVEL_RACE)
        {
            this.OnTapTaskX1();
        }
        else if (this.openedLevelRaceType == GameModes.LEVEL_RACE_X2)
        {
            this.OnTapTaskX2();
        }
    }

    private void OnTapTaskX1()
    {
        // Race types marked coming soon ignore taps entirely.
        if (LevelRaceRecordMgr.Inst.IsComingSoon(this.raceType))
        {
            return;
        }

        // Check order matters: a fully passed race only shows the completed dialog, and a pending
        // reward is claimed before any new step can start.
        if (LevelRaceRecordMgr.Inst.IsFullPassed(this.raceType))
        {
            this.PopAllCompletedPage();
        }
        else if (LevelRaceRecordMgr.Inst.HasReward(this.raceType))
        {
            // The received level is read before ReceiveReward updates the record, so adding 1
            // names the step being claimed now. For example, received level 2 opens the bonus page
            // for step 3.
            var receivedLevel = LevelRaceRecordMgr.Inst.GetReceivedLevel(this.raceType);

            MonoSingleton<PageController>.inst.ShowLevelRaceBonusPage(this.openedLevelRaceType, this.raceType, receivedLevel + 1);
            LevelRaceRecordMgr.Inst.ReceiveReward(this.raceType);

            // Raised after the record is updated, so a listener that refreshes sees the reward as
            // claimed.
            if (this.OnReceivedLevelRaceBonus != null)
            {
                this.OnReceivedLevelRaceBonus();
            }
        }
        else
        {
            var remain = 0;
            // Only the open flag decides the branch here; the remaining seconds are not used.
            var isOpen = LevelRaceRecordMgr.Inst.CalcOpenTimeOffset(out remain);

            if (isOpen)
            {
                // The step starts only when the chosen plane matches this mode and race type;
                // otherwise plane selection opens.
                if (LevelRaceRecordMgr.Inst.IsPlaneMatch(this.openedLevelRaceType, this.raceType))
                {
                    this.StartTask();
                }
                else
                {
                    this.OnTapChoosePlane();
                }
            }
            else
            {
                // With the window closed, the list page, if one exists, exits and shows the
                // game-mode page.
                if (LevelRacePageLogic.Inst != null)
                {
                    LevelRacePageLogic.Inst.OnTapBackBtn();
                }
            }
        }
    }

    /// <summary>
    /// Same flow as OnTapTaskX1 but with the double-mode record manager; the plane match still goes
    /// through LevelRaceRecordMgr, with the mode passed in.
    /// </summary>
    private void OnTapTaskX2()
    {
        if (LevelRaceX2RecordMgr.Inst.IsComingSoon(this.raceType))
        {
            return;
        }

        if (LevelRaceX2RecordMgr.Inst.IsFullPassed(this.raceType))
        {
            this.PopAllCompletedPage();
        }
        else if (LevelRaceX2RecordMgr.Inst.HasReward(this.raceType))
        {
            var receivedLevel = LevelRaceX2RecordMgr.Inst.GetReceivedLevel(this.raceType);

            MonoSingleton<PageController>.inst.ShowLevelRaceBonusPage(this.openedLevelRaceType, this.raceType, receivedLevel + 1);
            LevelRaceX2RecordMgr.Inst.ReceiveReward(this.raceType);

            if (this.OnReceivedLevelRaceBonus != null)
            {
                this.OnReceivedLevelRaceBonus();
            }
        }
        else
        {
            var remain = 0;
            var isOpen = LevelRaceX2RecordMgr.Inst.CalcOpenTimeOffset(out remain);

            if (isOpen)
            {
                if (LevelRaceRecordMgr.Inst.IsPlaneMatch(this.openedLevelRaceType, this.raceType))
                {
                    this.StartTask();
                }
                else
                {
                    this.OnTapChoosePlane();
                }
            }
            else
            {
                if (LevelRacePageLogic.Inst != null)
                {
                    LevelRacePageLogic.Inst.OnTapBackBtn();
                }
            }
        }
    }


    private void PopAllCompletedPage()
    {
        // A one-button confirm dialog built from the hint and all-completed keys.
        ConfirmDialogPage.Show("Hint", "AllStepCompleted", "Ok", null, false);
    }

    public void OnTapChoosePlane()
    {
        MonoSingleton<PageController>.inst.ShowLeveRaceChoosePlanePage(this.openedLevelRaceType, this.raceType);
    }

    /// <summary>
    /// Fills BeforeGameInfo with mode, race type, mission index and terrain before LoadLevel, so
    /// all values are set before the scene change begins.
    /// </summary>
    private void StartTask()
    {
        MonoSingleton<BeforeGameInfo>.inst.GameMode = this.openedLevelRaceType;
        MonoSingleton<BeforeGameInfo>.inst.levelRaceType = this.raceType;

        if (this.openedLevelRaceType == GameModes.LEVEL_RACE)
        {
            // The mission index is the next step clamped to [1, max]. For example, current 0 gives
            // 1, and current 10 with max 10 gives 10, not 11.
            MonoSingleton<BeforeGameInfo>.inst.missionIndex =
                Mathf.Clamp(LevelRaceRecordMgr.Inst.GetCurLevel(this.raceType) + 1,
                            1, DataMgrSingleton<LevelRaceDataMgr>.Inst.GetMaxLevel(this.raceType));
        }
        else if (this.openedLevelRaceType == GameModes.LEVEL_RACE_X2)
        {
            // The double mode takes its upper bound from the race data's TotalLevelCnt rather than
            // from GetMaxLevel.
            MonoSingleton<BeforeGameInfo>.inst.missionIndex = 
                Mathf.Clamp(LevelRaceX2RecordMgr.Inst.GetCurLevel(this.raceType) + 1,
                            1, DataMgrSingleton<LevelRaceX2DataMgr>.Inst.GetLevelRaceX2Data(this.raceType).TotalLevelCnt);
        }

        // The user profile snapshot is taken before leaving the scene.
        UserProfile.inst.TakeSnapshot();

        // A new random terrain is chosen on every start.
        MonoSingleton<BeforeGameInfo>.inst.TerrainName = Utils.GenerateRandomTerrain();
        Utils.LoadLevel("Level4");
    }

    public void BindRaceType(GameModes openedLevelRaceType, LevelRaceType raceType)
    {
        // Both fields are stored before the display step, so DisplayX1/X2 and later taps read the
        // new values.
        this.raceType = raceType;
        this.openedLevelRaceType = openedLevelRaceType;

        if (openedLevelRaceType == GameModes.LEVEL_RACE)
        {
            this.DisplayX1();
        }
        else if (openedLevelRaceType == GameModes.LEVEL_RACE_X2)
        {
            this.DisplayX2();
        }
    }

    private void DisplayX1()
    {
        // The title key is the race type name plus "_Class" and the icon follows the same pattern,
        // so race type S gives "S_Class" and "Icon_CC_S".
        this.Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue(string.Format(this.raceType + "_Class"));
        this.ClassIcon = "Icon_CC_" + this.raceType;

        // Every branch sets all six state fields, so a reused item rebound to a different state
        // keeps no stale text.
        if (LevelRaceRecordMgr.Inst.IsComingSoon(this.raceType))
        {
            this.IsLocked = true;
            this.PlayTime = string.Empty;
            this.Attr = string.Empty;
            this.EnemyAttrAddition = string.Empty;
            this.TaskProgress = string.Empty;
            this.TaskStatus = string.Empty;
        }
        else if (LevelRaceRecordMgr.Inst.IsFullPassed(this.raceType))
        {
            this.IsLocked = false;
            this.TaskProgress = string.Empty;
            this.PlayTime = string.Empty;
            this.Attr = string.Empty;
            this.EnemyAttrAddition = string.Empty;
            this.TaskStatus = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("completed");
        }
        else
        {
            this.IsLocked = false;
            // The next level's data supplies the time limit shown in PlayTime.
            var level = LevelRaceRecordMgr.Inst.GetNextLevel(this.raceType);
            var lraData = DataMgrSingleton<LevelRaceDataMgr>.Inst.GetLevelRaceData(this.raceType, level);

            this.PlayTime = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Time") + ": " + UIDataUtils.ConvertToTimeIgnoreHours(lraData.Time);
            this.EnemyAttrAddition = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("EnemyAttrAddition");
            this.TaskStatus = string.Empty;

            var currentLevel = LevelRaceRecordMgr.Inst.GetCurLevel(this.raceType);
            var maxLevel = DataMgrSingleton<LevelRaceDataMgr>.Inst.GetMaxLevel(this.raceType);
            // The step counter is clamped to the range 1 to max. For example, current 4 of max 5
            // shows "5/5", and current 5 also shows "5/5".
            var showLevel = Mathf.Clamp(currentLevel + 1, 1, maxLevel);
            this.TaskProgress = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("step") + ":" + showLevel + "/" + maxLevel;

            // Difficulty is looked up with both the opened mode and the race type.
            var diff = LevelRaceRecordMgr.Inst.GetAiDifficult(this.openedLevelRaceType, this.raceType);

            var attrText = string.Empty;
            // Each attribute becomes a line "name +NN%"; a value of 0.25 gives "+25%", with F0
            // rounding away decimals. The trailing newline is trimmed below, and no attributes
            // leaves Attr empty.
            foreach (var attrPair in diff.Attr)
            {
                var attrTxt = LocalizeUtils.GetPlanePara(attrPair.Key);
                var attrTxtValue = (attrPair.Value * 100).ToString("F0") + "%";

                attrText += attrTxt + " +" + attrTxtValue + "\n";
            }

            this.Attr = attrText.Trim('\n');
        }
    }

    /// <summary>
    /// Same three states as DisplayX1 but with the double-mode managers; the in-progress state puts
    /// the target score into PlayTime instead of a time. Difficulty still comes from
    /// LevelRaceRecordMgr.
    /// </summary>
    private void DisplayX2()
    {
        this.Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue(string.Format(this.raceType + "_Class"));
        this.ClassIcon = "Icon_CC_" + this.raceType;

        if (LevelRaceX2RecordMgr.Inst.IsComingSoon(this.raceType))
        {
            this.IsLocked = true;
            this.PlayTime = string.Empty;
            this.Attr = string.Empty;
            this.EnemyAttrAddition = string.Empty;
            this.TaskStatus = string.Empty;
            this.TaskProgress = string.Empty;
        }
        else if (LevelRaceX2RecordMgr.Inst.IsFullPassed(this.raceType))
        {
            this.IsLocked = false;
            this.PlayTime = string.Empty;
            this.Attr = string.Empty;
            this.EnemyAttrAddition = string.Empty;
            this.TaskStatus = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("completed");
            this.TaskProgress = string.Empty;
        }
        else
        {
            this.IsLocked = false;
            var level = LevelRaceX2RecordMgr.Inst.GetNextLevel(this.raceType);
            // Level data is taken from the race type's data object by the next level number.
            var lraData = DataMgrSingleton<LevelRaceX2DataMgr>.Inst.GetLevelRaceX2Data(this.raceType).GetLevelData(level);

            this.PlayTime =
                MonoBehaviourSingleton<LanguageManager>.inst.GetValue("TargetScore") +
                ": " +
                lraData.targetScore;
            this.EnemyAttrAddition = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("EnemyAttrAddition");
            this.TaskStatus = string.Empty;

            var currentLevel = LevelRaceX2RecordMgr.Inst.GetCurLevel(this.raceType);
            var maxLevel = DataMgrSingleton<LevelRaceX2DataMgr>.Inst.GetMaxLevel(this.raceType);
            var showLevel = Mathf.Clamp(currentLevel + 1, 1, maxLevel);
            this.TaskProgress = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("step") + ":" + showLevel + "/" + maxLevel;

            var diff = LevelRaceRecordMgr.Inst.GetAiDifficult(this.openedLevelRaceType, this.raceType);

            var attrText = string.Empty;
            foreach (var attrPair in diff.Attr)
            {
                var attrTxt = LocalizeUtils.GetPlanePara(attrPair.Key);
                var attrTxtValue = (attrPair.Value * 100).ToString("F0") + "%";

                attrText += attrTxt + " +" + attrTxtValue + "\n";
            }

            this.Attr = attrText.Trim('\n');
        }
    }
}
