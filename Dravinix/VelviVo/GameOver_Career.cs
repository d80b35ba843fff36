/*
 * Builds the result screen for a career mission. It reads the battle result dictionary and the
 * career battle status, then looks up the mission's config to set the subtitle, title colour and
 * one row per subtask with its reward text, icon and description. A coroutine then marks the
 * completed rows one at a time and refreshes the reward list. The bound properties in the Data
 * region carry these values to the UI. The second button restarts the same mission offline.
 */
using System.Collections;
using System.Collections.Generic;
using UIBinding;
using UnityEngine;
using UnityEngine.UI;

namespace VelviVo
{
    using Dravinix;
    public class GameOver_Career : GameOver_Base
    {
        /// <summary>
        /// Byte key in the dictionary handed to OfflineMode, so the restarted battle receives the
        /// current mission index.
        /// </summary>
        const byte MissionIndexKey = 153;

        /// <summary>
        /// Star count after this battle, read in OnCreate before PlayStar starts. PlayStar uses it
        /// as the number of rows to mark complete, so it must be set first.
        /// </summary>
        int newStar = 0;
        int rewardCnt;
        /// <summary>
        /// Calls base.OnCreate first. The game time is always set, but the subtitle, subtask rows
        /// and title are only filled when the battle status is a BattleStatus_Career.
        /// </summary>
        public override void OnCreate()
        {
            base.OnCreate();
            var gameMode = BattleContext.GameMode;
            // Only cannon-only mode gets a hit-rate string below.
            IsCannonOnlyMode = gameMode == GameMode.CANNON_ONLY;
            GameTime = FightTimeMgr.Inst.GameTime.SecondToMinSecFormate();
            ShowTime = true;
            var d = BattleStatusMgr.BattleResult;
            var status = BattleStatusMgr.BattleStatus as BattleStatus_Career;
            // For any other status type the method stops here, leaving only the time fields set.
            if (status != null)
            {
                // The hit rate is a fraction, scaled and truncated to a whole percentage: 0.876
                // becomes 87.
                if (IsCannonOnlyMode)
                    CannonHitRateStr = LanguageManager.GetValue("CareerSubtaskType_HitRate", (int)(status.cannonHitRate * 100));

#region 奖励计算
                var curID = BattleContext.MissionIndex;

                int shard = d.TryGetInt("powerShard");
                int fragment = d.TryGetInt("powerFragment");
                int crystal = d.TryGetInt("powerCrystal");

                var cfgTask = CfgDataCollection.GetCareerCfgData().GetCareerTask(gameMode, curID);
                var displayItem = CfgDataCollection.GetCareerCfgData().GetDisplayItem(cfgTask.MissionMode, cfgTask.MissionID);
                // Para is read by display type: a boss level, an enemy type, a time value
                // formatted without hours, or a wave count. Any other display type leaves SubTitle
                // as it is.
                switch (displayItem.DType)
                {
                    case CareerDisplayType.BossLv:
                        var bossLv = displayItem.Para;
                        // With Para 5 this gives the rank name for level 5, a space, the localized
                        // "LV" text, then 5.
                        SubTitle = LocalizeUtils.GetBossMilitaryRank(bossLv) + " " + LanguageManager.GetValue("LV") + bossLv; break;
                    case CareerDisplayType.Enemy:
                        var bossType = displayItem.Para;
                        SubTitle = LocalizeUtils.GetEnemyPlaneName(bossType); break;
                    case CareerDisplayType.Time:
                        SubTitle = LanguageManager.GetAddColonValue("Time") + TimeFormatter.ConvertToTimeIgnoreHours(displayItem.Para); break;
                    case CareerDisplayType.Wave:
                        SubTitle = LanguageManager.GetAddColonValue("Wave") + displayItem.Para; break;
                }
                #endregion
                bool isRewardHintShow = false;
                bool isWin = false;

                // The row at index i takes the icon of the i-th entry here: fragment, then shard,
                // then crystal. Rows past the third get no icon from this loop.
                var costType = new CostType[] { CostType.powerFragment, CostType.powerShard, CostType.powerCrystal};

                var cfgMission = CfgDataCollection.GetCareerCfgData().GetCareerTask(status.gameMode, status.missionID);
                var taskList = cfgMission.TaskList;
                // Stars before and after the battle. The 1-based task k counts as completed when k
                // <= newStar, and as newly completed when also k > oldStar.
                newStar = d.TryGetInt("newStar");
                int oldStar = d.TryGetInt("oldStar");
                SubTaskCnt = taskList.Count;
                for (int i = 0; i < SubTaskCnt; i++)
                {
                    var taskNum = i + 1;
                    var subtask = taskList[i];

                    // With oldStar 1 and newStar 3, tasks 2 and 3 are new and show their reward.
                    // Task 1 is completed but old, so it shows "+0".
                    var isCompleteTask = taskNum <= newStar;
                    var isCompleteNowTask = isCompleteTask && taskNum > oldStar;
                    var item = UIBindingHelper.GetItem<SubtaskStatusContext>(i, SubTaskList);
                    // The win/lose title depends only on the first subtask being completed, which
                    // means newStar >= 1.
                    if (isCompleteTask && i == 0) isWin = true;

                    // The reward amount is keyed by game mode, mission index and 1-based task
                    // number.
                    var reward =  CfgDataCollection.GetCareerRewardCfgData().GetRewardCrystal(gameMode, curID, taskNum);
                    if (isCompleteNowTask)
                    {
                        item.Reward = "+" + reward;
                    }
                    else
                        item.Reward = "+0";

                    if (i < costType.Length)
                    {
                        var type = costType[i];
                        item.RewardIcon = type == CostType.gold ? "Icon_Gold_Ingame" : type.GetCostSprite(true);
                        if (type == CostType.powerCrystal) crystal -= reward;
                        else if (type == CostType.powerShard) shard -= reward;
                        else if (type == CostType.powerFragment) fragment -= reward;
                    }

                    // The Victory text depends on the game mode. In a mode other than BOSS,
                    // CANNON_ONLY or DUEL it leaves SubtaskIntro unset. An HpLimit subtask also
                    // requests the armor hint.
                    switch (subtask.TaskType)
                    {
                        case CareerSubtaskType.Victory:
                            if (gameMode == GameMode.BOSS)
                            {
                                var bossLv = displayItem.Para;
                                item.SubtaskIntro = LanguageManager.GetValue("CareerSubtask_WinBoss", LocalizeUtils.GetBossMilitaryRank(bossLv), bossLv);
                            }
                            else if(gameMode == GameMode.CANNON_ONLY) item.SubtaskIntro = LanguageManager.GetValue("CareerSubtask_WinCannonOnly", displayItem.Para);
                            else if(gameMode == GameMode.DUEL) item.SubtaskIntro = LanguageManager.GetValue("CareerSubtask_WinDuel");
                            break;
                        case CareerSubtaskType.Rank:
                            item.SubtaskIntro = LanguageManager.GetValue("CareerSubtaskType_Rank");
                            break;
                        case CareerSubtaskType.HitRate:
                            item.SubtaskIntro = LanguageManager.GetValue("CareerSubtaskType_HitRate", subtask.TaskArg);
                            break;
                        case CareerSubtaskType.HpLimit:
                            item.SubtaskIntro = LanguageManager.GetValue("CareerSubtaskType_HpLimit", subtask.TaskArg);
                            isRewardHintShow = true;
                            break;
                        case CareerSubtaskType.KillNum:
                            item.SubtaskIntro = LanguageManager.GetValue("CareerSubtaskType_KillNum", subtask.TaskArg);
                            break;
                        case CareerSubtaskType.TimeLimit:
                            item.SubtaskIntro = LanguageManager.GetValue("CareerSubtaskType_TimeLimit", TimeFormatter.ConvertToTimeIgnoreHours(subtask.TaskArg));
                            break;
                    }
                }
              
                // Started after every row exists, because PlayStar fetches the same SubTaskList
                // items by index.
                StartCoroutine(PlayStar());

                if (gameMode != GameMode.BOSS) isRewardHintShow = false;

                // Hides the time and shows the remaining HP as a percentage instead: hpRemainRate
                // 0.42 gives 42.
                if (isRewardHintShow)
                {
                    ShowTime = false;
                    ArmorRemain = LanguageManager.GetValue("CareerSubtaskType_HpLimit", (int)(status.hpRemainRate * 100));
                }

                if (isWin)
                {
                    Title = LanguageManager.GetValue("Result_CareerComplete");
                    TitleColor = WinColor;
                }
                else
                {
                    Title = LanguageManager.GetValue("Result_CareerFailed");
                    TitleColor = LoseColor;
                }
            }
        }

