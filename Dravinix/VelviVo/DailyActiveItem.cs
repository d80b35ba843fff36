/*
 * Backs one row in an activity reward list: bound display values (text, progress, button look,
 * flags), two item collections, and the click handling for the row. Click picks a branch from
 * mActivityType and mRewardTaskState. A claimable task calls the receive method of the matching
 * ProfileMgr profile. A task still in progress either goes to GoToComplete or shows a tip.
 * GoToComplete turns the targetType code into a page redirect, or into a locked tip when the
 * feature is not unlocked. Whoever fills the row must set the plain public fields before Click
 * runs, since nothing here gives them values.
 */
using Dravinix;
using UIBinding;

namespace VelviVo
{
    public class DailyActiveItem : UIBinding.ItemContext
    {
        /// <summary>
        /// Chooses which profile Click calls; a value without a case in Click does nothing.
        /// </summary>
        public ActivityType mActivityType;
        /// <summary>
        /// Only CanReceive and Processing lead to any action in Click; any other state falls
        /// through silently.
        /// </summary>
        public RewardTaskState mRewardTaskState;
        /// <summary>
        /// Passed as the reward index to the profile receive calls and to FestivalExchange; the two
        /// share cases ignore it.
        /// </summary>
        public int mIndex;
        /// <summary>
        /// Code looked up by GoToComplete; a null or unlisted code matches no case, so neither a
        /// redirect nor a tip happens.
        /// </summary>
        public string targetType;
        /// <summary>
        /// Inserted into the ConfirmExchangeTip text shown before a festival exchange.
        /// </summary>
        public string toResName;

		/// <summary>
		/// Read-only, so the collection instance stays the same for the row's life; fill or clear
		/// its contents instead of replacing it.
		/// </summary>
		private readonly UIBinding.Collection<ExchangeItemBox> _privateFromItemList = new UIBinding.Collection<ExchangeItemBox>();

        public  UIBinding.Collection<ExchangeItemBox> FromItemList
        {
            get
            {
                return this._privateFromItemList;
            }
        }
		private readonly UIBinding.Collection<ExchangeItemBox> _privateToItemList = new UIBinding.Collection<ExchangeItemBox>();

        public  UIBinding.Collection<ExchangeItemBox> ToItemList
        {
            get
            {
                return this._privateToItemList;
            }
        }
		/// <summary>
		/// Like the other bound values below, this stores nothing in a plain field and reads and
		/// writes through the UIBinding property object.
		/// </summary>
		private readonly  UIBinding.BoolProperty _privateIsExchangeActivityProperty = new  UIBinding.BoolProperty();



        public  bool IsExchangeActivity
        {
            get
            {
                return this._privateIsExchangeActivityProperty.GetValue();
            }
            set
            {
                this._privateIsExchangeActivityProperty.SetValue(value);
            }
        }
		private readonly  UIBinding.Property<string> _privateInfoProperty = new  UIBinding.Property<string>();

        public  string Info
        {
            get
            {
                return this._privateInfoProperty.GetValue();
            }
            set
            {
                this._privateInfoProperty.SetValue(value);
            }
        }
		private readonly  UIBinding.Property<string> _privatePrograssNumProperty = new  UIBinding.Property<string>();

        public  string PrograssNum
        {
            get
            {
                return this._privatePrograssNumProperty.GetValue();
            }
            set
            {
                this._privatePrograssNumProperty.SetValue(value);
            }
        }
		/// <summary>
		/// Progress fill value for the row; its scale is set by whoever assigns it.
		/// </summary>
		private readonly  UIBinding.FloatProperty _privatePrograssBarProperty = new  UIBinding.FloatProperty();



        public  float PrograssBar
        {
            get
            {
                return this._privatePrograssBarProperty.GetValue();
            }
            set
            {
                this._privatePrograssBarProperty.SetValue(value);
            }
        }
		private readonly  UIBinding.Property<string> _privateBtnImageChangeProperty = new  UIBinding.Property<string>();

        public  string BtnImageChange
        {
            get
            {
                return this._privateBtnImageChangeProperty.GetValue();
            }
            set
            {
                this._privateBtnImageChangeProperty.SetValue(value);
            }
        }
		private readonly  UIBinding.Property<string> _privateBtnTextChangeProperty = new  UIBinding.Property<string>();

        public  string BtnTextChange
        {
            get
            {
                return this._privateBtnTextChangeProperty.GetValue();
            }
            set
            {
                this._privateBtnTextChangeProperty.SetValue(value);
            }
        }
		private readonly  UIBinding.BoolProperty _privateIsPrograssActiveProperty = new  UIBinding.BoolProperty();



