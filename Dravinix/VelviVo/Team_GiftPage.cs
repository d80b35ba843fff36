/*
 * Lists the team's gifts and lets the user claim one. Team_GiftPage.OnRefresh fills GiftList from
 * ProfileMgr.TeamProfile.TeamGifts, reusing one TeamGiftItem row per gift through SetUp and hiding
 * rows past the end. Each row holds a claim State and a countdown, which the page's repeating
 * UpdatePerSec timer redraws once a second until the row expires; OnDismiss stops that timer.
 * Tapping receive on a claimable row sends ReceiveTeamGift, shows a tip for the outcome and shows
 * Team_GiftPage again.
 */
using GA;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UIBinding;
using UnityEngine;
using UnityEngine.UI;

namespace VelviVo
{
	using Dravinix;
	public class TeamGiftItem : UIBinding.ItemContext
	{
		private readonly UIBinding.IntProperty _privateQuantityProperty = new UIBinding.IntProperty();
		public int Quantity
		{
			get { return this._privateQuantityProperty != null ? this._privateQuantityProperty.GetValue() : 0; }
			set { this._privateQuantityProperty.SetValue(value, false); }
		}

		private readonly UIBinding.IntProperty _privateGiftCountProperty = new UIBinding.IntProperty();
		public int GiftCount
		{
			get { return this._privateGiftCountProperty != null ? this._privateGiftCountProperty.GetValue() : 0; }
			set { this._privateGiftCountProperty.SetValue(value, false); }
		}

		private readonly UIBinding.BoolProperty _privateYouAreTycoonProperty = new UIBinding.BoolProperty();
		public bool YouAreTycoon
		{
			get { return this._privateYouAreTycoonProperty != null ? this._privateYouAreTycoonProperty.GetValue() : false; }
			set { this._privateYouAreTycoonProperty.SetValue(value, false); }
		}

		private readonly UIBinding.Property<string> _privateTycoonNameProperty = new UIBinding.Property<string>();
		public string TycoonName
		{
			get { return this._privateTycoonNameProperty != null ? this._privateTycoonNameProperty.GetValue() : null; }
			set { this._privateTycoonNameProperty.SetValue(value, false); }
		}

		private readonly UIBinding.BoolProperty _privateIsVipProperty = new UIBinding.BoolProperty();
		public bool IsVip
		{
			get { return this._privateIsVipProperty != null ? this._privateIsVipProperty.GetValue() : false; }
			set { this._privateIsVipProperty.SetValue(value, false); }
		}

		private readonly UIBinding.IntProperty _privateStateProperty = new UIBinding.IntProperty();
		public int State
		{
			get { return this._privateStateProperty != null ? this._privateStateProperty.GetValue() : 0; }
			set { this._privateStateProperty.SetValue(value, false); }
		}

		private readonly UIBinding.IntProperty _privateLeftCountProperty = new UIBinding.IntProperty();
		public int LeftCount
		{
			get { return this._privateLeftCountProperty != null ? this._privateLeftCountProperty.GetValue() : 0; }
			set { this._privateLeftCountProperty.SetValue(value, false); }
		}

		private readonly UIBinding.Property<string> _privateLeftTimeProperty = new UIBinding.Property<string>();
		public string LeftTime
		{
			get { return this._privateLeftTimeProperty != null ? this._privateLeftTimeProperty.GetValue() : null; }
			set { this._privateLeftTimeProperty.SetValue(value, false); }
		}

		private readonly UIBinding.BoolProperty _privateVisibleProperty = new UIBinding.BoolProperty();
		public bool Visible
		{
			get { return this._privateVisibleProperty != null ? this._privateVisibleProperty.GetValue() : false; }
			set { this._privateVisibleProperty.SetValue(value, false); }
		}

		/// <summary>
		/// Kept so the countdown and the receive request can use the gift's Time and id after
		/// SetUp.
		/// </summary>
		private TeamGift _gift;

		/// <summary>
		/// State is 1 when the user's id is in ReceiveInfo. Otherwise it is 0 while LeftCount is
		/// above zero and 2 when none are left, and only 0 lets OnTapReceive send a request. For a
		/// gift whose TycoonId is the user's own id, State, TycoonName and IsVip are not assigned
		/// here.
		/// </summary>
		public void SetUp(TeamGift gift)
		{
			this._gift = gift;
			this.Quantity = gift.Quantity;
			this.LeftCount = gift.LeftCount;
			this.YouAreTycoon = gift.TycoonId == UserProfile.Inst.id;

			if (!this.YouAreTycoon)
			{
				if (gift.ReceiveInfo.Contains(UserProfile.Inst.id))
				{
					this.State = 1;
				}
				else
				{
					this.State = (gift.LeftCount > 0 ? 0 : 2);
				}
			}
			if (!this.YouAreTycoon)
			{
				this.TycoonName = gift.TycoonAilas;
				this.IsVip = gift.IsVip;
			}

			// Visible must be set before UpdatePerSec, which does nothing for a hidden row.
			this.Visible = true;
			this.UpdatePerSec();
		}