        /// <summary>
        /// Walks rows 0 through newStar-1, setting each as completed and then waiting delayTime[i]
        /// before the next. After the last row it refreshes RewardList with rewardCnt.
        /// </summary>
        IEnumerator PlayStar()
        {
            // Wait after each star row: 0.35 s after the first and second rows, 0.1 s after the
            // third.
            List<float> delayTime = new List<float>() { 0.35f, 0.35f, 0.1f};

            for (int i = 0; i < newStar; i++)
            {
                var item = UIBindingHelper.GetItem<SubtaskStatusContext>(i, SubTaskList);
                item.IsCompleted = i + 1 <= newStar;
                yield return Yielders.GetWaitForSecondsRealtime(delayTime[i]);
            }

            RefreshReward(RewardList, rewardCnt, false);

            yield return null;
        }

#region Data

        /// <summary>
        /// Each bound value is kept in a binding property object; the getter and setter only
        /// forward to it.
        /// </summary>
        readonly Property<string> _privateGameTimeProperty = new Property<string>();
        public string GameTime
        {
            get
            {
                return _privateGameTimeProperty.GetValue();
            }
            set
            {
                _privateGameTimeProperty.SetValue(value);
            }
        }

        readonly BoolProperty _privateIsCannonOnlyModeProperty = new BoolProperty();
        public bool IsCannonOnlyMode
        {
            get
            {
                return _privateIsCannonOnlyModeProperty.GetValue();
            }
            set
            {
                _privateIsCannonOnlyModeProperty.SetValue(value);
            }
        }

