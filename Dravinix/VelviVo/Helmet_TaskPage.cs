/*
 * A page shows a player's score-based level and the list of scored tasks for one selected week,
 * and a row context lets each task be opened or claimed. OnBringIn computes the level and resets
 * the view to the week at server time, then RefreshList fills the task rows for WeekIndex and
 * subscribes to profile updates. The previous and next week taps move WeekIndex between 1 and the
 * current week and rebuild the rows. A profile update recomputes the level and re-derives each
 * existing row's state code through GetTaskState. Rows in state 2 can be claimed and are scrolled
 * to, and the scores of rows in state 3 are summed into the received-score text.
 */
using GameFramework;
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;
using UIBinding;
using UIMark;

namespace VelviVo
{
    public class Helmet_TaskPage : AbstractPage
    {
        /// <summary>
        /// Optional: when it is null, RefreshList skips the scroll reset and the focus coroutine
        /// skips the scroll move.
        /// </summary>
        public ScrollRect scroll;

        #region UIBinding properties
        /// <summary>
        /// Binding backing stores, all created in the constructor; the public properties below only
        /// forward to GetValue and SetValue.
        /// </summary>
        private readonly IntProperty _privateHelmetLevelProperty;

        private readonly Property<string> _privateProgressStrProperty;

        private readonly Property<string> _privateScoreProgressStrProperty;

        private readonly FloatProperty _privateLevProgressProperty;

        private readonly IntProperty _privateWeekIndexProperty;

        private readonly Property<string> _privateWeekStrProperty;

        private readonly BoolProperty _privatePreHasRewardProperty;

        private readonly BoolProperty _privateNextHasRewardProperty;

        /// <summary>
        /// Rows are reused by index in RefreshList and rewritten for each selected week.
        /// </summary>
        private readonly Collection<HelmetTaskContext> _privateTaskList;


        public int HelmetLevel
        {
            get
            {
                return _privateHelmetLevelProperty.GetValue();
            }
            set
            {
                _privateHelmetLevelProperty.SetValue(value, false);
            }
        }

        public string ProgressStr
        {
            get
            {
                return _privateProgressStrProperty.GetValue();
            }
            set
            {
                _privateProgressStrProperty.SetValue(value, false);
            }
        }

        public string ScoreProgressStr
        {
            get
            {
                return _privateScoreProgressStrProperty.GetValue();
            }
            set
            {
                _privateScoreProgressStrProperty.SetValue(value, false);
            }
        }

        public float LevProgress
        {
            get
            {
                return _privateLevProgressProperty.GetValue();
            }
            set
            {
                _privateLevProgressProperty.SetValue(value, false);
            }
        }

        public int WeekIndex
        {
            get
            {
                return _privateWeekIndexProperty.GetValue();
            }
            set
            {
                _privateWeekIndexProperty.SetValue(value, false);
            }
        }

        public string WeekStr
        {
            get
            {
                return _privateWeekStrProperty.GetValue();
            }
            set
            {
                _privateWeekStrProperty.SetValue(value, false);
            }
        }

        public bool PreHasReward
        {
            get
            {
                return _privatePreHasRewardProperty.GetValue();
            }
            set
            {
                _privatePreHasRewardProperty.SetValue(value, false);
            }
        }

        public bool NextHasReward
        {
            get
            {
                return _privateNextHasRewardProperty.GetValue();
            }
            set
            {
                _privateNextHasRewardProperty.SetValue(value, false);
            }
        }

        public Collection<HelmetTaskContext> TaskList
        {
            get
            {
                return _privateTaskList;
            }
        }
        #endregion

        /// <summary>
        /// Upper bound for week navigation, taken from the config's MaxLevel each time the base
        /// info or the profile is refreshed.
        /// </summary>
        private int maxWeekIndex;
        /// <summary>
        /// Weeks are numbered from 1, so OnTapPreWeek stops here.
        /// </summary>
        private const int minWeekIndex = 1;
        /// <summary>
        /// Week at server time. OnTapNextWeek refuses to go past it, and the week label shows
        /// "CurrentWeek" only when WeekIndex equals it.
        /// </summary>
        private int currentWeekIndex;
        public Helmet_TaskPage()
        {
            this._privateHelmetLevelProperty = new UIBinding.IntProperty();
            this._privateProgressStrProperty = new UIBinding.Property<string>();
            this._privateScoreProgressStrProperty = new UIBinding.Property<string>();
            this._privateLevProgressProperty = new UIBinding.FloatProperty();
            this._privateWeekIndexProperty = new UIBinding.IntProperty();
            this._privateWeekStrProperty = new UIBinding.Property<string>();
            this._privatePreHasRewardProperty = new UIBinding.BoolProperty();
            this._privateNextHasRewardProperty = new UIBinding.BoolProperty();
            this._privateTaskList = new UIBinding.Collection<HelmetTaskContext>();
        }

