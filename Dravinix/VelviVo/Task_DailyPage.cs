/*
 * Drives the daily task page: on creation it builds the score box and task item contexts from
 * profile and config data, and each time it is brought in it refreshes their progress and state,
 * listens for profile updates and polls for the daily refresh time. OnCreate must run first, since
 * the refresh methods only update items the init methods created. Once the page has appeared,
 * AutoMove scrolls to the first task whose state is 1.
 */
using System.Collections.Generic;
using UIBinding;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using DG.Tweening;

namespace VelviVo
{
    public class Task_DailyPage : AbstractPage
    {
        private readonly UIBinding.FloatProperty _privateScoreProgressProperty = 
            new UIBinding.FloatProperty();

        private readonly UIBinding.Property<string> _privateScoreStrProperty = 
            new UIBinding.Property<string>();

        private readonly UIBinding.Collection<ScoreBoxContext> _privateScoreBoxList =
            new UIBinding.Collection<ScoreBoxContext>();

        private readonly UIBinding.Collection<DailyTaskContext> _privateTaskList = 
            new UIBinding.Collection<DailyTaskContext>();

        public ScrollRect scroll;

        public RectTransform scoreProgressRect;
        /// <summary>
        /// Width each score box takes on the progress bar; GetDisplayScoreProgress leaves this much
        /// between fill segments.
        /// </summary>
        public float scoreBoxWidth = 140f;

        /// <summary>
        /// Set once a refresh request has been sent so UpdateIsStale asks only once; cleared on
        /// each OnBringIn.
        /// </summary>
        private bool isRefreshStale;
    
        public float ScoreProgress
        {
            get
            {
                return _privateScoreProgressProperty.GetValue();
            }
            set
            {
                _privateScoreProgressProperty.SetValue(value, false);
            }
        }
    
        public string ScoreStr
        {
            get
            {
                return _privateScoreStrProperty.GetValue();
            }
            set
            {
                _privateScoreStrProperty.SetValue(value, false);
            }
        }
    
        public UIBinding.Collection<ScoreBoxContext> ScoreBoxList
        {
            get
            {
                return _privateScoreBoxList;
            }
        }
    
        public UIBinding.Collection<DailyTaskContext> TaskList
        {
            get
            {
                return _privateTaskList;
            }
        }

        public override void OnCreate()
        {
            InitScoreBox();
            InitTaskList();
        }
    
        public override void OnBringIn()
        {
            if (scroll != null)
            {
                // 1 is the top in Unity's normalized vertical scroll position, so the list opens
                // at its first items.
                scroll.verticalNormalizedPosition = 1f;
            }
            // Refreshes right away so current data shows before any update message arrives;
            // OnDismiss removes the same listener.
            OnUserProfileUpdate();
            Messenger.AddListener("UserProfileUpdated", OnUserProfileUpdate);

            isRefreshStale = false;
            // Polls every 2 seconds, starting immediately.
            InvokeRepeating("UpdateIsStale", 0f, 2f);
        }

        public override void OnFinishBringIn()
        {
            MonoSingletonAC<Dravinix.Invoker>.Inst.InvokeDelayRealTime(AutoMove, 0.5f);
            base.OnFinishBringIn();
        }
        private void UpdateIsStale()
        {
            if (!isRefreshStale)
            {
                double expireTime = Dravinix.ProfileMgr.DailyTaskProfile.TimeToNextRefresh();
                // When the time to the next refresh is zero or below, the flag is set before the
                // request so later polls skip it until the page is brought in again.
                if (expireTime <= 0)
                {
                    isRefreshStale = true;
                    Client.Request("RefreshDailyTask");
                }
            }
        }

        private void OnUserProfileUpdate()
        {
            RefreshScoreBox();
            RefreshTaskList();
        }
    
        private void AutoMove()
        {
            // Stays 0 when no task has state 1, and index 0 is excluded below, so the list then is
            // not scrolled.
            int targetIdx = 0;

            int tn = TaskList.Count;

            for (int i = 0; i < tn; i++)
            {
                DailyTaskContext taskContext = TaskList.GetItem(i);
                if (taskContext.State == 1)
                {
                    targetIdx = i;
                    break;
                }
            }

            if (scroll != null && targetIdx > 0)
            {
                // Takes the content child at the same index as the task, so it depends on the
                // children being in TaskList order.
                RectTransform trans = scroll.content.GetChild(targetIdx).GetComponent<RectTransform>();
                scroll.Move2TargetPosition(trans, 0.5f, false, Vector2.zero, Ease.Linear);
            }
        }