        readonly Property<string> _privateCannonHitRateStrProperty = new Property<string>();
        public string CannonHitRateStr
        {
            get
            {
                return _privateCannonHitRateStrProperty.GetValue();
            }
            set
            {
                _privateCannonHitRateStrProperty.SetValue(value);
            }
        }

        readonly Property<string> _privateArmorRemainProperty = new Property<string>();
        public string ArmorRemain
        {
            get
            {
                return _privateArmorRemainProperty.GetValue();
            }
            set
            {
                _privateArmorRemainProperty.SetValue(value);
            }
        }

        readonly BoolProperty _privateShowTimeProperty = new BoolProperty();
        public bool ShowTime
        {
            get
            {
                return _privateShowTimeProperty.GetValue();
            }
            set
            {
                _privateShowTimeProperty.SetValue(value);
            }
        }

        readonly IntProperty _privateSubTaskCntProperty = new IntProperty();
        public int SubTaskCnt
        {
            get
            {
                return _privateSubTaskCntProperty.GetValue();
            }
            set
            {
                _privateSubTaskCntProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Rows for the subtasks, fetched by index through UIBindingHelper.GetItem in both OnCreate
        /// and PlayStar.
        /// </summary>
        readonly Collection<SubtaskStatusContext> _privateSubTaskList = new Collection<SubtaskStatusContext>();
        public Collection<SubtaskStatusContext> SubTaskList
        {
            get
            {
                return _privateSubTaskList;
            }
        }
        #endregion

        /// <summary>
        /// Does nothing while the finish page controller is still waiting. Otherwise it restarts
        /// the same mode, terrain and mission index offline.
        /// </summary>
        public override void OnTapBtn2()
        {
            if (FightFinishPageController.Inst.IsWaitingPageFinish)
                return;

            // The profile snapshot is taken before leaving the room and entering offline mode.
            Singleton<UserProfile>.Inst.TakeSnapshot();
            PhotonNetwork.LeaveRoom();
            Photon.PhotonHelper.OfflineMode(BattleContext.GameMode, BattleContext.TerrainName, new Dictionary<byte, object>
            {
                { MissionIndexKey, BattleContext.MissionIndex }
            });
        }
    }
}
