/*
 * Shows the reward screen after a naval battle: result title, wave, time, rewards and the subtasks
 * of the battle step just played. The page creates its model in Awake and rebuilds it on each
 * bring-in. RefeshSubtask reads subtask text, completion and newly earned rewards from the naval
 * data and record managers, then starts TweenStar, which reveals completed subtasks one by one.
 * OnTapMenu leaves for the hangar, guarded against starting twice.
 */
using UnityEngine;
using Dravinix;
using System.Collections;
using EZData;
using System.Collections.Generic;
using MyDebug;

public class NavalBattleRewardModel : RewardModel
{
    public NavalBattleRewardModel()
    {
    }
    
    private readonly Collection<NavalBattleSubtaskStatusItem> _privateSubtaskStatus = new Collection<NavalBattleSubtaskStatusItem>(false);

    public Collection<NavalBattleSubtaskStatusItem> SubtaskStatus
    {
        get { return _privateSubtaskStatus; }
    }
    
    private readonly Property<string> _privateBattleNameProperty = new Property<string>();
    public Property<string> BattleNameProperty
    {
        get { return _privateBattleNameProperty; }
    }
    public string BattleName
    {
        get
        {
            return this.BattleNameProperty.GetValue();
        }
        set
        {
            this.BattleNameProperty.SetValue(value);
        }
    }
}

public class NavalBattleRewardPage : BaseGameOverRewardPage
{
    private NavalBattleRewardModel rootDataModel;

    public Color completedColor;
    public Color uncompletedColor;
    /// <summary>
    /// Times are in seconds: the wait before the first star, and the gap after each subtask row.
    /// </summary>
    public float starTweenDelay = 0.1f;
    public float starTweenInterval = 0.35f;

    void Awake()
    {
        rootDataModel = new NavalBattleRewardModel();
        View.SetContext(rootDataModel);
    }
    
    public override void OnCreate(Hashtable param)
    {
       
    }

    public override void OnBringIn(Hashtable param)
    {
        base.OnBringIn(param);
        InitPage();
    }

    void InitPage()
    {
        RefreshPage();
    }

    void RefreshPage()
    {
        var tManager = BattleManager.Inst;
        rootDataModel.Title = FightFinishPageController.Inst.IsCompelete ? 
            MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Result_MissionComplete") : MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Result_MissionFailed");
        if(FightFinishPageController.Inst.IsCompelete)
            rootDataModel.TitleColor = tManager.winColor;
        else
            rootDataModel.TitleColor = tManager.loseColor;
        
        FightStatusDataMgr fbDataMgr = MonoSingleton<FightStatusDataMgr>.inst;
        rootDataModel.Wave = fbDataMgr.MaxWave.ToString();
        rootDataModel.GameTime = (int)FightTimeMgr.Inst.GameTime;
        rootDataModel.RewardExp = fbDataMgr.RewardExp;
        rootDataModel.RewardGold = fbDataMgr.RewardGold;
        rootDataModel.RewardShard = fbDataMgr.RewardPowerShard;
        rootDataModel.RewardFragment = fbDataMgr.RewardPowerFragment;
        rootDataModel.RewardCrystal = fbDataMgr.RewardPowerCrystal;