        public override void OnCreate()
        {
        }

        /// <summary>
        /// RefreshBaseInfo must run first because it sets WeekIndex, which RefreshList reads to
        /// choose the week's tasks. Each bring-in therefore returns to the current week.
        /// </summary>
        public override void OnBringIn()
        {
            RefreshBaseInfo();
            RefreshList();
            Messenger.AddListener("UserProfileUpdated", OnUserProfileUpdate);
        }

        /// <summary>
        /// Removes the listener that OnBringIn added, so a dismissed page no longer recomputes on
        /// profile changes.
        /// </summary>
        public override void OnDismiss()
        {
            Messenger.RemoveListener("UserProfileUpdated", OnUserProfileUpdate);
            base.OnDismiss();
        }

        /// <summary>
        /// Both flags are queried for the displayed WeekIndex; the only difference is the boolean
        /// argument, true for the previous-side flag and false for the next-side flag.
        /// </summary>
        private void RefreshMark()
        {
            PreHasReward = MarkManager.Inst.MarkVisible_HelmetTaskExceptMe(this.WeekIndex, true);
            NextHasReward = MarkManager.Inst.MarkVisible_HelmetTaskExceptMe(this.WeekIndex, false);
        }

        /// <summary>
        /// Repeats the level calculation from RefreshBaseInfo but keeps WeekIndex and WeekStr, so
        /// the viewed week stays put. It updates only each existing row's state and the score
        /// total, not its texts or progress strings.
        /// </summary>
        private void OnUserProfileUpdate()
        {
            var goldenHelmetCfg = Dravinix.CfgDataCollection.GetGoldenHelmetCfgData(true);

            maxWeekIndex = goldenHelmetCfg.MaxLevel;

            int score = Dravinix.ProfileMgr.GoldenHelmetProfile.GetCurrentScore();
            HelmetLevel = goldenHelmetCfg.GetLevel(score);
            // At or above the top level, the text becomes the localized "Max" and the bar is full.
            if (HelmetLevel >= goldenHelmetCfg.MaxLevel)
            {
                ProgressStr = LanguageManager.GetValue("Max");
                LevProgress = 1f;
            }
            else
            {
                // Progress is shown relative to the current level's floor; for example, with score
                // 130, minScore 100 and needNum 50, the text is "30/50".
                var minScore = goldenHelmetCfg.GetMinScore(HelmetLevel);
                var needNum = goldenHelmetCfg.GetLevelUpNeedScore(HelmetLevel);
                ProgressStr = (score - minScore) + "/" + needNum;
                LevProgress = goldenHelmetCfg.CalcLevelProgress(score);
            }

            // The totals cover only the rows now in TaskList, which are the viewed week's tasks.
            int totalScore = 0;
            int totalRecieveScore = 0;

            currentWeekIndex = goldenHelmetCfg.GetWeekIdxAtGivenTime(TimeManager.Inst.ServerTimestamp);
            for (int i = 0, iMax = TaskList.Count; i < iMax; i++)
            {
                var taskItem = TaskList.GetItem(i);
                totalScore += taskItem.TaskScore;
                taskItem.TaskState = GetTaskState(taskItem);
                if (taskItem.TaskState == 3)
                {
                    totalRecieveScore += taskItem.TaskScore;
                }
            }
            ScoreProgressStr = totalRecieveScore + "/" + totalScore;
        }
        /// <summary>
        /// Maps a row to a state code. A non-silver task while ticket is 0 or less gives 0, or 4 if
        /// expired, before progress is even read. Otherwise a negative profile amount gives 3, and
        /// an amount at or above the row's target gives 2. Anything less gives 1, or 4 if expired.
        /// The row's taskId, targetAmt and IsSilver must already be set.
        /// </summary>
        private int GetTaskState(HelmetTaskContext model)
        {
            var ticket = Dravinix.ProfileMgr.GoldenHelmetProfile.GetTicket();
            // When GoldenHelmetPage.helmetExpire is set, the codes 0 and 1 both become 4, while 2
            // and 3 are kept.
            if (GoldenHelmetPage.helmetExpire)
            {
                if (ticket <= 0 && !model.IsSilver)
                {
                    return 4;
                }
                var targetAmt = Dravinix.ProfileMgr.GoldenHelmetProfile.GetTaskTargetAmount(model.taskId);
                if (targetAmt < 0)
                {
                    return 3;
                }
                else
                {
                    if (targetAmt >= model.targetAmt)
                    {
                        return 2;
                    }
                    else
                    {
                        return 4;
                    }
                }
            }
            else
            {
                if (ticket <= 0 && !model.IsSilver)
                {
                    return 0;
                }
                var targetAmt = Dravinix.ProfileMgr.GoldenHelmetProfile.GetTaskTargetAmount(model.taskId);
                if (targetAmt < 0)
                {
                    return 3;
                }
                else
                {
                    if (targetAmt >= model.targetAmt)
                    {
                        return 2;
                    }
                    else
                    {
                        return 1;
                    }
                }
            }
        }
        /// <summary>
        /// Besides the level texts, this sets both WeekIndex and currentWeekIndex to the week at
        /// server time and labels it as the current week.
        /// </summary>
        private void RefreshBaseInfo()
        {
            var goldenHelmetCfg = Dravinix.CfgDataCollection.GetGoldenHelmetCfgData(true);

            maxWeekIndex = goldenHelmetCfg.MaxLevel;

            int score = Dravinix.ProfileMgr.GoldenHelmetProfile.GetCurrentScore();
            HelmetLevel = goldenHelmetCfg.GetLevel(score);
            if (HelmetLevel >= goldenHelmetCfg.MaxLevel)
            {
                ProgressStr = LanguageManager.GetValue("Max");
                LevProgress = 1f;
            }
            else
            {
                var minScore = goldenHelmetCfg.GetMinScore(HelmetLevel);
                var needNum = goldenHelmetCfg.GetLevelUpNeedScore(HelmetLevel);
                ProgressStr = (score - minScore) + "/" + needNum;
                LevProgress = goldenHelmetCfg.CalcLevelProgress(score);
            }
            var time = TimeManager.Inst.ServerTimestamp;
            this.WeekIndex = goldenHelmetCfg.GetWeekIdxAtGivenTime(time);
            currentWeekIndex = this.WeekIndex;
            this.WeekStr = LanguageManager.GetValue("CurrentWeek");
        }