		public void UpdatePerSec()
		{
			if (this.Visible)
			{
				// The gift lasts 86400 seconds from its Time, so with 3600 seconds elapsed,
				// timeLeft is 82800. The text is updated first; once timeLeft reaches zero the row
				// hides, and the Visible check then stops further updates.
				double timeLeft = 86400.0 - (TimeManager.Inst.ServerTimestamp - this._gift.Time);
				this.LeftTime = LanguageManager.GetValue("ExpireIn") + LanguageManager.GetValue(":") + "<color=#93BFF4FF>" + TimeFormatter.FormatTime(timeLeft, TimeFormatter.TimeUnitType.t1) + "</color>";

				if (timeLeft <= 0.0)
				{
					this.Visible = false;
				}
			}
		}

		public void OnTapReceive()
		{
			if (this.State != 0)
				return;

			// The continuation runs on the captured synchronization context, so the tip and page
			// calls happen in the caller's context.
			Client.Request("ReceiveTeamGift", this._gift.id).ContinueWith(delegate(System.Threading.Tasks.Task<JsonRPCResult> t)
			{
				string value = string.Empty;
				if (t.Result.Success)
				{
					// Only a successful claim reports the gift's diamond Quantity to analytics.
					GameAnalysis.GiveData("diamond", this._gift.Quantity, "战队礼包领取");

					string text = "ReceiveTeamGiftSuccess";
					TipsMar.Inst.Create(LanguageManager.GetValue(text, this.Quantity, TipsType.CommonBuy), TipsType.Common);
				}
				else
				{
					// Codes -50123 and -50120 use the code's own text as the language key, while
					// -50121 and -50122 map to named keys. Any other code leaves value empty.
					switch (t.Result.Code)
					{
						case -50123:
						case -50120:
						{
							value = t.Result.Code.ToString();
							break;
						}
						case -50121:
						{
							value = "ReceiveTeamGiftFailed_3";
							break;
						}
						case -50122:
						{
							value = "ReceiveTeamGiftFailed_2";
							break;
						}
					}
					TipsMar.Inst.Create(LanguageManager.GetValue(value), TipsType.Common);
				}
				// Runs after success and failure alike, showing the gift page again.
				PageMgr.ShowPopPage("Team_GiftPage", null);
			}, TaskScheduler.FromCurrentSynchronizationContext());
		}
	}

	public class Team_GiftPage : AbstractPage
	{
		private readonly UIBinding.Property<string> _privateTitleProperty = new UIBinding.Property<string>();
		public string Title
		{
			get { return this._privateTitleProperty != null ? this._privateTitleProperty.GetValue() : null; }
			set { this._privateTitleProperty.SetValue(value, false); }
		}

		public ScrollRect scrollRect;

		private readonly UIBinding.Collection<TeamGiftItem> _privateGiftList = new UIBinding.Collection<TeamGiftItem>();
		public UIBinding.Collection<TeamGiftItem> GiftList
		{
			get { return this._privateGiftList != null ? this._privateGiftList : null; }
		}

		private readonly UIBinding.BoolProperty _privateNoGiftProperty = new UIBinding.BoolProperty();
		public bool NoGift
		{
			get { return this._privateNoGiftProperty != null ? this._privateNoGiftProperty.GetValue() : false; }
			set { this._privateNoGiftProperty.SetValue(value, false); }
		}

		public override void OnCreate()
		{
			this.Title = LanguageManager.GetValue("TeamGift");
		}
		public override void OnBringIn()
		{
			// A vertical normalized position of 1 is the top, so the list opens scrolled to its
			// first gift.
			if (this.scrollRect != null) { this.scrollRect.verticalNormalizedPosition = 1f; }
		}

		public override void OnRefresh()
		{
			List<TeamGift> teamGifts = ProfileMgr.TeamProfile.TeamGifts;
			this.NoGift = (teamGifts.Count == 0);

			int i;
			// Rows are reused by index. i keeps its value, so the next loop hides every row beyond
			// the gift count instead of removing it.
			for (i = 0; i < teamGifts.Count; i++)
			{
				TeamGiftItem item = UIBindingHelper.GetItem<TeamGiftItem>(i, this.GiftList);
				item.SetUp(teamGifts[i]);
			}

			for (; i < this.GiftList.Count; i++)
			{
				TeamGiftItem item = this.GiftList.GetItem(i);
				item.Visible = false;
			}

			// The timer first fires after one second and then repeats every second. The IsInvoking
			// check keeps repeated refreshes from stacking timers, and Invoke finds the method by
			// name, so the string must match UpdatePerSec.
			if (teamGifts.Count > 0 && !this.IsInvoking("UpdatePerSec"))
			{
				this.InvokeRepeating("UpdatePerSec", 1f, 1f);
			}
		}

		public override void OnDismiss()
		{
			if (this.IsInvoking("UpdatePerSec"))
			{
				this.CancelInvoke("UpdatePerSec");
			}
		}

		public void OnTapClose()
		{
			this.Hide();
		}

		/// <summary>
		/// Ticks each row whose index is below both the gift count and the row count; expired rows
		/// skip their own work through their Visible check.
		/// </summary>
		private void UpdatePerSec()
		{
			List<TeamGift> teamGifts = ProfileMgr.TeamProfile.TeamGifts;

			for (int i = 0; i < teamGifts.Count; i++)
			{
				if (this.GiftList.Count > i)
				{
					TeamGiftItem item = UIBindingHelper.GetItem<TeamGiftItem>(i, this.GiftList);
					item.UpdatePerSec();
				}
			}
		}
	}
}
