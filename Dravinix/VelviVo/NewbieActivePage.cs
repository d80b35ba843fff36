/*
 * Drives a newbie-activities page with three activities: grow fund, medal of honor and team
 * carnival. The left button list is rebuilt on each bring-in with open activities moved to the
 * top, and selecting a button fills either the shared GrowUpItemList or the PlaneCardList from
 * config tasks and profile progress. Profile updates and selections both lead to ShowSubPage for
 * the button kept in mLastBtn, so that field must be set before RefreshPage runs. Update
 * recomputes the red marks every frame, and BtnClick clears the mark of the chosen activity. Two
 * item contexts follow; HappyBottomItem either claims a box reward or opens a reward popup.
 */
namespace VelviVo
{
    using DG.Tweening;
    using GameFramework;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UIBinding;
    using UIMark;
    using UnityEngine;
    using UnityEngine.UI;
    using Dravinix;
    using VelviVo;
    public class NewbieActivePage : AbstractPage<NewbieActiveModel>
    {
        /// <summary>
        /// Used by AutoMove to scroll the grow fund list to a target row.
        /// </summary>
        public ScrollRect mScrollRect;
        /// <summary>
        /// Selected button; it survives dismiss, so the next bring-in reselects it and RefreshPage
        /// reads its actId.
        /// </summary>
        private DailyActiveBtn mLastBtn;
        /// <summary>
        /// Display order of activity ids (0 grow fund, 1 medal of honor, 2 team carnival),
        /// reordered by CheckBtnIsOut.
        /// </summary>
        private List<int> mBtnArr;
        /// <summary>
        /// Prefix joined with a task id to build each plane card image name.
        /// </summary>
        private string mPlaneName = "Gift_Aircraft_";
        public NewbieActivePage()
        {
        }

        public override void OnCreate()
        {
        }

        public override void OnBringIn()
        {
            // Reset to the default order on every bring-in so CheckBtnIsOut always starts from 0,
            // 1, 2.
            this.mBtnArr = new List<int> { 0, 1, 2 };
            // Profile updates rebuild the current sub page and marks; this listener is removed in
            // OnDismiss.
            Messenger.AddListener("UserProfileUpdated", new Messegers.Callback(RefreshPage));
            SetLeftBtnGroup();
            // Selections from the left list now reach BtnClick; OnDismiss detaches this handler.
            StandardModel.LeftBtnList.OnItemSelect += BtnClick;
            // On the first show the top button is picked, which after reordering is an open
            // activity whenever one is open.
            if (mLastBtn == null)
                BtnClick(StandardModel.LeftBtnList.GetItem(0));
            else
                BtnClick(mLastBtn);
            // Relies on BtnClick having just set mLastBtn; a null or non-DailyActiveBtn item
            // leaves it null and RefreshPage would throw.
            RefreshPage();
        }

        public override void OnDismiss()
        {
            Messenger.RemoveListener("UserProfileUpdated", new Messegers.Callback(RefreshPage));
            StandardModel.LeftBtnList.OnItemSelect -= BtnClick;
            // Inst is only touched when a BubbleManager exists.
            if(MonoSingletonAC<BubbleManager>.Exist())
            {
                MonoSingletonAC<BubbleManager>.Inst.HideLastBubble();
            }
        }
        /// <summary>
        /// 对左侧列表进行赋值
        /// </summary>
        private void SetLeftBtnGroup()
        {
            // Reorder first so the loop below writes open activities into the top rows.
            CheckBtnIsOut();
            for (int i = 0; i < this.mBtnArr.Count; i++)
            {
                DailyActiveBtn item = UIBindingHelper.GetItem<DailyActiveBtn>(i, StandardModel.LeftBtnList);
                // actId is one-based: id 0 gives actId 1 (grow fund), 1 gives 2 (medal of honor),
                // 2 gives 3 (team carnival).
                item.actId = this.mBtnArr[i] + 1;
                item.NameLabel = LocalizeUtils.GetNewbieBtnName(this.mBtnArr[i]);
                item.TimeLable = LocalizeUtils.GetNewbieBtnInfo(this.mBtnArr[i]);
                item.IconActive = true;
                // Closed activities get the "Tag_2" image, the "Overdue" text and TextColor true.
                bool flag = CheckIsOpen(this.mBtnArr[i]);
                item.BtnOutImage = flag ? "Tag_1" : "Tag_2";
                item.BtnText = flag ? LanguageManager.GetValue("LimitedTime") : LanguageManager.GetValue("Overdue");
                item.TextColor = !flag;
            }
        }