        /// <summary>
        /// Rebuilds the rows for WeekIndex. It writes each config task into the row at the same
        /// index, sums all task scores into the total and sums the scores of state-3 rows into the
        /// received count.
        /// </summary>
        private void RefreshList()
        {
            if (scroll != null)
            {
                // A value of 1 puts a ScrollRect at its top, so each rebuild starts from the first
                // row.
                scroll.verticalNormalizedPosition = 1;
            }
            int scoreTotal = 0;
            int scoreCur = 0;
            var goldenHelmetCfg = Dravinix.CfgDataCollection.GetGoldenHelmetCfgData(true);
            var offerList = goldenHelmetCfg.GetTaskListWithWeekIdx(WeekIndex);
            var offerCount = offerList.Count;
            for (int i = 0; i < offerCount; ++i)
            {
                var offer = offerList[i];
                // Rows are fetched by index from TaskList. The same row objects are overwritten
                // when the week changes.
                var offerItem = UIBindingHelper.GetItem<HelmetTaskContext>(i, TaskList);
                offerItem.taskId = offer.id;
                offerItem.uiId = offer.uiId;
                offerItem.weekIndex = this.WeekIndex;
                offerItem.targetAmt = offer.targetAmount;
                // Silver rows skip the ticket check in GetTaskState.
                offerItem.IsSilver = offer.cond == 0;// 确认免费的条件
                offerItem.TaskName = Dravinix.LocalizeUtils.GetHelmetTaskName(offer.id);
                offerItem.TaskScore = offer.score;
                scoreTotal += offer.score;
                // A negative profile amount is shown as the full target, and larger amounts are
                // capped to the target. For example, a target of 5 gives "5/5" whether the profile
                // returns -1 or 7.
                var targetAmt = Dravinix.ProfileMgr.GoldenHelmetProfile.GetTaskTargetAmount(offer.id);
                if (targetAmt < 0)
                {
                    targetAmt = offer.targetAmount;
                }
                targetAmt = Mathf.Min(targetAmt, offer.targetAmount);
                // For time-type targets, both amounts are shown in whole units of 3600 (type 257
                // with extra 101) or of 60 (other listed types), not raw. For example, 5400 of
                // 7200 with a divisor of 3600 shows "1/2".
                if (TaskType_SpecialTime.Contains(offer.targetType))
                {
                    if (offer.targetType == 257&& offer.targetExtra==101)
                    {
                        offerItem.TaskDes = Dravinix.LocalizeUtils.GetHelmetTaskDes(offer.id, new object[] { Mathf.FloorToInt(offer.targetAmount / 3600) });
                        offerItem.ProgressStr = Mathf.FloorToInt(targetAmt / 3600) + "/" + Mathf.FloorToInt(offer.targetAmount / 3600);
                    }
                    else
                    {
                        offerItem.TaskDes = Dravinix.LocalizeUtils.GetHelmetTaskDes(offer.id, new object[] { Mathf.FloorToInt(offer.targetAmount / 60) });
                        offerItem.ProgressStr = Mathf.FloorToInt(targetAmt / 60) + "/" + Mathf.FloorToInt(offer.targetAmount / 60);
                    }
                }
                else
                {
                    offerItem.TaskDes = Dravinix.LocalizeUtils.GetHelmetTaskDes(offer.id, new object[] { offer.targetAmount });
                    offerItem.ProgressStr = targetAmt + "/" + offer.targetAmount;
                }
                // This runs after taskId, targetAmt and IsSilver are set on the row, because
                // GetTaskState reads them.
                offerItem.TaskState = GetTaskState(offerItem);
                if (offerItem.TaskState == 3)
                {
                    scoreCur += offerItem.TaskScore;
                }
            }
            // Called with the number of tasks just written, after the loop has filled rows 0 to
            // offerCount - 1.
            PageHepler.RemoveMoreoutItem(offerCount, TaskList);
            ScoreProgressStr = scoreCur + "/" + scoreTotal;
            // The coroutine reads TaskState values, so it starts only after every row's state is
            // set.
            StartCoroutine(FoucsFirstCanRecieve());
            RefreshMark();
        }