        public override void OnDismiss()
        {
            Messenger.RemoveListener("UserProfileUpdated", OnUserProfileUpdate);
            base.OnDismiss();
        }

        private void InitScoreBox()
        {
            var scoreBoxRecordDetail = Dravinix.ProfileMgr.ScoreBoxProfile.GetAllScoreBox();
            
            int cnt = scoreBoxRecordDetail.Count;

            for (int i = 0; i < cnt; i++)
            {
                // Contexts match score box records by index; boxId and minScore are what
                // RefreshScoreBox later uses.
                ScoreBoxContext context = UIBindingHelper.GetItem(i, ScoreBoxList);
                Dravinix.ScoreBoxRecordDetail record = scoreBoxRecordDetail[i];
                context.boxId = record.id;

                Dravinix.ScoreBoxCfgDetail cfgDetail = Dravinix.CfgDataCollection.GetScoreBoxCfgData().GetScoreBoxCfgDetail(record.id);
                context.minScore = cfgDetail.score;

                context.BoxIcon = Dravinix.UIDataUtils.GetScoreBoxIcon(i);
            }
        }
    
        private void RefreshScoreBox()
        {
            // The score is clamped to 0..100, so e.g. 130 shows as 100/100.
            int score = Mathf.Clamp(Dravinix.ProfileMgr.ScoreBoxProfile.Score, 0, 100);

            ScoreProgress = GetDisplayScoreProgress(score / 100f, 5);
            ScoreStr = score + "/100";

            int cnt = ScoreBoxList.Count;

            for (int i = 0; i < cnt; i++)
            {
                var context = ScoreBoxList.GetItem(i);
                var record = Dravinix.ProfileMgr.ScoreBoxProfile.GetScoreBoxWithId(context.boxId);

                // State 0 means the record is missing or the score is below minScore; at or above
                // minScore it is 2 when the record's recieve value is positive, otherwise 1.
                int state = 0;

                if (record != null)
                {
                    bool canReceived = false;
                    if (score >= context.minScore)
                    {
                        canReceived = record.recieve > 0;
                        state = canReceived ? 2 : 1;
                    }

                    // With no record the box keeps its previous background, yet its State still
                    // becomes 0.
                    context.BgIcon = Dravinix.UIDataUtils.GetScoreBgIcon(state);
                }

                context.State = state;
            }
        }

        /// <summary>
        /// 计算进度条修正后的进度值
        /// </summary>
        /// <param name="realProgress">实际进度值</param>
        /// <param name="segmentCnt">进度条分段数量</param>
        private float GetDisplayScoreProgress(float realProgress, int segmentCnt)
        {
            // Without a progress rect, or when the rect is no wider than five box widths, the real
            // progress is returned unchanged.
            if (scoreProgressRect != null)
            {
                float width = scoreProgressRect.rect.width;

                if (width <= 5 * scoreBoxWidth)
                {
                    return realProgress;
                }

                // The width holds segmentCnt fill segments, one box width between consecutive ones
                // and half a box at the end. With width 1000, box 140 and 5 segments, segmentWidth
                // is (1000 - 4.5 * 140) / 5 = 74 and realTotalSegmentWidth is 370.
                float segmentWidth = (width + (0.5f - segmentCnt) * scoreBoxWidth) / segmentCnt;
                float displayProgress = 0f;
                float realTotalSegmentWidth = segmentCnt * segmentWidth;
                float realSegmentProgress = 1.0f / segmentCnt;
                for (int i = 0; i < segmentCnt; i++)
                {
                    // The first segment whose upper bound covers realProgress is used: full
                    // segments and boxes before it plus the part within it. With the numbers
                    // above, 0.5 falls in segment 2, giving (74 + 140) * 2 + (0.5 - 0.4) * 370 =
                    // 465, so 0.465 is returned; 1.0 gives 930, or 0.93.
                    if (realProgress <= realSegmentProgress * (i+1))
                    {
                        displayProgress = (segmentWidth + scoreBoxWidth) * i + (realProgress - realSegmentProgress * i) * realTotalSegmentWidth;
                        break;
                    }
                }

                return Mathf.Clamp01(displayProgress / width);
            }

            return realProgress;
        }
    
