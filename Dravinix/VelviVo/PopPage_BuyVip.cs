/*
 * Shows a VIP purchase popup with a list of VIP rewards and the time left on the current VIP.
 * PopPage_BuyVip reads the VIP id from Param["Id"] on bring-in and stores it in the model. It
 * fills the model's title, price, duration and affordability from the VIP config, then builds one
 * VipListItem row per extra-reward entry plus one fixed final row. A one-second timer updates the
 * time-left label until the page is dismissed. The model's SureBtn uses the stored id to start the
 * purchase and then closes the page.
 */
using System.Collections.Generic;

namespace VelviVo
{
	using Dravinix;
	/// <summary>
	/// This is one row of the reward list, holding the icon name, the text, and the icon's scale
	/// and rotation for binding.
	/// </summary>
	public class VipListItem
	 : UIBinding.ItemContext
	{
		private readonly UIBinding.Property<string> _privateRewardIconProperty;
		private readonly UIBinding.Property<string> _privateRewardInfoProperty;
		private readonly UIBinding.Vector3Property _privateIconScaleProperty;
		private readonly UIBinding.Vector3Property _privateIconEuleraProperty;

		public VipListItem() : base()
		{
			this._privateRewardIconProperty = new UIBinding.Property<string>();
			this._privateRewardInfoProperty = new UIBinding.Property<string>();
			this._privateIconScaleProperty = new UIBinding.Vector3Property();
			this._privateIconEuleraProperty = new UIBinding.Vector3Property();
		}
		public string RewardIcon
		{
			get
			{
				return this._privateRewardIconProperty.GetValue();
			}
			set
			{
				this._privateRewardIconProperty.SetValue(value, false);
			}
		}
		public string RewardInfo
		{
			get
			{
				return this._privateRewardInfoProperty.GetValue();
			}
			set
			{
				this._privateRewardInfoProperty.SetValue(value, false);
			}
		}

		public UnityEngine.Vector3 IconScale
		{
			get
			{
				return this._privateIconScaleProperty.GetValue();
			}
			set
			{
				this._privateIconScaleProperty.SetValue(value, false);
			}
		}

		public UnityEngine.Vector3 IconEulera
		{
			get
			{
				return this._privateIconEuleraProperty.GetValue();
			}
			set
			{
				this._privateIconEuleraProperty.SetValue(value, false);
			}
		}
	}