        void Update()
        {
            // Runs every frame, so marks follow MarkManager changes without explicit refresh
            // calls.
            RefreshMark();
        }

        private void RefreshMark()
        {
            // Maps each button's actId to its mark key and shows the dot when the activity is new
            // or has a reward to receive.
            for(int i=0,count=StandardModel.LeftBtnList.Count;i<count;++i)
            {
                DailyActiveBtn item = StandardModel.LeftBtnList.GetItem(i);
                // Default key covers actId 3 and any other value.
                string oa = "TeamCarnival";
                if (item.actId == 1)
                    oa = "GrowFund";
                if (item.actId == 2)
                    oa = "MedalHonor";
                item.MarkVisible = MarkManager.Inst.IsNewOa(oa, 1) || MarkManager.Inst.HasRewardToReceive(oa);
            }
        }

        /// <summary>
        /// 将已经开放的任务排在顺序的第一个
        /// </summary>
        private void CheckBtnIsOut()
        {
            // num counts open activities seen so far and marks the slot a closed entry is taken
            // from.
            int num = 0;
            for (int i = 0; i < this.mBtnArr.Count; i++)
            {
                // Checks activity id i, which matches the list's entries because the list starts
                // as 0, 1, 2.
                bool flag = this.CheckIsOpen(i);
                if (flag)
                {
                    num++;
                }
                else
                {
                    // A closed entry at slot num is moved to the end and later entries shift left.
                    // Example with only id 0 closed: i=0 turns {0,1,2} into {1,2,0}; i=1 and i=2
                    // are open, giving {1,2,0}.
                    int num2 = this.mBtnArr[num];
                    int j;
                    for (j = num; j < this.mBtnArr.Count - 1; j++)
                    {
                        this.mBtnArr[j] = this.mBtnArr[j + 1];
                    }
                    this.mBtnArr[j] = num2;
                }
            }
        }
        /// <summary>
        /// 检查当前活动是否开放
        /// </summary>
        private bool CheckIsOpen(int pId)
        {
            // Any id other than 0 or 1 is treated as team carnival.
            switch(pId)
            {
                case 0:
                    return !ProfileMgr.GrowFundProfile.IsOutOfDate();
                case 1:
                    return !ProfileMgr.MedalOfHonorProfile.IsOutOfDate();
                default:
                    return !ProfileMgr.TeamCarnivalProfile.IsOutOfDate();
            }
        }
        /// <summary>
        /// 按钮的选中回调
        /// </summary>
        /// <param name="pBtn">按钮数据</param>
        private void BtnClick(ItemContext pBtn)
        {
            DailyActiveBtn dailyActiveBtn = pBtn as DailyActiveBtn;
            // Items that are not DailyActiveBtn are ignored.
            if (dailyActiveBtn == null)
                return;
            // Grow fund (1) and carnival (3) both use the GrowUpItemList view; only medal of honor
            // (2) uses plane cards. IsGrowFound is true for grow fund alone.
            StandardModel.IsGrowUpShow = dailyActiveBtn.actId != 2;
            StandardModel.IsGrowFound = dailyActiveBtn.actId == 1;

            ShowSubPage(dailyActiveBtn.actId);
            // Clears the previous highlight so only one button is active.
            if (mLastBtn != null)
                mLastBtn.BtnActive = false;

            dailyActiveBtn.BtnActive = true;
            this.mLastBtn = dailyActiveBtn;

            //清理对应红点
            switch (dailyActiveBtn.actId - 1)
            {
                case 0:
                    MarkManager.Inst.StoreOa("GrowFund", 1);
                    break;
                case 1:
                    MarkManager.Inst.StoreOa("MedalHonor", 1);
                    break;
                case 2:
                    MarkManager.Inst.StoreOa("TeamCarnival", 1);
                    break;
            }

        }

