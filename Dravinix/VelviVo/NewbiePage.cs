/*
 * Drives a seven-day newcomer event page made of seven day buttons, the task list for the selected
 * day, a bottom row of cumulative chest rewards and a countdown. OnBringIn builds the day buttons
 * and locks those past the player's registered day count. It then selects the current day, which
 * fills the task list through RefreshItem and scrolls to the first claimable task. The ProfileMgr
 * newbie record is the shared source for progress, states and expiry. A profile-update message or
 * expiry during display runs RefreshItems, which redraws tasks, chests and red dots together, and
 * OnDismiss removes the listener, event hook and timer that OnBringIn set up.
 */
using UIBinding;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using GF = GameFramework;


namespace VelviVo
{
    using Dravinix;
    using Messegers = Messenger;
    public class NewbiePage : AbstractPage<NewbieModel>
    {

        /// <summary>
        /// Day button currently highlighted; it is set only by an accepted click and read by
        /// RefreshItems, so a click must happen before any refresh.
        /// </summary>
        private HappyBtn mHappyBtn;

        /// <summary>
        /// Days since registration as last read in SetLeftBtn; OnBringIn caps it at 6 to pick the
        /// initial button index.
        /// </summary>
        private int mBtnCurrent;
        /// <summary>
        /// Per-task states of the shown day in row order, rebuilt by each RefreshItem;
        /// MoveToCanReceive searches it to choose the scroll position.
        /// </summary>
        private List<RewardTaskState> mState = new List<RewardTaskState>();
        /// <summary>
        /// Sprite name prefix for every chest except the last; RefreshBottomItem appends the
        /// one-based box number, e.g. the third chest gets 7days_Chest_3.
        /// </summary>
        private const string mBoxName = "7days_Chest_";


        public ScrollRect mScroll;

        public RectTransform scoreProgressRect;//进度条位置信息
        /// <summary>
        /// Also sets the threshold in GetDisplayScoreProgress: a bar no wider than five boxes shows
        /// raw progress.
        /// </summary>
        public float scoreBoxWidth = 140;//宝箱宽度

        

        public override void OnCreate()
        {
          

        }


        public override void OnBringIn()
        {
            //注册回调

            Messenger.AddListener("UserProfileUpdated", RefreshItems);


            SetLeftBtn();

            StandardModel.LeftBtnList.OnItemSelect += BtnList_Click;

      
            // Selects today's button, or the last one once seven or more days have passed; this
            // also sets mHappyBtn, which RefreshItems relies on.
            BtnList_Click(StandardModel.LeftBtnList.GetItem(mBtnCurrent >= 7 ? 6 : mBtnCurrent));
            RefreshBottomItem();
            // Shows the event period from the registration time over the configured duration.
            var dayTime = ProfileUtils.MakeTimePeriod(ProfileMgr.NewbieRecord.RegisterTime, CfgDataCollection.GetNewbieCarnivalCfgData(true).Duration);
            StandardModel.Info = LanguageManager.GetAddColonValue("ActivityTimeInfo", AppendPos.Rear) + dayTime;

            // Only a running event gets the countdown; InvokeRepeating calls RefreshTimeInfo at
            // once and then every second until expiry or OnDismiss cancels it.
            if (!ProfileMgr.NewbieRecord.IsOutOfDate())
            {

                InvokeRepeating("RefreshTimeInfo", 0, 1f);

            }
            else
            {
                StandardModel.TimeInfo = LanguageManager.GetValue("ActivityEnds");
                StandardModel.IsTimeOut = false;
            }


            // Runs after SetLeftBtn so the masked days are already known and stay unmarked.
            RefreshMark();



        }

        public override void OnDismiss()
        {
            Messenger.RemoveListener("UserProfileUpdated", RefreshItems);
            StandardModel.LeftBtnList.OnItemSelect -= BtnList_Click;
            CancelInvoke("RefreshTimeInfo");

            // When the main page is active, it is asked to run WelcomeNewPlane after this page
            // closes.
            if (PageMgr.IsPageActice("MainPage"))
            {
                var mainPage = PageMgr.GetPage("MainPage") as MainPage;
                mainPage.WelcomeNewPlane();
            }
        }