	public class PopPage_BuyVipModel
	: AbstractMode
	{
		/// <summary>
		/// DisplayReward fills the rows by index through UIBindingHelper.GetItem.
		/// </summary>
		private readonly UIBinding.Collection<VipListItem> _privateItemList;
		private readonly UIBinding.Property<string> _privateTitleProperty;
		private readonly UIBinding.Property<string> _privateTimeProperty;
		private readonly UIBinding.BoolProperty _privateIsVipProperty;
		private readonly UIBinding.Property<string> _privateDayNumProperty;
		private readonly UIBinding.Property<string> _privateMoneyNumProperty;
		private readonly UIBinding.BoolProperty _privateMoneyEnoughProperty;
		/// <summary>
		/// The page sets mId in OnBringIn before the confirm button can use it.
		/// </summary>
		public int mId;
		/// <summary>
		/// InitPage sets costId as the string form of the price's cost type.
		/// </summary>
		public string costId;
		public PopPage_BuyVipModel(PopPage_BuyVip pPopPage_BuyVip) : base(pPopPage_BuyVip)
		{
			this._privateItemList = new UIBinding.Collection<VipListItem>();
			this._privateTitleProperty = new UIBinding.Property<string>();
			this._privateTimeProperty = new UIBinding.Property<string>();
			this._privateIsVipProperty = new UIBinding.BoolProperty();
			this._privateDayNumProperty = new UIBinding.Property<string>();
			this._privateMoneyNumProperty = new UIBinding.Property<string>();
			this._privateMoneyEnoughProperty = new UIBinding.BoolProperty();
		}
		public UIBinding.Collection<VipListItem> ItemList
		{
			get
			{
				return this._privateItemList;
			}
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
		public string Time
		{
			get
			{
				return this._privateTimeProperty.GetValue();
			}
			set
			{
				this._privateTimeProperty.SetValue(value, false);
			}
		}
		public bool IsVip
		{
			get
			{
				return this._privateIsVipProperty.GetValue();
			}
			set
			{
				this._privateIsVipProperty.SetValue(value, false);
			}
		}
		public string DayNum
		{
			get
			{
				return this._privateDayNumProperty.GetValue();
			}
			set
			{
				this._privateDayNumProperty.SetValue(value, false);
			}
		}
		public string MoneyNum
		{
			get
			{
				return this._privateMoneyNumProperty.GetValue();
			}
			set
			{
				this._privateMoneyNumProperty.SetValue(value, false);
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
		public void SureBtn()
		{
			// The resource type comes from the store exchange item with the same id, while the
			// amount comes from the VIP config price.
			ResExchangeItem pData = CfgDataCollection.GetStorePropCfgData().GetResExchangeItem(mId);
			PurchaseWorkflow.Inst.StartPurchase(pData.fromRes, 
				CfgDataCollection.GetVipCfgData().GetVipCfgInfo(mId).price.CostValue, "购买会员", () => {
				ProfileMgr.VipProfile.PurchaseVip(mId);
			});
			// The page closes right after the purchase is started, not inside the completion
			// callback.
			OnTapClose();
		}
	}

	public class PopPage_BuyVip : AbstractPage<PopPage_BuyVipModel>
    {
		public override void OnCreate()
		{
		}
		
        public override void OnBringIn()
		{
			// Param must hold an int under the key "Id", since it is unboxed straight to int.
			int pId = (int)Param["Id"];
			StandardModel.mId = pId;
			InitPage(pId);
			DisplayReward(pId);
			// The label updates at once and then every second, and OnDismiss cancels it by the
			// same method name.
			InvokeRepeating("SetTimeLable", 0, 1);
		}
		
        public override void OnDismiss()
		{
			CancelInvoke("SetTimeLable");
		}
		
        void InitPage(int pId)
		{
			StandardModel.Title = LanguageManager.GetValue("BuyVip");
			StandardModel.IsVip = ProfileMgr.VipProfile.IsVip();
			VipCfgInfo pData = CfgDataCollection.GetVipCfgData().GetVipCfgInfo(pId);
			StandardModel.MoneyNum = pData.price.CostValue.ToString();
			// The VIP duration (sustain) is formatted with unit type t2 to show the number of
			// days.
			StandardModel.DayNum = TimeFormatter.FormatTime(pData.sustain, TimeFormatter.TimeUnitType.t2);
			StandardModel.costId = pData.price.CostType + "";
			// Whether the player can afford the VIP is checked against the resource named by the
			// price's cost type.
			StandardModel.MoneyEnough = ResHelper.IsResEnough(StandardModel.costId, pData.price.CostValue);
			DisplayReward(pId);
		}
		
        void DisplayReward(int pId)
		{
			// GetRewardIcon receives pScale and pEulera by ref and may change them. They are not
			// reset each loop, so one row's values carry into the next unless they are
			// overwritten.
			UnityEngine.Vector3 pScale = UnityEngine.Vector3.one;
			UnityEngine.Vector3 pEulera = UnityEngine.Vector3.zero;
			List<VipExtraCfgInfo> pItem = CfgDataCollection.GetVipCfgData().VipExtraData();
			// The loop runs Count + 1 times, and the extra pass makes a fixed last row. For
			// example, with 3 entries, rows 0 to 2 come from the config, and row 3 shows
			// "Avatar_Box_VIP" at scale 1.2 with the text "VIPReward_4".
			for (int i = 0; i < pItem.Count + 1; i++)
			{
				VipExtraCfgInfo vip = i < pItem.Count ? pItem[i] : null;
				VipListItem pChild = UIBinding.UIBindingHelper.GetItem<VipListItem>(i, StandardModel.ItemList);
				pChild.RewardIcon = i < pItem.Count ? UIDataUtils.GetRewardIcon(vip.icon, ref pEulera, ref pScale) : "Avatar_Box_VIP";
				pChild.IconScale = i < pItem.Count ? pScale : new UnityEngine.Vector3(1.2f, 1.2f, 1.2f);
				pChild.IconEulera = i < pItem.Count ? pEulera : UnityEngine.Vector3.zero;
				// The text key is "VIPReward_" followed by i + 1, formatted with n × 100, so an n
				// of 0.2 shows 20.
				pChild.RewardInfo = i < pItem.Count ? string.Format(LanguageManager.GetValue("VIPReward_" + (i + 1)), vip.n * 100f) : LanguageManager.GetValue("VIPReward_4");
			}
		}

		void SetTimeLable()
		{
			// VipProfile.GetLeftTime is formatted with unit type t1 on each tick.
			StandardModel.Time = TimeFormatter.FormatTime(ProfileMgr.VipProfile.GetLeftTime(), TimeFormatter.TimeUnitType.t1);
		}
    }
}