        public  bool IsPrograssActive
        {
            get
            {
                return this._privateIsPrograssActiveProperty.GetValue();
            }
            set
            {
                this._privateIsPrograssActiveProperty.SetValue(value);
            }
        }
		private readonly  UIBinding.BoolProperty _privateIsItemOutProperty = new  UIBinding.BoolProperty();



        public  bool IsItemOut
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
		private readonly  UIBinding.BoolProperty _privateIsReceivedProperty = new  UIBinding.BoolProperty();



        public  bool IsReceived
        {
            get
            {
                return this._privateIsReceivedProperty.GetValue();
            }
            set
            {
                this._privateIsReceivedProperty.SetValue(value);
            }
        }

		/// <summary>
		/// Claims a reward, opens a page, or shows a tip. Every CanReceive branch returns right
		/// after its call. For example, BigFight in CanReceive with mIndex 2 calls
		/// BigFightRwdProfile.ReceiveActivePeriodReward(2). In Processing it calls GoToComplete.
		/// </summary>
		public override void Click()
		{
			switch(this.mActivityType)
			{
				case ActivityType.BigFight:
				
					if (this.mRewardTaskState == RewardTaskState.CanReceive)
					{
						ProfileMgr.BigFightRwdProfile.ReceiveActivePeriodReward(this.mIndex);
						return;
					}
					if (this.mRewardTaskState == RewardTaskState.Processing)
					{
						this.GoToComplete();
					}
					
				break;
				case ActivityType.DailyCharge:
				
					if (this.mRewardTaskState == RewardTaskState.CanReceive)
					{
						ProfileMgr.DailyRechargeRwdProfile.ReceiveActivePeriodReward(this.mIndex);
						return;
					}
					if (this.mRewardTaskState == RewardTaskState.Processing)
					{
						this.GoToComplete();
					}
					
				break;
				case ActivityType.DailyConsume:
				
					if (this.mRewardTaskState == RewardTaskState.CanReceive)
					{
						ProfileMgr.DailyConsumeRwdProfile.ReceiveActivePeriodReward(this.mIndex);
						return;
					}
					if (this.mRewardTaskState == RewardTaskState.Processing)
					{
						this.GoToComplete();
					}
					
				break;
				case ActivityType.DailyFight:
				
					if (this.mRewardTaskState == RewardTaskState.CanReceive)
					{
						ProfileMgr.DailyFestivalFightRwdProfile.ReceiveActivePeriodReward(this.mIndex);
						return;
					}
					if (this.mRewardTaskState == RewardTaskState.Processing)
					{
						this.GoToComplete();
					}
					
				break;
				// Unlike most cases, Processing does nothing here; only a claimable task acts.
				case ActivityType.DailyPeriod:
				
					if (this.mRewardTaskState == RewardTaskState.CanReceive)
					{
						ProfileMgr.DailyPeriodRwdProfile.ReceiveDailyPeriodRwd(this.mIndex);
						return;
					}
					
				break;
				// The share receive call takes no index, so mIndex has no effect for this type.
				case ActivityType.DailyShare:
				
					if (this.mRewardTaskState == RewardTaskState.CanReceive)
					{
						ProfileMgr.DailyShareProfile.ReceiveActivePeriodReward();
						return;
					}
					if (this.mRewardTaskState == RewardTaskState.Processing)
					{
						this.GoToComplete();
					}
					
				break;
				// The exchange is held back behind a confirmation dialog and runs only from the OK
				// callback.
				case ActivityType.FestivalExchange:
				
					if (this.mRewardTaskState == RewardTaskState.CanReceive)
					{
						string content = LanguageManager.GetValue("ConfirmExchangeTip", this.toResName);
						// The callback reads this.mIndex when OK is pressed, not when the dialog
						// opens, so changing the field in between changes which exchange is made.
						ConfirmPage.Show("ConfirmExchange", content, "Cancel", null, "OK", delegate()
						{
							ProfileMgr.FestivalExchangeProfile.FestivalExchange(this.mIndex);
						}, true, true, null);
						return;
					}
					// An exchange in progress shows a warning tip instead of redirecting like the
					// other types.
					if (this.mRewardTaskState == RewardTaskState.Processing)
					{
						MonoSingleton<TipsMar>.Inst.Create("NotEnoughItems", TipsType.Warning);
					}
					
				break;
				// As with DailyPeriod, only CanReceive acts here.
				case ActivityType.FestivalLogin:
				
					if (this.mRewardTaskState == RewardTaskState.CanReceive)
					{
						ProfileMgr.FestivalLoginRwdProfile.ReceiveFestivalLoginRwd(this.mIndex);
						return;
					}
					
				break;
				case ActivityType.FestivalShare:
				
					if (this.mRewardTaskState == RewardTaskState.CanReceive)
					{
						ProfileMgr.FestivalShareProfile.ReceiveActivePeriodReward();
						return;
					}
					if (this.mRewardTaskState == RewardTaskState.Processing)
					{
						this.GoToComplete();
					}
					
				break;
				case ActivityType.SumCharge:
				
					if (this.mRewardTaskState == RewardTaskState.CanReceive)
					{
						ProfileMgr.SumRechargeRwdProfile.ReceiveActivePeriodReward(this.mIndex);
						return;
					}
					if (this.mRewardTaskState == RewardTaskState.Processing)
					{
						this.GoToComplete();
					}
					
				break;
				case ActivityType.SumConsume:
				
					if (this.mRewardTaskState == RewardTaskState.CanReceive)
					{
						ProfileMgr.SumConsumeRwdProfile.ReceiveActivePeriodReward(this.mIndex);
						return;
					}
					if (this.mRewardTaskState == RewardTaskState.Processing)
					{
						this.GoToComplete();
					}
					
				break;
				case ActivityType.SumFight:
				
					if (this.mRewardTaskState == RewardTaskState.CanReceive)
					{
						ProfileMgr.SumFestivalFightRwdProfile.ReceiveActivePeriodReward(this.mIndex);
						return;
					}
					if (this.mRewardTaskState == RewardTaskState.Processing)
					{
						this.GoToComplete();
					}
					
				break;
			}
		}

