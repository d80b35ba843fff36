/*
 * Shows a popup where the player picks how many golden helmet levels to buy with diamonds. On
 * bring-in, Refresh reads the current level from the profile score, resets the choice to one level
 * and starts a one-second timer that shows the season's remaining time. When no season covers the
 * current time, or its time has run out, the timer hides the page. The reduce and add taps keep
 * the target level between 1 and the number of levels left. Each tap recomputes the cost, the
 * limit flags and whether enough diamonds are held. The OK tap starts the diamond purchase, whose
 * callback applies the levels.
 */
using GA;

namespace VelviVo
{
	using Dravinix;
	public class PopPage_BuyHelmetLevel : AbstractPage
	{
		/// <summary>
		/// Refresh fills these three fields, and the reduce and add taps depend on them for their
		/// bounds and price.
		/// </summary>
		private int maxLevel;
		private int pricePerLev;
		private int currentLevel;

		/// <summary>
		/// Each public property below wraps one of these bindings, and each setter passes false as
		/// the second argument of SetValue.
		/// </summary>
		protected readonly UIBinding.Property<string> _privateTitleProperty;
        private readonly UIBinding.Property<string> _privateLeftTimeProperty;
        private readonly UIBinding.IntProperty _privateTargetLevProperty;
        private readonly UIBinding.IntProperty _privateCostValProperty;
        private readonly UIBinding.BoolProperty _privateMoneyEnoughProperty;
        private readonly UIBinding.BoolProperty _privateIsMinProperty;
        private readonly UIBinding.BoolProperty _privateIsMaxProperty;

        public PopPage_BuyHelmetLevel() : base()
        {
			this._privateTitleProperty = new UIBinding.Property<string>();
			this._privateLeftTimeProperty = new UIBinding.Property<string>();
			this._privateTargetLevProperty = new UIBinding.IntProperty();
			this._privateCostValProperty = new UIBinding.IntProperty();
			this._privateMoneyEnoughProperty = new UIBinding.BoolProperty();
			this._privateIsMinProperty = new UIBinding.BoolProperty();
			this._privateIsMaxProperty = new UIBinding.BoolProperty();
		}

		public string Title
		{
			get
			{
				return this._privateTitleProperty.GetValue();
			}
			set
			{
				this._privateTitleProperty.SetValue(value, false);
			}
		}

		public string LeftTime
		{
			get
			{
				return this._privateLeftTimeProperty.GetValue();
			}
			set
			{
				this._privateLeftTimeProperty.SetValue(value, false);
			}
		}

		public int TargetLev
		{
			get
			{
				return this._privateTargetLevProperty.GetValue();
			}
			set
			{
				this._privateTargetLevProperty.SetValue(value, false);
			}
		}

		public int CostVal
		{
			get
			{
				return this._privateCostValProperty.GetValue();
			}
			set
			{
				this._privateCostValProperty.SetValue(value, false);
			}
		}

		public bool MoneyEnough
		{
			get
			{
				return this._privateMoneyEnoughProperty.GetValue();
			}
			set
			{
				this._privateMoneyEnoughProperty.SetValue(value, false);
			}
		}

		public bool IsMin
		{
			get
			{
				return this._privateIsMinProperty.GetValue();
			}
			set
			{
				this._privateIsMinProperty.SetValue(value, false);
			}
		}

		public bool IsMax
		{
			get
			{
				return this._privateIsMaxProperty.GetValue();
			}
			set
			{
				this._privateIsMaxProperty.SetValue(value, false);
			}
		}

		public override void OnCreate()
		{
			// The title is set once, when the page is created, and not on each bring-in.
			Title = LanguageManager.GetValue("PurchaseLevel");
		}

		public override void OnBringIn()
		{
			Refresh();
		}

		public override void OnDismiss()
		{
			// CancelInvoke stops the RefreshPerSec timer, so it does not keep running after the
			// page is gone.
			CancelInvoke();
			base.OnDismiss();
		}