        /// <summary>
        /// 资料更新时刷新界面
        /// </summary>
        private void RefreshPage()
        {
            // Rebuilds the current sub page from fresh profile data; mLastBtn must not be null
            // here.
            ShowSubPage(mLastBtn.actId);
            RefreshMark();
        }

        /// <summary>
        /// 根据ID进行不同的排列
        /// </summary>
        /// <param name="pAcId"></param>
        private void ShowSubPage(int pAcId)
        {
            // Gets the duration in days by dividing config seconds by 86400 and appending it to an
            // empty string. Example: 604800 seconds gives "7", and 129600 gives "1.5".
            string text = string.Empty;

            if (pAcId == 1)
            {
                this.SetGrowUpItemGroup();
                text += CfgDataCollection.GetGrowFundCfgData(true).Duration / 86400f;
            }
            else if (pAcId == 2)
            {
                this.SetPlaneCardGroup();
                text += CfgDataCollection.GetMedalOfHonorCfgData(true).Duration / 86400f;
            }
            else
            {
                this.SetCarnivalItemGroup();
                text += CfgDataCollection.GetTeamCarnivalCfgData(true).Duration / 86400f;
            }
            // The activity text is built from the actId and the day count.
            StandardModel.ActivityInfo = LocalizeUtils.GetNewbieContextInfo(pAcId, text);
        }
        /// <summary>
        /// 荣誉勋章任务组
        /// </summary>
        private void SetPlaneCardGroup()
        {
            // Period text is built from the profile register time and the configured duration;
            // grow fund and carnival do the same.
            var dura = ProfileUtils.MakeTimePeriod(ProfileMgr.MedalOfHonorProfile.RegisterTime, CfgDataCollection.GetMedalOfHonorCfgData(true).Duration);
            StandardModel.ActivityTime = LanguageManager.GetAddColonValue("ActivityTimeInfo", AppendPos.Rear) + "<color=#9CA8BAFF>" + dura + "</color>";
            var tasks = CfgDataCollection.GetMedalOfHonorCfgData(true).GetTaskList();
            for (int i = 0; i < tasks.Count; i++)
            {
                PlaneCardItem planeCardItem = UIBindingHelper.GetItem<PlaneCardItem>(i, StandardModel.PlaneCardList);
                var minet = tasks[i];
                // taskIdx is the integer after the first underscore in the part of the reward
                // before the first colon. Example: "x_5:1" gives 5. Throws if there is no
                // underscore or the value is not an integer.
                int taskIdx = int.Parse(minet.reward.Split(':')[0].Split('_')[1]);
                planeCardItem.mReward = taskIdx;
                planeCardItem.ImageChange = mPlaneName + minet.id;
                planeCardItem.mCarId = minet.id;
                planeCardItem.TargetNum = minet.targetAmount.ToString();
                int oldValue = ProfileMgr.MedalOfHonorProfile.GetTaskProgress(minet.id);
                int newValue = minet.targetAmount;
                // A negative progress value means the reward was already received. Below the
                // target the task is unfinished, and otherwise it can be claimed.
                if(oldValue < 0)
                {
                    planeCardItem.mRewardTaskState = RewardTaskState.Received;
                }
                else if (oldValue < newValue)
                {
                    var outOfDate = ProfileMgr.MedalOfHonorProfile.IsOutOfDate();
                    // Unfinished text depends on expiry: "UnFinish" when out of date,
                    // "Uncompleted" while running.
                    planeCardItem.UnfinishText = LanguageManager.GetValue(outOfDate ? "UnFinish" : "Uncompleted");
                    planeCardItem.mRewardTaskState = RewardTaskState.Unfinish;
                }
                else
                {
                    planeCardItem.mRewardTaskState = RewardTaskState.CanReceive;
                }
                planeCardItem.PlaneName = LocalizeUtils.GetPlaneName(taskIdx);
                // The view state is the integer value of the task state enum.
                planeCardItem.ItemState = (int)planeCardItem.mRewardTaskState;
            }
        }
        /// <summary>
        /// 设置成长基金任务组
        /// </summary>
        private void SetGrowUpItemGroup()
        {
            // The region picks the language key; the current recharge amount fills its format
            // slot.
            StandardModel.ChargeMoney = string.Format(LanguageManager.GetValue(GameConfig.Region == ServerRegion.ServerRegion_Chinese ? "ChargeMoney" : "ChargeMoney_Global"), ProfileMgr.GrowFundProfile.GetCurrentRechargeAmount());
            var dura = ProfileUtils.MakeTimePeriod(ProfileMgr.GrowFundProfile.RegisterTime, CfgDataCollection.GetGrowFundCfgData(true).Duration);
            StandardModel.ActivityTime = LanguageManager.GetAddColonValue("ActivityTimeInfo", AppendPos.Rear) + "<color=#9CA8BAFF>" + dura + "</color>";

            // Keeps each row's state so the first claimable row can be found after the loop.
            List<RewardTaskState> tempList = new List<RewardTaskState>();
            var tasks = CfgDataCollection.GetGrowFundCfgData(true).GetTaskList();
            int arriveId = 0;
            // Passed by reference to GetRewardIcon; each item takes the values as that call leaves
            // them, and they carry over to the next iteration.
            Vector3 pos = Vector3.zero, scale = Vector3.one;
            for (int i = 0; i < tasks.Count; i++)
            {
                var item = UIBindingHelper.GetItem<GrowUpItem>(i, StandardModel.GrowUpItemList);
                item.IsItemOut = true;

                var task = tasks[i];
                // Grow fund rows use the list index as mId, while carnival rows use the task id.
                item.mId = i;
                var split = task.reward.Split(':');
                item.RewardIcon = UIDataUtils.GetRewardIcon(split[0], ref pos, ref scale, 0, true);
                item.rewardId = split[0];
                item.RewardNum = split[1];
                int oldValue = 0;
                // State and progress come from the profile by task index; oldValue receives the
                // progress.
                var state = ProfileMgr.GrowFundProfile.GetTaskState(i, out oldValue);
                tempList.Add(state);
                item.mRewardTaskState = state;
                // The bar is not clamped but the label is. Example: progress 150 of 100 gives a
                // bar of 1.5 and the label "100/100".
                item.ProgressBar = 1.0f * oldValue / task.targetAmount;
                item.ProgressBarNum = (oldValue > task.targetAmount ? task.targetAmount : oldValue) + "/" + task.targetAmount;
                item.RewardTarget = string.Format(LanguageManager.GetValue("NewbieGrowInfo"), task.targetAmount);
                item.IsGrowFund = true;
                item.ImageRotation = pos;
                item.ImageScale = scale;
                // Only received rows have IsRecieve false.
                item.IsRecieve = state != RewardTaskState.Received;
                switch (state)
                {
                    case RewardTaskState.Unfinish:
                        var outOfDate = ProfileMgr.GrowFundProfile.IsOutOfDate();
                        item.BtnBKG = "H_BTN_Gray";
                        item.BtnTextChange = LanguageManager.GetValue(outOfDate ? "UnFinish" : "Uncompleted");
                        break;
                    case RewardTaskState.CanReceive:
                        item.BtnBKG = "H_BTN_Orange";
                        item.BtnTextChange = LanguageManager.GetValue("CanReceive");
                        break;
                    // Received and any other state show the "AllGet" style.
                    default:
                        item.BtnBKG = "Bottom_Button_List_03";
                        item.BtnTextChange = LanguageManager.GetValue("AllGet");
                        break;
                }
            }
            // arriveId stays 0 when nothing is claimable, so the scroll goes to the first row.
            for (int i = 0; i < tempList.Count; i++)
            {
                if (tempList[i] == RewardTaskState.CanReceive)
                {
                    arriveId = i;
                    break;
                }
            }

            // The scroll runs as a coroutine after a short delay, once per call to this method.
            StartCoroutine(AutoMove(arriveId));

            // Hides surplus rows left from a longer list.
            this.SetItemActive(tasks.Count);
        }