        /// <summary>
        /// 左侧按钮刷新
        /// </summary>
        private void SetLeftBtn()
        {


            for (int i = 0; i < 7; i++)
            {
                var btn = UIBindingHelper.GetItem<HappyBtn>(i, StandardModel.LeftBtnList);
                btn.mIndex = i + 1;
                btn.BtnName = (i + 1).GetNumberWithChinese();
                mBtnCurrent = ProfileMgr.NewbieRecord.GetDaysAfterRegister();

                // Button i stands for day i+1; e.g. with mBtnCurrent 2, buttons 0 to 2 stay open
                // and 3 to 6 are masked.
                btn.BtnMask = i > mBtnCurrent;


            }


        }

       

        private void RefreshTimeInfo()
        {
            // On the first tick past expiry the timer stops and the task list is redrawn, so
            // unfinished rows switch to the expired button text and gray image.
            if (ProfileMgr.NewbieRecord.IsOutOfDate())
            {
                StandardModel.TimeInfo = LanguageManager.GetValue("ActivityEnds");
                CancelInvoke("RefreshTimeInfo");
                StandardModel.IsTimeOut = false;
                OutdateWhileDisplay();
            }
            else
            {
                // Remaining seconds are measured against server time, not device time.
                var secondes = ProfileMgr.NewbieRecord.OutDateTime - TimeManager.Inst.ServerTimestamp;
                StandardModel.TimeInfo = secondes.FormatTimeForPvpBounds(TimeFormatter.TimeUnitType.t1);
                StandardModel.IsTimeOut = true;
            }
        }





        /// <summary>
        /// 在活动展示过程中,活动过期的处理
        /// </summary>
        private void OutdateWhileDisplay()
        {
            RefreshItems();
        }