        RefeshSubtask();
    }
    
    void RefeshSubtask()
    {
        // levelIdx picks the naval battle from the pre-game mission index. levelIndex is the step
        // within it, taken from the battle status, and the cast throws if the current status is
        // not a naval one.
        int levelIdx = MonoSingleton<BeforeGameInfo>.inst.missionIndex;
        int levelIndex = ((BattleStatus_NavalBattle)BattleStatusMgr.BattleStatus).mLev;
        NavalBattleBean tNavalBattleBean = DataMgrSingleton<NavalBattleDataMgr>.Inst.GetNavalBattleBean(levelIdx);
        NavalBattleLevelBean tLevelBean = tNavalBattleBean.GetLevelBean(levelIndex);
        // Produces text like "<mission name>: <step word> 2/5", where 2 is the step and 5 the
        // battle's step count.
        rootDataModel.BattleName = UIDataUtils.GetNavalBattleMissionName(levelIdx) + ": " +
                                                MonoBehaviourSingleton<LanguageManager>.inst.GetValue("step") + " " + levelIndex + "/" + tNavalBattleBean.LevelCnt;
        var passedSubtask = NavalBattleRecordMgr.Inst.PassedSubtaskInBattlefield;
        var newSubtask = NavalBattleRecordMgr.Inst.NewPassedSubtaskInBattlefield;
        rootDataModel.SubtaskStatus.Clear();
        // Subtasks are numbered from 1 to SubtaskCnt inclusive, the same numbers used in the
        // passed and new record sets and in the text and reward lookups.
        for (int subtaskIndex = 1; subtaskIndex <= tLevelBean.SubtaskCnt; subtaskIndex++)
        {
            var taskUIItem = new NavalBattleSubtaskStatusItem();
            string taskTxt = DataMgrSingleton<NavalBattleDramaTxtMgr>.Inst.GetSubtaskTxt(levelIdx, levelIndex, subtaskIndex);
            // Text is split at an ASCII colon, then at a full-width colon. If neither yields two
            // parts, the label becomes "Object N" and the whole text the description. Only the
            // first two parts are shown, so "A:B:C" gives label A and description B.
            string[] taskTxts = taskTxt.Split(':');

            if (taskTxts.Length < 2)
            {
                taskTxts = taskTxt.Split('：');
                if (taskTxts.Length < 2)
                {
                    taskTxts = new string[] {"Object " + subtaskIndex, taskTxt};
                }
            }
            bool completed = passedSubtask.Contains(subtaskIndex);
            bool newCompleted = newSubtask.Contains(subtaskIndex);
            taskUIItem.IsPassed = completed;
            taskUIItem.SubtaskIndex = taskTxts[0];
            taskUIItem.SubtaskIntro = taskTxts[1];
            taskUIItem.IsNew = newCompleted;
            taskUIItem.StarIcon = completed? "Star_object_active" : "Star_object";
            taskUIItem.BackgroundColor = completed? completedColor : uncompletedColor;
            // A reward is shown only for subtasks completed for the first time in this battle;
            // reward types outside the switch leave RewardIcon unset.
            if(taskUIItem.IsNew)
            {
                NavalBattleRewardBean tRewardBean = DataMgrSingleton<NavalBattleDataMgr>.Inst.GetNavalBattleRewardBean(levelIdx, levelIndex, subtaskIndex);
                var tMajorReward = tRewardBean.GetMajorReward();
                taskUIItem.RewardAmount = "+" + tMajorReward.rewardAmount;
                switch (tMajorReward.rewardType)
                {
                case NavalBattleTaskRewardType.exp:
                    taskUIItem.RewardIcon = UIDataUtils.GetExpIconName();
                    break;
                case NavalBattleTaskRewardType.gold:
                    taskUIItem.RewardIcon = "Icon_gold";
                    break;
                case NavalBattleTaskRewardType.powerCrystal:
                    taskUIItem.RewardIcon = "Energy_crystal";
                    break;
                case NavalBattleTaskRewardType.powerFragment:
                    taskUIItem.RewardIcon = "Energy_shard";
                    break;
                case NavalBattleTaskRewardType.powerShard:
                    taskUIItem.RewardIcon = "Energy_fragment";
                    break;
                }
            }
            // Rows are added on every bring-in after the collection is cleared above.
            rootDataModel.SubtaskStatus.Add(taskUIItem);
        }
        StartCoroutine("TweenStar");
    }

    /// <summary>
    /// Uses realtimeSinceStartup, which ignores Time.timeScale, so the reveal still runs while the
    /// game is paused. Every row waits starTweenInterval, passed or not: with the defaults, rows 0,
    /// 1 and 2 are reached at about 0.1 s, 0.45 s and 0.8 s.
    /// </summary>
    IEnumerator TweenStar()
    {
        float nowTime = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup - nowTime < starTweenDelay)
        {
            yield return null;
        }
        
        for (int i = 0; i < rootDataModel.SubtaskStatus.Count; i++)
        {
            var taskUIItem = rootDataModel.SubtaskStatus.GetItem(i);
            if (taskUIItem.IsPassed)
            {
                // Setting false before true makes the value change even when it was already true,
                // so anything watching the property sees a change.
                taskUIItem.TweenMsg = false;
                taskUIItem.TweenMsg = true;
                UnitsAudioHelper.PlayeUIClip("RewardAnim");
            }
            
            nowTime = Time.realtimeSinceStartup;
            while (Time.realtimeSinceStartup - nowTime < starTweenInterval)
            {
                yield return null;
            }
        }
    }

    [ContextMenu("TestPlay")]
    void TestPlay()
    {
        StartCoroutine("TweenStar");
    }

    public void OnTapMenu()
    {
        MyDebug.Debug.Log("OnTapMenu");
        // The fixed wait is cancelled before the guard, so even a repeated tap stops it.
        FightFinishPageController.Inst.CancelFixedWait();
        if (isInBackingCoroutine)
        {
            return;
        }
        StartCoroutine(BackToHangar());
    }
}