        /// <summary>
        /// GrowUpItemList is shared by grow fund and carnival, so rows from index pCount upward are
        /// marked out after either one fills it.
        /// </summary>
        private void SetItemActive(int pCount)
        {
            for (int i = pCount; i < StandardModel.GrowUpItemList.Count; i++)
            {
                GrowUpItem item = UIBindingHelper.GetItem<GrowUpItem>(i, StandardModel.GrowUpItemList);
                item.IsItemOut = false;
            }
        }
        private IEnumerator AutoMove(int pId)
        {
            // WaitForSecondsRealtime ignores Time.timeScale, so the delay is 0.2 seconds of real
            // time.
            yield return new UnityEngine.WaitForSecondsRealtime(0.2f);
            // Content child pId is used as the row for task pId; GetChild throws if pId is past
            // the child count.
            var currentItem = mScrollRect.content.GetChild(pId).GetComponent<RectTransform>();
            ScrollRectExtend.Move2TargetPosition(mScrollRect, currentItem, 0.2f, false, default(Vector2), Ease.Linear);
        }
        /// <summary>
        /// 狂欢活动那里
        /// </summary>
        private void SetCarnivalItemGroup()
        {
            var dura = ProfileUtils.MakeTimePeriod(ProfileMgr.TeamCarnivalProfile.RegisterTime, CfgDataCollection.GetTeamCarnivalCfgData(true).Duration);
            StandardModel.ActivityTime = LanguageManager.GetAddColonValue("ActivityTimeInfo", AppendPos.Rear) + "<color=#9CA8BAFF>" + dura + "</color>";
            var tasks = CfgDataCollection.GetTeamCarnivalCfgData(true).GetTaskList();
            Vector3 pos = Vector3.zero, scale = Vector3.one;
            for (int i = 0; i < tasks.Count; i++)
            {
                GrowUpItem growUpItem = UIBindingHelper.GetItem<GrowUpItem>(i, StandardModel.GrowUpItemList);
                growUpItem.IsItemOut = true;

                var task = tasks[i];
                growUpItem.mId = task.id;
                growUpItem.RewardTarget = string.Format(LanguageManager.GetValue("NewbieCarnival"), task.targetAmount);
                var split = task.reward.Split(':');
                growUpItem.rewardId = split[0];
                growUpItem.RewardIcon = UIDataUtils.GetRewardIcon(split[0], ref pos, ref scale, 0, true);
                growUpItem.RewardNum = split[1];
                var oldValue = ProfileMgr.TeamCarnivalProfile.GetTaskProgress(task.id);
                // Received (negative) progress shows as full, and progress is capped at the
                // target. Example with target 10: -1 gives 10, 12 gives 10, 4 gives 4.
                var progress = oldValue < 0 ? task.targetAmount : (oldValue > task.targetAmount ? task.targetAmount : oldValue);
                var needValue = task.targetAmount;
                growUpItem.ProgressBar = 1.0f * progress / needValue;
                growUpItem.ProgressBarNum = progress + "/" + needValue;
                growUpItem.IsGrowFund = false;
                growUpItem.ImageRotation = pos;
                growUpItem.ImageScale = scale;
                // Received rows get IsRecieve false, matching the grow fund rule.
                growUpItem.IsRecieve = oldValue >= 0;
                if (oldValue < 0)
                {
                    growUpItem.BtnBKG = "Bottom_Button_List_03";
                    growUpItem.BtnTextChange = LanguageManager.GetValue("AllGet");
                    growUpItem.mRewardTaskState = RewardTaskState.Received;
                }
                else if (oldValue < needValue)
                {
                    var outOfDate = ProfileMgr.TeamCarnivalProfile.IsOutOfDate();
                    growUpItem.BtnBKG = "H_BTN_Gray";
                    growUpItem.BtnTextChange = LanguageManager.GetValue(outOfDate ? "UnFinish" : "Uncompleted");
                    growUpItem.mRewardTaskState = RewardTaskState.Unfinish;
                }
                else
                {
                    growUpItem.BtnBKG = "H_BTN_Orange";
                    growUpItem.BtnTextChange = LanguageManager.GetValue("CanReceive");
                    growUpItem.mRewardTaskState = RewardTaskState.CanReceive;
                }
            }
            this.SetItemActive(tasks.Count);
        }
    }

