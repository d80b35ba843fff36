/*
 * Backs one card in a bindable list: three public fields, filled by whoever builds the card, drive
 * the click, and five property objects hold the shown text and state. Click reads only
 * mRewardTaskState: when the reward can be received it claims it through the medal-of-honor
 * profile using mCarId, and when it is unfinished it hides a page and redirects, passing mReward
 * as the plane id.
 */
using Common;
using UIBinding;
using Dravinix;

namespace VelviVo
{
    /// <summary>
    /// 飞机卡片
    /// </summary>
    public class PlaneCardItem : ItemContext
    {
        /// <summary>
        /// mCarId goes to the reward claim and mReward to the redirect's planeId parameter, so the
        /// two must be set separately.
        /// </summary>
        public int mCarId;
        public int mReward;
        public RewardTaskState mRewardTaskState; // 奖励领取状态

        private readonly Property<string> _privatePlaneNameProperty;
        private readonly Property<string> _privateTargetNumProperty;
        /// <summary>
        /// ItemState is a plain int binding for display; Click never consults it, so keeping it in
        /// step with mRewardTaskState is left to the code that fills the card.
        /// </summary>
        private readonly IntProperty _privateItemStateProperty;
        private readonly Property<string> _privateImageChangeProperty;
        private readonly Property<string> _privateUnfinishTextProperty;

        public PlaneCardItem()
        {
            _privatePlaneNameProperty = new Property<string>();
            _privateTargetNumProperty = new Property<string>();
            _privateItemStateProperty = new IntProperty();
            _privateImageChangeProperty = new Property<string>();
            _privateUnfinishTextProperty = new Property<string>();
        }

        public string PlaneName
        {
            get
            {
                return _privatePlaneNameProperty.GetValue();
            }
            set
            {
                _privatePlaneNameProperty.SetValue(value, false);
            }
        }

        public string TargetNum
        {
            get
            {
                return _privateTargetNumProperty.GetValue();
            }
            set
            {
                _privateTargetNumProperty.SetValue(value, false);
            }
        }

        public int ItemState
        {
            get
            {
                return _privateItemStateProperty.GetValue();
            }
            set
            {
                _privateItemStateProperty.SetValue(value, false);
            }
        }

        public string ImageChange
        {
            get
            {
                return _privateImageChangeProperty.GetValue();
            }
            set
            {
                _privateImageChangeProperty.SetValue(value, false);
            }
        }

        public string UnfinishText
        {
            get
            {
                return _privateUnfinishTextProperty.GetValue();
            }
            set
            {
                _privateUnfinishTextProperty.SetValue(value, false);
            }
        }

        /// <summary>
        /// The override does not call base.Click, and any state other than CanReceive or UnFinish
        /// leaves the click without effect.
        /// </summary>
        public override void Click()
        {
            if (mRewardTaskState == RewardTaskState.CanReceive)
            {
                ProfileMgr.MedalOfHonorProfile.ReceiveMedalOfHonorReward(mCarId);
            }//飞机已经足够，待领取
            else if (mRewardTaskState == RewardTaskState.UnFinish)
            {
                PageMgr.Hide("DailyFilexiblePage");
                // Redirects to CloseUpPage with MainPage and DailyFilexiblePage as further page
                // names and a hash built from "planeId" followed by mReward.
                PageHepler.RedircetToBasePage("CloseUpPage", "MainPage", null, null, "DailyFilexiblePage", PageParam.Hash(new object[] { "planeId", mReward }));
            }
        }

        /// <summary>
        /// Forwards to the base ItemContext Click, which the override above skips.
        /// </summary>
        private void exe()
        {
            base.Click();
        }
    }
}