        private void InitTaskList()
        {
            // Reads daily task records with ids 1 to 10; a missing record is skipped before any
            // item is fetched for its index.
            int cnt = 10;

            for (int i = 0; i < cnt; i++)
            {
                var record = Dravinix.ProfileMgr.DailyTaskProfile.GetDailyTaskRecordDetail(i+1);
                if (record == null)
                {
                    continue;
                }
        
                DailyTaskContext context = UIBindingHelper.GetItem(i, TaskList);

                context.taskId = record.id;

                var cfgDetail = Dravinix.CfgDataCollection.GetDailyTaskCfgData().GetDailyTaskCfgDetail(record.id);
                context.TaskIcon = Dravinix.UIDataUtils.IconId2Name(cfgDetail.iconId);
                context.TaskName = Dravinix.LocalizeUtils.GetTaskName(record.id);

                // For task types 207 and 257 the target amount in the description is divided by 60
                // and floored, e.g. 150 becomes 2.
                if (cfgDetail.taskType == 207 || cfgDetail.taskType == 257)
                {
                    context.TaskDes = Dravinix.LocalizeUtils.GetTaskDes(record.id, Mathf.FloorToInt(cfgDetail.targetAmount / 60f));
                }
                else
                {
                    context.TaskDes = Dravinix.LocalizeUtils.GetTaskDes(record.id, cfgDetail.targetAmount);
                }

                List<Dravinix.Reward> rewards = Dravinix.CfgDataUtils.ParseReward(cfgDetail.reward);

                if (rewards == null)
                {
                    rewards = new List<Dravinix.Reward>();
                }

                // A liveness entry worth the task's config score is appended after the parsed
                // rewards, so each task lists at least one reward.
                Dravinix.Reward livenessReward = new Dravinix.Reward();
                livenessReward.id = "liveness";
                livenessReward.amt = cfgDetail.score;
                rewards.Add(livenessReward);

                int rewardCnt = rewards.Count;

                // Euler and scale are passed by ref and live outside the loop, so what
                // GetRewardIcon leaves in them carries into the next reward; the liveness branch
                // resets them.
                Vector3 defaultEuler = Vector3.zero;
                Vector3 defaultScale = Vector3.one;

                for (int j = 0; j < rewardCnt; j++)
                {
                    RewardContext rewardContext = UIBindingHelper.GetItem(j, context.RewardList);
                    Dravinix.Reward reward = rewards[j];

                    if (reward.id == "liveness")
                    {
                        rewardContext.RewardIcon = "Icon_Activity";
                        defaultEuler = Vector3.zero;
                        defaultScale = Vector3.one;
                    }
                    else
                    {
                        rewardContext.RewardIcon = Dravinix.UIDataUtils.GetRewardIcon(reward.id, ref defaultEuler, ref defaultScale);
                    }
                    rewardContext.RewardVal = "x" + reward.amt;
                    rewardContext.IconScale = defaultScale;
                    rewardContext.IconEuler = defaultEuler;
                }

                PageHepler.RemoveMoreoutItem(rewardCnt, context.RewardList);

                // Only the item at the last index, for task id 10, is marked rare.
                context.IsRare = i == cnt - 1;
            }
        }

        private void RefreshTaskList()
        {
        
            int tn = TaskList.Count;

            for (int i = 0; i < tn; i++)
            {
                DailyTaskContext context = TaskList.GetItem(i);
                var record = Dravinix.ProfileMgr.DailyTaskProfile.GetDailyTaskRecordDetail(i+1);
                if (record == null)
                {
                    continue;
                }
                var cfgDetail = Dravinix.CfgDataCollection.GetDailyTaskCfgData().GetDailyTaskCfgDetail(record.id);
                // Progress is capped at the target, so e.g. 12 of 10 shows as 10/10.
                int progress = Mathf.Min(record.current, cfgDetail.targetAmount);
                if (cfgDetail.taskType == 207 || cfgDetail.taskType == 257)
                {
                    // Both amounts go through integer division by 60 before the cast, so e.g. 150
                    // of 600 shows as 2/10.
                    context.ProgressStr = Mathf.FloorToInt((float)(progress / 60)) + "/" + Mathf.FloorToInt((float)(cfgDetail.targetAmount / 60));
                }
                else
                {
                    context.ProgressStr = progress + "/" + cfgDetail.targetAmount;
                }
                // AutoMove looks for the items whose state set here is 1.
                context.State = (int)record.GetTaskState();
            }
        }
    }
}