    /// <summary>
    /// Item context whose four UIProperty members forward reads and writes to private property
    /// objects; mIndex is a plain field with no binding.
    /// </summary>
    public class HappyBtn : ItemContext
    {
        [UIProperty]
        public bool ImageChange
        {
            get { return this._privateImageChangeProperty.GetValue(); }
            set { this._privateImageChangeProperty.SetValue(value, false); }
        }
        [UIProperty]
        public string BtnName
        {
            get { return this._privateBtnNameProperty.GetValue(); }
            set { this._privateBtnNameProperty.SetValue(value, false); }
        }
        [UIProperty]
        public bool BtnMask
        {
            get { return this._privateBtnMaskProperty.GetValue(); }
            set { this._privateBtnMaskProperty.SetValue(value, false); }
        }
        [UIProperty]
        public bool MarkVisible
        {
            get { return this._privateMarkVisibleProperty.GetValue(); }
            set { this._privateMarkVisibleProperty.SetValue(value, false); }
        }
        private readonly BoolProperty _privateImageChangeProperty = new BoolProperty();
        private readonly Property<string> _privateBtnNameProperty = new Property<string>();
        private readonly BoolProperty _privateBtnMaskProperty = new BoolProperty();
        private readonly BoolProperty _privateMarkVisibleProperty = new BoolProperty();

