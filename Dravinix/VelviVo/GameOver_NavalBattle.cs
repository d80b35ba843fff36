/*
 * Builds the naval battle result screen and its restart button. OnCreate reads the current naval
 * battle status and result, then sets the title, colours, subtitle and button label. It fills one
 * NavalBattleResultContext row per subtask of the level, adding a reward icon and amount for newly
 * passed subtasks, then starts a coroutine that turns on row animations one by one. The mission
 * ID, level data and win flag stored during OnCreate are read again later by PlayStar and
 * OnTapBtn2.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GA;
using Photon;
using UnityEngine;
using UnityEngine.SceneManagement;
using UIBinding;

namespace VelviVo
{
    using Dravinix;
    /// <summary>
    /// Bindable data for one subtask row: its title and description, passed and newly passed flags,
    /// animation switch, and reward icon, scale and amount.
    /// </summary>
    public class NavalBattleResultContext : ItemContext
    {
        readonly Property<string> _privateTaskTitleProperty = new Property<string>();
        readonly Property<string> _privateTaskDesProperty = new Property<string>();
        readonly BoolProperty _privateIsNewProperty = new BoolProperty();
        readonly BoolProperty _privateIsPassedProperty = new BoolProperty();
        readonly BoolProperty _privateEnableAnimProperty = new BoolProperty();
        readonly Property<string> _privateRewardIconProperty = new Property<string>();
        readonly Vector3Property _privateRewardIconScaleProperty = new Vector3Property();
        readonly Property<string> _privateRewardAmountProperty = new Property<string>();

        public String TaskTitle
        {
            get
            { 
                return _privateTaskTitleProperty.GetValue();
            }
            set
            {
                _privateTaskTitleProperty.SetValue(value, false);
            }
        }

        public String TaskDes
        {
            get
            { 
                return _privateTaskDesProperty.GetValue();
            }
            set
            {
                _privateTaskDesProperty.SetValue(value, false);
            }
        }
        
        public Boolean IsNew
        {
            get
            { 
                return _privateIsNewProperty.GetValue();
            }
            set
            {
                _privateIsNewProperty.SetValue(value, false);
            }
        }

        public Boolean IsPassed
        {
            get
            { 
                return _privateIsPassedProperty.GetValue();
            }
            set
            {
                _privateIsPassedProperty.SetValue(value, false);
            }
        }

        public Boolean EnableAnim
        {
            get
            { 
                return _privateEnableAnimProperty.GetValue();
            }
            set
            {
                _privateEnableAnimProperty.SetValue(value, false);
            }
        }
	    
	    public String RewardIcon
        {
            get
            { 
                return _privateRewardIconProperty.GetValue();
            }
            set
            {
                _privateRewardIconProperty.SetValue(value, false);
            }
        }
        
        public UnityEngine.Vector3 RewardIconScale
        {
            get
            { 
                return _privateRewardIconScaleProperty.GetValue();
            }
            set
            {
                _privateRewardIconScaleProperty.SetValue(value, false);
            }
        }

        public String RewardAmount
        { 
            get
            { 
                return _privateRewardAmountProperty.GetValue();
            }
            set
            {
                _privateRewardAmountProperty.SetValue(value, false);
            }
        }
    }

    public class GameOver_NavalBattle : GameOver_Base {
        /// <summary>
        /// Rows are fetched by index through UIBindingHelper.GetItem, so rows from an earlier fill
        /// may be reused rather than rebuilt.
        /// </summary>
        readonly Collection<NavalBattleResultContext> _privateResultList = new Collection<NavalBattleResultContext>();
        /// <summary>
        /// Set only by UpdateResultList; PlayStar and OnTapBtn2 rely on it having run with a naval
        /// battle status.
        /// </summary>
        private NavalBattleLevelBean nbLevBean;
        private int missionID;
        private bool battleSatusIsVictor;

        public Collection<NavalBattleResultContext> ResultList
        {
            get
            {
                return _privateResultList;
            }
        }
        
        public override void OnCreate()
        {
            base.OnCreate();
            UpdateResultList();
        }

        private void UpdateResultList()
        {
            // If the status is not a naval battle status, nothing on the screen is filled, the
            // fields stay unset and no animation starts.
            var btStatus = BattleStatusMgr.BattleStatus as BattleStatus_NavalBattle;
            if (btStatus != null)
            {
                battleSatusIsVictor = btStatus.gameResult == GameResult.Win;
                
                Dictionary<string, object> battleResult = BattleStatusMgr.BattleResult;
                missionID = BattleContext.MissionIndex;
                
                // The step is compared with LevelCnt as the last level, and the next step is step
                // + 1. For example, with LevelCnt 3, a win on step 3 leaves button 2 empty, while
                // a win on step 2 labels it with step 3.
                int step = btStatus.mLev;
                NavalBattleBean navalBattleBean = CfgDataCollection.GetNavalBattleCfgData(true)
                                                                   .GetNavalBattleBean(missionID);
                nbLevBean = navalBattleBean.GetLevelBean(step);
                
                Title = battleSatusIsVictor ? LanguageManager.GetValue("Result_MissionComplete") : LanguageManager.GetValue("Result_MissionFailed");
                
                if (battleSatusIsVictor)
                {
                    TitleColor = WinColor;
                    if (step == navalBattleBean.LevelCnt)
                    {
                        Btn2Label = string.Empty;
                    }
                    else
                    {
                        Btn2Label = LanguageManager.GetAddColonValue("step",AppendPos.Rear) + (btStatus.mLev + 1);
                    }
                }
                else
                {
                    TitleColor = LoseColor;
                    Btn2Label = LanguageManager.GetValue("PlayAgain");
                }
          
                // With step 2 of 3, the subtitle ends with " 2/3" after the mission name and step
                // text.
                SubTitle =  LocalizeUtils.GetNavalBattleMissionName(missionID)
                            + LanguageManager.GetAddColonValue("step",AppendPos.Front)
                            +" "+ step + "/" + navalBattleBean.LevelCnt;
                
                // Both masks become lists of task codes, which are matched against the 1-based
                // subtask index i below; a missing mask key goes through TryGetInt.
                List<int> passTaskCodeList = NavalBattleProfile.CalcTaskFromMask(DataUtil.TryGetInt(battleResult, "passTaskMask"));
                List<int> newPassTaskCodeList = NavalBattleProfile.CalcTaskFromMask(DataUtil.TryGetInt(battleResult, "newPassTaskMask"));
                
                //更新 ResultList
                for (int i = 1; i <= nbLevBean.SubtaskCnt; i++)
                {
                    // The loop index is 1-based for config and mask lookups, so the row index is i
                    // - 1.
                    NavalBattleResultContext item = UIBindingHelper.GetItem(i-1, ResultList);
                    
                    string str = CfgDataCollection.GetNavalBattleDramaTxtCfgData(true)
                                                  .GetSubtaskTxt(missionID, step, i);
                    // The text must contain at least one '_': the part before the first one
                    // becomes the title and the next part becomes the description, and any later
                    // parts are not used.
                    String[] splitStr = str.Split('_');
                    
                    bool isThisTaskPassed = passTaskCodeList.Contains(i);
                    bool isThisNewTaskPassed = newPassTaskCodeList.Contains(i);
                    
                    item.IsPassed = isThisTaskPassed;
                    item.TaskTitle = splitStr[0];
                    item.TaskDes = splitStr[1];
                    
                    item.IsNew = isThisNewTaskPassed;
                    // Reward fields are written only for newly passed subtasks, so other rows keep
                    // whatever reward values they already held.
                    if (item.IsNew)
                    {
                        NavalBattleRewardBean rewardBean = CfgDataCollection.GetNavalBattleCfgData(true).GetNavalBattleRewardBean(missionID, step, i);
                        NavalBattleTaskReward reward = rewardBean.GetMajorReward();
                        item.RewardAmount = "+" + reward.rewardAmount;
                        // The scale defaults to one and is overridden for each known reward type;
                        // the default case leaves the icon unchanged.
                        item.RewardIconScale = Vector3.one;
                        switch (reward.rewardType)
                        {
                            case NavalBattleTaskRewardType.exp:
                                item.RewardIcon = UIDataUtils.GetExpIconName();
                                item.RewardIconScale = new Vector3(0.5f, 0.5f, 0.5f);
                                break;
                            case NavalBattleTaskRewardType.gold:
                                item.RewardIcon = "Icon_BigGold_Ingame";
                                item.RewardIconScale = new Vector3(0.35f, 0.35f, 0.35f);
                                break;
                            case NavalBattleTaskRewardType.powerCrystal:
                                item.RewardIcon = "Energy_crystal_Ingame";
                                item.RewardIconScale = new Vector3(0.4f, 0.4f, 0.4f);
                                break;
                            case NavalBattleTaskRewardType.powerFragment:
                                item.RewardIcon = "Energy_fragment_Ingame";
                                item.RewardIconScale = new Vector3(0.4f, 0.4f, 0.4f);
                                break;
                            case NavalBattleTaskRewardType.powerShard:
                                item.RewardIcon = "Energy_shard_Ingame";
                                item.RewardIconScale = new Vector3(0.4f, 0.4f, 0.4f);
                                break;
                            default:
                                break;
                        }
                    }
                }

                // Started after every row is filled, because PlayStar reads IsPassed from each
                // row.
                StartCoroutine(PlayStar());
                GameAnalysis.RecordAntiWarship(missionID, battleResult, battleSatusIsVictor);
            }
        }

        public override void OnTapBtn2()
        {
            // Does nothing while the fight finish page is still waiting.
            if (!MonoSingletonAC<FightFinishPageController>.Inst.IsWaitingPageFinish)
            {
                // The room is left before the status check, so a missing naval status still leaves
                // the room before returning.
                PhotonNetwork.LeaveRoom(true);
                var btStatus = BattleStatusMgr.BattleStatus as BattleStatus_NavalBattle;
                if (btStatus == null)
                {
                    return;
                }

                int curStep = btStatus.mLev;
                // A win moves to the next map and a loss replays the same one. For example, at
                // step 2 a win loads map 3 and a loss loads map 2.
                int mapIndex = battleSatusIsVictor ? curStep + 1 : curStep;

                BattleContext.GameMode = GameMode.LABS_NAVAL_BATTLE;
                BattleContext.TerrainName = CfgDataCollection.GetNavalBattleCfgData(true)
                                                             .GetTerrainName(missionID, mapIndex);
                BattleContext.MissionIndex = missionID;
                // The profile snapshot is taken before the offline battle is started with the
                // mission ID passed in the options.
                Singleton<UserProfile>.Inst.TakeSnapshot();
                PhotonHelper.OfflineMode(GameMode.LABS_NAVAL_BATTLE, BattleContext.TerrainName,
                                         new Dictionary<byte, object> {{153, missionID}}
                                        );

            }
        }

        /// <summary>
        /// Enables animation row by row, pausing 0.35 s after each one, so four subtasks take about
        /// 1.4 s in all.
        /// </summary>
        private IEnumerator PlayStar()
        {
            for (int i = 1; i <= nbLevBean.SubtaskCnt; ++i)
            {
                NavalBattleResultContext item = UIBindingHelper.GetItem(i-1, ResultList);
                // The flag is assigned both ways, so a reused row of an unpassed task has its
                // animation turned off.
                item.EnableAnim = item.IsPassed;
                Debug.Log(item.IsPassed);
                yield return Yielders.GetWaitForSecondsRealtime(0.35f);
            }
        }
    }
}