        /// <summary>
        /// Does nothing at week 1. Otherwise it steps back one week, clamps to 1..maxWeekIndex and
        /// relabels as "Week" with the number, or as "CurrentWeek" when it lands on the current
        /// week.
        /// </summary>
        public void OnTapPreWeek()
        {
            if (WeekIndex == minWeekIndex)
            {
                return;
            }
            // The pre-decrement already writes the bound WeekIndex, and the clamped value is then
            // written again.
            var idx = --WeekIndex;
            WeekIndex = Mathf.Clamp(idx, minWeekIndex, maxWeekIndex);
            WeekStr = WeekIndex != currentWeekIndex ? LanguageManager.GetValue("Week", WeekIndex) : LanguageManager.GetValue("CurrentWeek");
            RefreshList();
        }

        /// <summary>
        /// Returns silently at maxWeekIndex, and shows a "NotOpenYet" warning when already at or
        /// past the current week. So only weeks up to currentWeekIndex can be viewed.
        /// </summary>
        public void OnTapNextWeek()
        {
            if (WeekIndex == maxWeekIndex)
            {
                return;
            }
            if (WeekIndex >= currentWeekIndex)
            {
                TipsMar.Inst.Create("NotOpenYet", TipsType.Warning);
                return;
            }
            var idx = ++WeekIndex;
            WeekIndex = Mathf.Clamp(idx, minWeekIndex, maxWeekIndex);
            WeekStr = WeekIndex != currentWeekIndex ? LanguageManager.GetValue("Week", WeekIndex) : LanguageManager.GetValue("CurrentWeek");
            RefreshList();
        }

        /// <summary>
        /// After a 0.5 s wait, scrolls to the first row in state 2, or to row 0 when none is in
        /// that state. The scroll content's child order must match TaskList indices for the target
        /// to be correct.
        /// </summary>
        IEnumerator FoucsFirstCanRecieve()
        {
            yield return Yielders.GetWaitForSeconds(0.5f);
            var tarIdx = 0;
            for (int i = 0; i < TaskList.Count; i++)
            {
 
                if (TaskList.GetItem(i).TaskState == 2)
                {
                    tarIdx = i;
                    break;
                }
            }
            if (scroll != null)
            {
                var tarRectTransfrom = scroll.content.GetChild(tarIdx).GetComponent<RectTransform>();
                scroll.Move2TargetPosition(tarRectTransfrom, 0.2f, false);
            }
        }
        /// <summary>
        /// Target types whose amounts RefreshList divides down before display.
        /// </summary>
        private static List<int> TaskType_SpecialTime = new List<int>() { 205, 206, 207, 208, 257 };
    }