		void Refresh()
		{
			var completedScore = ProfileMgr.GoldenHelmetProfile.GetCurrentScore();
			// The current level comes from the completed score through the config, so it always
			// matches the profile at bring-in.
			currentLevel = CfgDataCollection.GetGoldenHelmetCfgData().GetLevel(completedScore);
			// Each bring-in starts again at one level, so the minus button starts at its limit.
			TargetLev = 1;
			IsMin = true;
			maxLevel = CfgDataCollection.GetGoldenHelmetCfgData().MaxLevel;
			pricePerLev = CfgDataCollection.GetGoldenHelmetCfgData().DiamondPerLev;
			// For example, with maxLevel 10 and currentLevel 9, 1 + 9 >= 10 sets IsMax and no more
			// levels can be added.
			IsMax = (TargetLev + currentLevel) >= maxLevel;
			CostVal = pricePerLev;
			MoneyEnough = ResHelper.IsResEnough("diamond", CostVal);

			// The timer starts at once (delay 0) and repeats every second until CancelInvoke.
			InvokeRepeating("RefreshPerSec", 0, 1);
		}

		void RefreshPerSec()
		{
			var now = TimeManager.Inst.ServerTimestamp;
			// A null result means no season contains the current time, so the page is hidden.
			var pData = CfgDataCollection.GetGoldenHelmetCfgData().GetSeasonAtGivenTime(now);

			if (pData != null)
			{
				// 剩余时间
				var nowFormatted = TimeManager.TimestampToLocalTime(now);
				var deadlineFormatted = TimeManager.TimestampToLocalTime(pData.closeTimestamp);
				// Both timestamps go through the same local-time conversion, so their difference
				// is the time left.
				var span = deadlineFormatted - nowFormatted;
				var sec = span.TotalSeconds;

				// 剩余时间 > 0
				if (sec > 0)
				{
					LeftTime = LanguageManager.GetAddColonValue("ExpireIn", AppendPos.Rear) + "<color=#93BFF4FF>" + TimeFormatter.FormatTime(sec, TimeFormatter.TimeUnitType.t3) + "</color>";
				}
				// 剩余时间 <= 0
				else
				{
					// Stopping the timer first means the end of the season is handled only once.
					CancelInvoke();
					LeftTime = LanguageManager.GetValue("ActivityEnds");
					SeasonCloseWhileDisplay();
				}
			}
			else
			{
				SeasonCloseWhileDisplay();
			}
		}

		void SeasonCloseWhileDisplay()
		{
			this.Hide();
		}

		public void OnTapClose()
		{
			this.Hide();
		}

		public void OnTapReduce()
		{
			// One level is the lowest purchase, so the tap does nothing at the bottom.
			if (TargetLev == 1)
				return;

			TargetLev--;
			// The clamp keeps the target within [1, maxLevel - currentLevel]. For example, with
			// pricePerLev 20, a target going from 3 to 2 costs 40.
			TargetLev = UnityEngine.Mathf.Clamp(TargetLev, 1, maxLevel - currentLevel);
			CostVal = pricePerLev * TargetLev;
			IsMin = TargetLev == 1;
			// After a decrease at least one more level can be added again, so IsMax is cleared.
			IsMax = false;
			MoneyEnough = ResHelper.IsResEnough("diamond", CostVal);
		}

		public void OnTapAdd()
		{
			// Adding stops once the target would bring the player to maxLevel.
			if (TargetLev + currentLevel == maxLevel)
				return;

			TargetLev++;
			TargetLev = UnityEngine.Mathf.Clamp(TargetLev, 1, maxLevel - currentLevel);
			CostVal = pricePerLev * TargetLev;
			// For example, with maxLevel 10, currentLevel 7 and a target going from 2 to 3, 3 + 7
			// == 10 sets IsMax and the cost becomes 3 × pricePerLev.
			IsMax = (TargetLev + currentLevel) == maxLevel;
			IsMin = false;
			MoneyEnough = ResHelper.IsResEnough("diamond", CostVal);
		}

		public void OnTapOk()
		{
			// The lambda reads TargetLev and CostVal when the purchase callback runs, so it
			// applies the values the page holds at that moment.
			PurchaseWorkflow.Inst.StartPurchase("diamond", CostVal, "购买金头盔等级", () => {
				ProfileMgr.GoldenHelmetProfile.PurchaseGoldenHelmetLevel(TargetLev);
				GameAnalysis.GA_PurchaseGoldhHelmetLevel(new ResCost("diamond", CostVal));
			});
		}
	}
}