        public int mIndex;
    }
    /// <summary>
    /// Bottom item context with five bound properties plus plain fields for task state, box id and
    /// reward string, which Click uses.
    /// </summary>
    public class HappyBottomItem : ItemContext
    {
        [UIProperty]
        public string ChangeImage
        {
            get { return this._privateChangeImageProperty.GetValue(); }
            set { this._privateChangeImageProperty.SetValue(value, false); }
        }
        [UIProperty]
        public bool State
        {
            get { return this._privateStateProperty.GetValue(); }
            set { this._privateStateProperty.SetValue(value, false); }
        }
        [UIProperty]
        public bool CheckedIconActive
        {
            get { return this._privateCheckedIconActiveProperty.GetValue(); }
            set { this._privateCheckedIconActiveProperty.SetValue(value, false); }
        }
        [UIProperty]
        public string CheckedLevel
        {
            get { return this._privateCheckedLevelProperty.GetValue(); }
            set { this._privateCheckedLevelProperty.SetValue(value, false); }
        }
        [UIProperty]
        public string ChangeBox
        {
            get { return this._privateChangeBoxProperty.GetValue(); }
            set { this._privateChangeBoxProperty.SetValue(value, false); }
        }

        private readonly Property<string> _privateChangeImageProperty = new Property<string>();
        private readonly BoolProperty _privateStateProperty = new BoolProperty();
        private readonly BoolProperty _privateCheckedIconActiveProperty = new BoolProperty();
        private readonly Property<string> _privateCheckedLevelProperty = new Property<string>();
        private readonly Property<string> _privateChangeBoxProperty = new Property<string>();

        public RewardTaskState mRewardTaskState;
        public int mBoxId;
        public string mRewards;
        /// <summary>
        /// A claimable box sends its id and reward string to the newbie record and stops. Any other
        /// state opens a reward popup with dayIdx set to mBoxId times ten, so box 3 gives 30.
        /// </summary>
        public override void Click()
        {
            if (this.mRewardTaskState == RewardTaskState.CanReceive)
            {
                ProfileMgr.NewbieRecord.ReceiveNewbieSumTaskReward(this.mBoxId, this.mRewards);
                return;
            }
            PageMgr.ShowPopPage("DailySignRewardPage", PageParam.Hash(new object[]
            {
                "ID",
                this.mRewards,
                "dayIdx",
                this.mBoxId * 10,
                "IsDailySign",
                false
            }));
        }
    }

}