        /// <summary>
        /// 刷新每个左侧按钮的小红点
        /// </summary>
        private void RefreshMark()
        {

            // Covers the seven day buttons; masked days are forced off, open days light up when
            // any task is ready to claim.
            for (int i = 0; i < 7; i++)
            {
                var btn = StandardModel.LeftBtnList.GetItem(i);


                if (btn.BtnMask)
                {
                    btn.MarkVisible = false;
                    continue;
                }
                else
                {
                    btn.MarkVisible = false;
                    var newbieTaskList = CfgDataCollection.GetNewbieCarnivalCfgData(true).GetNewbieTaskList(btn.mIndex);

                    for (int j = 0, n = newbieTaskList.Count; j < n; j++)
                    {



                        int mProgress = ProfileMgr.NewbieRecord.GetTaskProgress(newbieTaskList[j].combineId);

                        // Received tasks store negative progress (see RefreshItem), so only tasks
                        // that reached their target and are still unclaimed light the dot.
                        if (mProgress >= newbieTaskList[j].targetAmount)
                        {
                            btn.MarkVisible = true;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 点击左侧按钮
        /// </summary>
        /// <param name="pBtn"></param>
        private void BtnList_Click(ItemContext pBtn)
        {
            var btn = pBtn as HappyBtn;

            // Anything that is not a HappyBtn, or a locked day, is refused: a locked day shows a
            // warning with its one-based position and the selection is cleared.
            if (btn == null || btn.BtnMask)
            {
                if (btn != null)
                    MonoSingleton<TipsMar>.Inst.Create(LanguageManager.GetValue("SignTip", btn.PositionIndex + 1), TipsType.Warning);
                StandardModel.LeftBtnList.SelectedItem = null;

                return;
            }



            // Only an accepted day is drawn; the highlight then moves from the previous button to
            // this one.
            RefreshItem(btn.mIndex);

            if (mHappyBtn != null)
                mHappyBtn.ImageChange = false;

            btn.ImageChange = true;

            mHappyBtn = btn;

            // 移动到第一个可领取项
            int index = MoveToCanReceive();
            // Scrolls to the first claimable row, where 1 is the top: with 8 tasks and the first
            // CanReceive at index 2 the position is 1 - 2/8 = 0.75.
            mScroll.verticalNormalizedPosition = 1f - (float)index / (float)mState.Count;
            // The selection is cleared here too; the highlight is carried by ImageChange instead.
            StandardModel.LeftBtnList.SelectedItem = null;

        }

        /// <summary>
        /// Index of the first CanReceive task, or 0 (the top) when none is claimable.
        /// </summary>
        private int MoveToCanReceive()
        {
            for (int i = 0; i < mState.Count; i++)
            {
                if (mState[i] == RewardTaskState.CanReceive)
                {
                    return i;
                }
            }
            return 0;
        }

        /// <summary>
        /// 刷新数据
        /// </summary>
        private void RefreshItems()
        {

            // Redraws the highlighted day, then the chests and red dots; mHappyBtn must already
            // have been set by BtnList_Click.
            RefreshItem(mHappyBtn.mIndex);

            RefreshBottomItem();

            RefreshMark();


        }



        /// <summary>
        /// 刷新中间的任务
        /// </summary>
        /// <param name="pIndex"></param>
        private void RefreshItem(int pIndex)
        {

            // Rows are reused by index from ItemList; mState is cleared so it stays parallel to
            // the rows built below.
            var taskItemsList = CfgDataCollection.GetNewbieCarnivalCfgData(true).GetNewbieTaskList(pIndex);
            mState.Clear();

            Vector3 rotation = Vector3.zero;
            Vector3 scale = Vector3.one;

            for (int i = 0; i < taskItemsList.Count; i++)
            {
                // day is the task's position in the list, not pIndex; titles, info text and the
                // seventh-row rule follow that position.
                int day = i + 1;

                //活动进度
                var mProgress = ProfileMgr.NewbieRecord.GetTaskProgress(taskItemsList[i].combineId);

                // 目标值
                var mTargetNum = taskItemsList[i].targetAmount;


                var item = UIBindingHelper.GetItem<NewPlayerHappyItem>(i, StandardModel.ItemList);



                //状态：未完成、可领取、已领取
                RewardTaskState state = RewardTaskState.Unfinish;
                // Negative progress marks a claimed reward; otherwise reaching the target makes it
                // claimable, and anything less stays unfinished.
                if (mProgress < 0)
                    state = RewardTaskState.Received;
                else if (mProgress >= mTargetNum)
                    state = RewardTaskState.CanReceive;

                item.mMissionId = taskItemsList[i].combineId;

                item.mRewardTaskState = state;

                // Reward config has the form id:count; the id picks the icon along with its
                // rotation and scale, and the count is shown as written.
                var rewardStr = taskItemsList[i].reward.Split(':');


                item.rewardId = rewardStr[0];

                item.ItemIcon = rewardStr[0].GetRewardIcon(ref rotation, ref scale);

                item.ItemNum = rewardStr[1];
                item.ImageScale = scale;
                item.ImageRotation = rotation;

                //活动标题
                item.MissionName = day.GetSevenDayTitle();

                if (day == 7)
                {//第七天显示时间X小时

                    // The seventh row shows target and progress divided by 60 and floored; e.g.
                    // target 180 with progress 150 shows 2/3.
                    item.MissionInfo = string.Format(day.GetSevenDayInfo(), Mathf.FloorToInt(taskItemsList[i].targetAmount / 60));

                    // Received or over-target progress is shown as target/target, so the counter
                    // never exceeds its goal.
                    if (mProgress < 0 || mProgress > mTargetNum)
                        item.CompleteNum = Mathf.FloorToInt(mTargetNum / 60) + "/" + Mathf.FloorToInt(mTargetNum / 60);
                    else
                        item.CompleteNum = Mathf.FloorToInt(mProgress / 60) + "/" + Mathf.FloorToInt(mTargetNum / 60);

                }
                else
                {
                    //活动说明
                    item.MissionInfo = string.Format(day.GetSevenDayInfo(), taskItemsList[i].targetAmount);
                    //完成进度

                    item.CompleteNum = (mProgress < 0 || mProgress > mTargetNum ? mTargetNum : mProgress) + "/" + mTargetNum;
                }


                //相应跳转页面
                item.mPage = taskItemsList[i].toPage;


                // Rows at positions 0, 1 and 6 always read UnFinish; other unfinished rows offer
                // ToComplete until the event expires, and the button image turns gray once it has
                // expired.
                if (state == RewardTaskState.Unfinish)
                {
                    var canFinish = !ProfileMgr.NewbieRecord.IsOutOfDate();

                    //如果是第一天/第二天/第七天，不需要 "前往完成"
                    if (i == 0 || i == 1 || i == 6)
                    {
                        item.BtnText = LanguageManager.GetValue("UnFinish");
                    }
                    else
                    {
                        item.BtnText = ProfileMgr.NewbieRecord.IsOutOfDate() ? LanguageManager.GetValue("UnFinish") : LanguageManager.GetValue("ToComplete");
                    }




                    item.BtnImageChange = canFinish ? "H_BTN_Blue" : "H_BTN_Gray";
                }
                else if (state == RewardTaskState.CanReceive)
                {
                    item.BtnImageChange = "H_BTN_Orange";
                    item.BtnText = LanguageManager.GetValue("CanReceive");
                }
                else
                {
                    item.BtnImageChange = "Bottom_Button_List_03";
                    item.BtnText = LanguageManager.GetValue("AllGet");
                }
                // True for unfinished and claimable rows, false only for received ones.
                item.CanReceive = state != RewardTaskState.Received;

                // Appended last so that mState[i] matches row i.
                mState.Add(state);
            }
        }



        /// <summary>
        /// 刷新底部5个宝箱
        /// </summary>
        private void RefreshBottomItem()
        {

            // Completed-task count against a fixed goal of 50; e.g. 20 gives 0.4 before it is
            // mapped to the bar geometry.
            int mProgress = ProfileMgr.NewbieRecord.GetCompleteTaskNum();

            //进度条
            StandardModel.PrograssNum = GetDisplayScoreProgress(mProgress / 50f, 5);
            StandardModel.PrograssText = mProgress + "/" + 50;


            var sumRwdList = CfgDataCollection.GetNewbieCarnivalCfgData(true).GetNewbieSumList();

            for (int i = 0; i < sumRwdList.Count; i++)
            {
                var item = UIBindingHelper.GetItem<HappyBottomItem>(i, StandardModel.BottomItemList);

                var state = ProfileMgr.NewbieRecord.GetSumRwdTaskState(sumRwdList[i].id);

                //具体数据

                var rewardid = sumRwdList[i].reward;

                // Stored as id:count, the same shape that task rewards use.
                item.mRewards = rewardid + ":" + sumRwdList[i].rewardnum;
                item.mBoxId = i + 1;
                // The last chest uses a reward-specific sprite from the number after the first
                // underscore in the reward id, or 301 when the id has no underscore; a non-numeric
                // part makes TryParse yield 0.
                if (i == sumRwdList.Count - 1)
                {
                    int iconId = 301;
                    var strs = rewardid.Split('_');
                    if (strs.Length > 1)
                    {
                        int.TryParse(strs[1], out iconId);
                    }
                    item.ChangeBox = iconId.GetPlaneSamllSprite();
                }
                else
                {
                    item.ChangeBox = mBoxName + (i + 1);
                }

                //宝箱状态
                item.mRewardTaskState = state;
                item.CheckedLevel = sumRwdList[i].targetAmount.ToString();
                // Checked icon shows only for received chests, and State is true only when the
                // chest can be claimed.
                item.CheckedIconActive = state == RewardTaskState.Received;
                item.State = state == RewardTaskState.CanReceive;
                switch (state)
                {
                    case RewardTaskState.CanReceive:
                        item.ChangeImage = "Bg_AC_Available"; break;
                    case RewardTaskState.Received:
                        item.ChangeImage = "Bg_AC_Received"; break;
                    case RewardTaskState.Unfinish:
                        item.ChangeImage = "Bg_AC_Locking"; break;
                }

            }
        }



        /// <summary>
        /// Maps raw progress to bar fill so that each fifth of progress ends at a chest, with
        /// chests counted as fixed-width blocks; with no rect, or a bar too narrow, the raw value
        /// is returned.
        /// </summary>
        private float GetDisplayScoreProgress(float realProgress, int segmentCnt)
        {
            if (scoreProgressRect != null)
            {
                var width = scoreProgressRect.rect.width;
                if (width <= 5 * scoreBoxWidth)
                {
                    return realProgress;
                }

                // With width 1000, box 140 and 5 segments, spacing = (1000 - 4.5*140)/5 = 74 and
                // spacingLength = 370.
                var spacing = (width + (.5f - segmentCnt) * scoreBoxWidth) / segmentCnt;
                float revisedValue = 0;
                //每段宝箱之间的总空隙长度（以UI坐标下的长度表示)
                var spacingLength = spacing * segmentCnt;
                //每段进度所占的比例
                var segmentProportionalOfProgress = 1f / segmentCnt;
                for (int i = 0; i < segmentCnt; ++i)
                {
                    // Finds the segment holding the value; e.g. 0.4 lands in i=1, giving
                    // (74+140)*1 + 0.2*370 = 288, and 288/1000 = 0.288.
                    if (realProgress <= segmentProportionalOfProgress * (i + 1))
                    {
                        revisedValue = (spacing + scoreBoxWidth) * i + (realProgress - segmentProportionalOfProgress * i) * (spacingLength);
                        break;
                    }
                }

                return Mathf.Clamp01(revisedValue / width);
            }

            return realProgress;
        }//获取显示进度




        private void exn()
        {
            base.OnDismiss();
        }
    }
}