		/// <summary>
		/// Maps targetType to a page redirect. Codes listed together share one page, and an
		/// unlisted code does nothing. Some codes are gated on GameFuncMgr.IsEquipmentUnlocked.
		/// </summary>
		private void GoToComplete()
		{
			switch (this.targetType)
			{
				case "K":
				case "C":
				case "W":
				case "MD":
					PageHepler.RedircetToPage(1001);
				break;
				case "VK":
				case "VC":
				case "VW":
					PageHepler.RedircetToPage(1008);
				break;
				case "AK":
				case "AC":
				case "AW":
					PageHepler.RedircetToPage(1009);
				break;
				case "TK":
				case "TC":
				case "TW":
					PageHepler.RedircetToPage(1010);
				break;
				case "CASH":
					PageHepler.RedircetToPage(1012);
				break;
				// Gated: when unlocked it redirects and returns before the tip. Otherwise it shows
				// ResearchLockedTip formatted with CrtstalLimitLev and does not redirect.
				case "CJB":
				case "UTC":
					if (GameFuncMgr.IsEquipmentUnlocked)
					{
						PageHepler.RedircetToPage(1023);
						return;
					}
					MonoSingleton<TipsMar>.Inst.Create(LanguageManager.GetValue("ResearchLockedTip", GameFuncMgr.CrtstalLimitLev), TipsType.Common);
				break;
				case "CZS":
					PageHepler.RedircetToPage(1016);
				break;
				// Same gate as above, but the unlocked path goes to a different page.
				case "CPS":
				case "CEP":
				case "UEP":
				case "AEP":
					if (GameFuncMgr.IsEquipmentUnlocked)
					{
						PageHepler.RedircetToPage(1022);
						return;
					}
					MonoSingleton<TipsMar>.Inst.Create(LanguageManager.GetValue("ResearchLockedTip", GameFuncMgr.CrtstalLimitLev), TipsType.Common);
				break;
				case "CT":
				case "CFJ":
				case "CTZ":
					PageHepler.RedircetToPage(1019);
				break;
				// CLC, OLC and CK all lead to the same page, though CK has its own case.
				case "CLC":
				case "OLC":
					PageHepler.RedircetToPage(1003);
				break;
				case "CK":
					PageHepler.RedircetToPage(1003);
				break;
				// Same gate and tip as the other gated codes, with its own unlocked page.
				case "S":
					if (GameFuncMgr.IsEquipmentUnlocked)
					{
						PageHepler.RedircetToPage(1024);
						return;
					}
					MonoSingleton<TipsMar>.Inst.Create(LanguageManager.GetValue("ResearchLockedTip", GameFuncMgr.CrtstalLimitLev), TipsType.Common);
				break;
			}
		}
    }
}