    /// <summary>
    /// Binding context for one task row. The plain fields are filled by RefreshList and read by
    /// GetTaskState and the tap handlers.
    /// </summary>
    public class HelmetTaskContext : ItemContext
    {
        #region UIBinding properties
        private readonly Property<string> _privateTaskNameProperty;

        private readonly Property<string> _privateTaskDesProperty;

        private readonly IntProperty _privateTaskScoreProperty;

        private readonly Property<string> _privateProgressStrProperty;

        private readonly IntProperty _privateTaskStateProperty;

        private readonly BoolProperty _privateIsSilverProperty;

        public string TaskName
        {
            get
            {
                return _privateTaskNameProperty.GetValue();
            }
            set
            {
                _privateTaskNameProperty.SetValue(value, false);
            }
        }

        public string TaskDes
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

        public int TaskScore
        {
            get
            {
                return _privateTaskScoreProperty.GetValue();
            }
            set
            {
                _privateTaskScoreProperty.SetValue(value, false);
            }
        }

        public string ProgressStr
        {
            get
            {
                return _privateProgressStrProperty.GetValue();
            }
            set
            {
                _privateProgressStrProperty.SetValue(value, false);
            }
        }

        public int TaskState
        {
            get
            {
                return _privateTaskStateProperty.GetValue();
            }
            set
            {
                _privateTaskStateProperty.SetValue(value, false);
            }
        }

        public bool IsSilver
        {
            get
            {
                return _privateIsSilverProperty.GetValue();
            }
            set
            {
                _privateIsSilverProperty.SetValue(value, false);
            }
        }
        #endregion
        public int taskId;
        public int targetAmt;
        public int weekIndex;
        public int uiId;
        public HelmetTaskContext()
        {
            this._privateTaskNameProperty = new UIBinding.Property<string>();
            this._privateTaskDesProperty = new UIBinding.Property<string>();
            this._privateTaskScoreProperty = new UIBinding.IntProperty();
            this._privateProgressStrProperty = new UIBinding.Property<string>();
            this._privateTaskStateProperty = new UIBinding.IntProperty();
            this._privateIsSilverProperty = new UIBinding.BoolProperty();
        }

        /// <summary>
        /// Recomputes the server week on each tap rather than trusting the page. A task from a
        /// later week gives a "NotOpenYet" warning, and otherwise the player is sent to the page
        /// given by uiId.
        /// </summary>
        public void OnTapGo()
        {
            var curWeekIdx = Dravinix.CfgDataCollection.GetGoldenHelmetCfgData(true).GetWeekIdxAtGivenTime(TimeManager.Inst.ServerTimestamp);
            if (curWeekIdx < this.weekIndex)
            {
                TipsMar.Inst.Create("NotOpenYet", TipsType.Warning);
                return;
            }
            PageHepler.RedircetToPage(uiId);
        }

        /// <summary>
        /// Claims only in state 2, and nothing here changes TaskState. The page recomputes row
        /// states in OnUserProfileUpdate.
        /// </summary>
        public void OnTapReceive()
        {
            if (TaskState == 2)
            {
                Dravinix.ProfileMgr.GoldenHelmetProfile.ReceiveGoldenHelmetTaskScore(taskId);
            }
        }

    }
    /// <summary>
    /// Binding context for a tab button holding its label, active flag and mark flag, each created
    /// in the constructor.
    /// </summary>
    public class CommonTabBtnContext : ItemContext
    {
        #region UIBinding properties
        private readonly Property<string> _privateBtnNameProperty;

        private readonly BoolProperty _privateBtnActiveProperty;

        private readonly BoolProperty _privateMarkVisibleProperty;

        public string BtnName
        {
            get
            {
                return _privateBtnNameProperty.GetValue();
            }
            set
            {
                _privateBtnNameProperty.SetValue(value, false);
            }
        }

        public bool BtnActive
        {
            get
            {
                return _privateBtnActiveProperty.GetValue();
            }
            set
            {
                _privateBtnActiveProperty.SetValue(value, false);
            }
        }

        public bool MarkVisible
        {
            get
            {
                return _privateMarkVisibleProperty.GetValue();
            }
            set
            {
                _privateMarkVisibleProperty.SetValue(value, false);
            }
        }
        #endregion
        public CommonTabBtnContext()
        {
            this._privateBtnNameProperty = new UIBinding.Property<string>();
            this._privateBtnActiveProperty = new UIBinding.BoolProperty();
            this._privateMarkVisibleProperty = new UIBinding.BoolProperty();
        }
    }


}
