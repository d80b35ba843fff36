/*
 * One cell of the daily sign-in grid. It holds the reward, the day label and the claim state as
 * bindable properties. A tap either claims the reward, when this cell is the current claimable
 * day, or opens a reward detail popup.
 */
using Dravinix;
using UIBinding;
using UnityEngine;

namespace VelviVo
{
    public class DailySignItem : ItemContext
    {
        /// <summary>
        /// The full reward entry in "resource:amount" form, as DailySignPage sets it, and passed on
        /// to the popup as ID.
        /// </summary>
        public string mID;
        /// <summary>
        /// The resource part of mID, before the colon.
        /// </summary>
        public string mStr;
        /// <summary>
        /// A 1-based day number that matches the day index returned by GetCurrentDayIdx.
        /// </summary>
        public int dayIdx;
        private const string specialStr = "FJ";

        private readonly UIBinding.Property<string> _privateRewardIconProperty =new UIBinding.Property<string>();

        private readonly UIBinding.IntProperty _privateRewardNumProperty =new UIBinding.IntProperty();

        private readonly UIBinding.Property<string> _privateDayNumProperty =new UIBinding.Property<string>();

        private readonly UIBinding.BoolProperty _privateIsGetProperty =new UIBinding.BoolProperty();

        private readonly UIBinding.ColorProperty _privateTodayColorProperty =new UIBinding.ColorProperty();

        private readonly UIBinding.Vector3Property _privateIconRotationProperty =new UIBinding.Vector3Property();

        private readonly UIBinding.Vector3Property _privateIconScaleProperty =new UIBinding.Vector3Property();

        private readonly UIBinding.BoolProperty _privateCanReceiveProperty =new UIBinding.BoolProperty();

        public string RewardIcon
        {
            get
            {
                return _privateRewardIconProperty.GetValue();
            }
            set
            {
                _privateRewardIconProperty.SetValue(value);
            }
        }

        public int RewardNum
        {
            get
            {
                return _privateRewardNumProperty.GetValue();
            }
            set
            {
                _privateRewardNumProperty.SetValue(value);
            }
        }

        public string DayNum
        {
            get
            {
                return _privateDayNumProperty.GetValue();
            }
            set
            {
                _privateDayNumProperty.SetValue(value);
            }
        }

        public bool IsGet
        {
            get
            {
                return _privateIsGetProperty.GetValue();
            }
            set
            {
                _privateIsGetProperty.SetValue(value);
            }
        }

        public Color TodayColor
        {
            get
            {
                return _privateTodayColorProperty.GetValue();
            }
            set
            {
                _privateTodayColorProperty.SetValue(value);
            }
        }

        public Vector3 IconRotation
        {
            get
            {
                return _privateIconRotationProperty.GetValue();
            }
            set
            {
                _privateIconRotationProperty.SetValue(value);
            }
        }

        public Vector3 IconScale
        {
            get
            {
                return _privateIconScaleProperty.GetValue();
            }
            set
            {
                _privateIconScaleProperty.SetValue(value);
            }
        }

        public bool CanReceive
        {
            get
            {
                return _privateCanReceiveProperty.GetValue();
            }
            set
            {
                _privateCanReceiveProperty.SetValue(value);
            }
        }

        public override void Click()
        {
            //判断是否为今日奖励，领取
            bool canReceive = false;
            // Returns the current 1-based sign-in day and reports through canReceive whether that
            // day's reward can still be claimed.
            var dayIdx = ProfileMgr.DailySignRwdProfile.GetCurrentDayIdx(out canReceive);
            // The claim is sent only when a reward is claimable and this cell is that day. A tap
            // on any other cell, or on today after claiming, opens the detail popup instead.
            if (canReceive && this.dayIdx == dayIdx)
            {
                var reward = new ChestRewardResponseItem();
                reward.resId = mStr;
                reward.amount = RewardNum;
                ProfileMgr.DailySignRwdProfile.ReceiveDailySignRwd(this.dayIdx);
            }
            else
                PageMgr.ShowPopPage("DailySignRewardPage", PageParam.Hash("ID", mID, "dayIdx", this.dayIdx, "IsDailySign", true));
        }
    }
}
