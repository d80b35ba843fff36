/*
 * Holds the display state of one gift pack entry and handles its countdown and its click. Text and
 * flags for the view live in bindable property objects reached through public wrappers, while mId,
 * mIapType and mTotalTime are plain fields set from outside. TimeLableSet lowers mTotalTime and
 * rewrites the time label on each call. Click checks purchase and expiry rules for some pack types
 * before it opens the reward popup with the pack's id, type and name.
 */
using System;
using UIBinding;
using XLua;
namespace VelviVo
{
    using Dravinix;

    [Hotfix]
    public class GiftItem : ItemContext
    {
        #region Props
        /// <summary>
        /// Sent as the "Id" entry when Click opens the popup; it stays null until set from outside.
        /// </summary>
        public String mId = null;
        /// <summary>
        /// Chooses which checks Click applies and is passed on as "Type".
        /// </summary>
        public IAP.IAPType mIapType;
        /// <summary>
        /// Remaining time, lowered by one on each TimeLableSet call; Click treats zero or less as
        /// expired for Holiday, Weekend and Novice offers.
        /// </summary>
        public double mTotalTime;
        /// <summary>
        /// Each object holds one bound value, and the public property with the same stem reads and
        /// writes it only through GetValue and SetValue.
        /// </summary>
        private readonly Property<String> _privatePackNameProperty = new Property<String>();
        private readonly Property<String> _privatePackIconProperty = new Property<String>();
        private readonly Property<String> _privateTimeLableProperty = new Property<String>();
        private readonly Property<String> _privateLimiteCountProperty = new Property<String>();
        private readonly Property<String> _privateMoneyNumsProperty = new Property<String>();
        private readonly Property<String> _privateDiscoutNumProperty = new Property<String>();
        private readonly BoolProperty _privateDiscoutActiveProperty = new BoolProperty();
        private readonly BoolProperty _privateTimeActiveProperty = new BoolProperty();
        private readonly BoolProperty _privateLimiteActiveProperty = new BoolProperty();
        private readonly BoolProperty _privateRewardsActiveProperty = new BoolProperty();
        private readonly Property<String> _privateRewardNum_1Property = new Property<String>();
        private readonly Property<String> _privateRewardNum_2Property = new Property<String>();
        private readonly BoolProperty _privateIsItemOutProperty = new BoolProperty();
        private readonly BoolProperty _privateIsTodayBuyProperty = new BoolProperty();

        #endregion

        #region Methods

        public GiftItem() 
        {
        }

        public String PackName
        {
            get
            {
                return this._privatePackNameProperty.GetValue();
            }
            set
            {
                this._privatePackNameProperty.SetValue(value);
            }
        }

        public String PackIcon
        {
            get
            {
                return this._privatePackIconProperty.GetValue();
            }
            set
            {
                this._privatePackIconProperty.SetValue(value);
            }
        }

        public String TimeLable
        {
            get
            {
                return this._privateTimeLableProperty.GetValue();
            }
            set
            {
                this._privateTimeLableProperty.SetValue(value);
            }
        }

        public String LimiteCount
        {
            get
            {
                return this._privateLimiteCountProperty.GetValue();
            }
            set
            {
                this._privateLimiteCountProperty.SetValue(value);
            }
        }

        public String MoneyNums
        {
            get
            {
                return this._privateMoneyNumsProperty.GetValue();
            }
            set
            {
                this._privateMoneyNumsProperty.SetValue(value);
            }
        }

#region DiscoutNum|show data

        public String DiscoutNum
        {
            get
            {
                return this._privateDiscoutNumProperty.GetValue();
            }
            set
            {
                this._privateDiscoutNumProperty.SetValue(value);
            }
        }

        public Boolean DiscoutActive
        {
            get
            {
                return this._privateDiscoutActiveProperty.GetValue();
            }
            set
            {
                this._privateDiscoutActiveProperty.SetValue(value);
            }
        }
#endregion

        public Boolean TimeActive
        {
            get
            {
                return this._privateTimeActiveProperty.GetValue();
            }
            set
            {
                this._privateTimeActiveProperty.SetValue(value);
            }
        }

        public Boolean LimiteActive
        {
            get
            {
                return this._privateLimiteActiveProperty.GetValue();
            }
            set
            {
                this._privateLimiteActiveProperty.SetValue(value);
            }
        }

        public Boolean RewardsActive
        {
            get
            {
                return this._privateRewardsActiveProperty.GetValue();
            }
            set
            {
                this._privateRewardsActiveProperty.SetValue(value);
            }
        }

        public String RewardNum_1
        {
            get
            {
                return this._privateRewardNum_1Property.GetValue();
            }
            set
            {
                this._privateRewardNum_1Property.SetValue(value);
            }
        }

        public String RewardNum_2
        {
            get
            {
                return this._privateRewardNum_2Property.GetValue();
            }
            set
            {
                this._privateRewardNum_2Property.SetValue(value);
            }
        }

        public Boolean IsItemOut
        {
            get
            {
                return this._privateIsItemOutProperty.GetValue();
            }
            set
            {
                this._privateIsItemOutProperty.SetValue(value);
            }
        }

        public Boolean IsTodayBuy
        {
            get
            {
                return this._privateIsTodayBuyProperty.GetValue();
            }
            set
            {
                this._privateIsTodayBuyProperty.SetValue(value);
            }
        }

        public void TimeLableSet()
        {
            // The decrement comes first, so a value of 1 becomes 0 and shows the expired text on
            // this same call; later calls keep lowering it below zero.
            this.mTotalTime--;
            // At zero or less the label is the localized "Expired" text. Otherwise it is the
            // localized "Expire" text with a colon added at the end, followed by the formatted
            // remaining time inside a color tag.
            if (this.mTotalTime <= 0)
                this.TimeLable = LanguageManager.GetValue("Expired");
            else
                this.TimeLable = LanguageManager.GetAddColonValue("Expire", AppendPos.Rear) + "<color=#93BFF4FF>" + TimeFormatter.FormatTimeForPvpBounds(this.mTotalTime, TimeFormatter.TimeUnitType.t3) + "</color>";
        }

        public override void Click()
        {
            // Daily offers are refused with a tip when the purchase record says one cannot be
            // received, and the popup is not opened.
            if (mIapType == IAP.IAPType.DailyOffer && !ProfileMgr.IAPRecordProfile.CanReceiveDailyOffer())
            {
                TipsMar.Inst.Create("TodayHasPurchased");
                return;
            }
            // Timed offer types are refused once mTotalTime has reached zero or less; every other
            // type skips this check.
            if (mIapType == IAP.IAPType.HolidayOffer || mIapType == IAP.IAPType.WeekendOffer || mIapType == IAP.IAPType.NoviceOffer)
            {
                if (mTotalTime <= 0)
                {
                    TipsMar.Inst.Create("PackageExpired");
                    return;
                }
            }
            // Reached only after both checks pass; the popup gets the id, the type and the current
            // PackName value.
            PageMgr.ShowPopPage("PopPage_GiftRwdPage", PageParam.Hash("Id", mId, "Type", mIapType, "Name", PackName));
        }
        #endregion
    }
}
