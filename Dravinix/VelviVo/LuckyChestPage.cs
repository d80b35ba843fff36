/*
 * Runs the lucky chest page: the player picks one of three chest tiers, sees the single and
 * ten-draw prices, and starts a purchase for either. ActiveIndex picks the tier, and the chest ids
 * derived from it drive every config lookup, price, countdown and reward plane list. The bound
 * properties are what the UI shows. OnCreate, OnBringIn, OnDismiss and OnDestroy add and remove
 * the profile listener and the item-select handler in matching pairs. The shared costId field is
 * written by the refresh methods and read by both purchase taps.
 */
using GA;
using System.Collections.Generic;
using UIBinding;
using UnityEngine;
using UnityEngine.UI;

namespace VelviVo
{
	using Dravinix;
	public class LuckyChestPage : AbstractPage
	{
		/// <summary>
		/// Optional; every use checks for null and then resets it to the top (normalized position
		/// 1).
		/// </summary>
		public ScrollRect scroll;

		private readonly IntProperty _privateActiveIndexProperty = new IntProperty();

		private readonly IntProperty _privateCoinLNumProperty = new IntProperty();

		private readonly IntProperty _privateOnceStateProperty = new IntProperty();

		private readonly IntProperty _privateOnceCostValProperty = new IntProperty();

		private readonly Property<string> _privateCostIconProperty = new Property<string>();

		private readonly Vector3Property _privateCostIconScaleProperty = new Vector3Property();

		private readonly Vector3Property _privateOnceScaleProperty = new Vector3Property();

		private readonly Property<string> _privateOnceLabelProperty = new Property<string>();

		private readonly Property<string> _privateOnceTipProperty = new Property<string>();

		private readonly BoolProperty _privateOnceMoneyEnoughProperty = new BoolProperty();

		private readonly IntProperty _privateMultiCostValProperty = new IntProperty();

		private readonly Property<string> _privateMultiLabelProperty = new Property<string>();

		private readonly Property<string> _privateMultiTipProperty = new Property<string>();

		private readonly BoolProperty _privateMultiMoneyEnoughProperty = new BoolProperty();

		private readonly BoolProperty _privateHideGameObjectProperty = new BoolProperty();

		private readonly Collection<ResContext> _privateResList = new Collection<ResContext>();

		private readonly Collection<RewardPlaneContext> _privateRewardPlaneList = new Collection<RewardPlaneContext>();

		/// <summary>
		/// Page to go back to in OnTapReturn; null when the opening Param did not name one.
		/// </summary>
		private string fromBasePage;

		/// <summary>
		/// Price type of the chest refreshed last. Refresh runs RefreshMultiChest after
		/// RefreshOnceChest, so the multi chest's price type is left here when the purchase taps
		/// read it.
		/// </summary>
		private string costId;

		public int ActiveIndex
		{
			get
			{
				return _privateActiveIndexProperty.GetValue();
			}
			set
			{
				_privateActiveIndexProperty.SetValue(value);
			}
		}

		public int CoinLNum
		{
			get
			{
				return _privateCoinLNumProperty.GetValue();
			}
			set
			{
				_privateCoinLNumProperty.SetValue(value);
			}
		}

		public int OnceState
		{
			get
			{
				return _privateOnceStateProperty.GetValue();
			}
			set
			{
				_privateOnceStateProperty.SetValue(value);
			}
		}

		public int OnceCostVal
		{
			get
			{
				return _privateOnceCostValProperty.GetValue();
			}
			set
			{
				_privateOnceCostValProperty.SetValue(value);
			}
		}

		public string CostIcon
		{
			get
			{
				return _privateCostIconProperty.GetValue();
			}
			set
			{
				_privateCostIconProperty.SetValue(value);
			}
		}

		public Vector3 CostIconScale
		{
			get
			{
				return _privateCostIconScaleProperty.GetValue();
			}
			set
			{
				_privateCostIconScaleProperty.SetValue(value);
			}
		}

		public Vector3 OnceScale
		{
			get
			{
				return _privateOnceScaleProperty.GetValue();
			}
			set
			{
				_privateOnceScaleProperty.SetValue(value);
			}
		}

		public string OnceLabel
		{
			get
			{
				return _privateOnceLabelProperty.GetValue();
			}
			set
			{
				_privateOnceLabelProperty.SetValue(value);
			}
		}

		public string OnceTip
		{
			get
			{
				return _privateOnceTipProperty.GetValue();
			}
			set
			{
				_privateOnceTipProperty.SetValue(value);
			}
		}

		public bool OnceMoneyEnough
		{
			get
			{
				return _privateOnceMoneyEnoughProperty.GetValue();
			}
			set
			{
				_privateOnceMoneyEnoughProperty.SetValue(value);
			}
		}

		public int MultiCostVal
		{
			get
			{
				return _privateMultiCostValProperty.GetValue();
			}
			set
			{
				_privateMultiCostValProperty.SetValue(value);
			}
		}

		public string MultiLabel
		{
			get
			{
				return _privateMultiLabelProperty.GetValue();
			}
			set
			{
				_privateMultiLabelProperty.SetValue(value);
			}
		}

		public string MultiTip
		{
			get
			{
				return _privateMultiTipProperty.GetValue();
			}
			set
			{
				_privateMultiTipProperty.SetValue(value);
			}
		}

		public bool MultiMoneyEnough
		{
			get
			{
				return _privateMultiMoneyEnoughProperty.GetValue();
			}
			set
			{
				_privateMultiMoneyEnoughProperty.SetValue(value);
			}
		}

		public bool HideGameObject
		{
			get
			{
				return _privateHideGameObjectProperty.GetValue();
			}
			set
			{
				_privateHideGameObjectProperty.SetValue(value);
			}
		}

		public Collection<ResContext> ResList
		{
			get
			{
				return _privateResList;
			}
		}

		public Collection<RewardPlaneContext> RewardPlaneList
		{
			get
			{
				return _privateRewardPlaneList;
			}
		}

		/// <summary>
		/// Maps the tier to the single-draw chest id: 1 gives 3, 2 gives 5, and 0 or any other
		/// value gives 1.
		/// </summary>
		private int OnceChestId
		{
			get
			{
				return (ActiveIndex != 1) ? ((ActiveIndex != 2) ? 1 : 5) : 3;
			}
		}

		/// <summary>
		/// Same mapping for the ten-draw chest, one id higher: 1 gives 4, 2 gives 6, otherwise 2.
		/// </summary>
		private int MultiChestId
		{
			get
			{
				return (ActiveIndex != 1) ? ((ActiveIndex != 2) ? 2 : 6) : 4;
			}
		}

		public override void OnCreate()
		{
			InitResList();
			OnceLabel = LanguageManager.GetValue("OpenNum", 1);
			MultiLabel = LanguageManager.GetValue("OpenNum", 10);
			// Registered once per page instance and removed only in OnDestroy, so it stays active
			// while the page is dismissed.
			Messenger.AddListener("UserProfileUpdated", OnUserProfileUpdate);
		}

		public override void OnBringIn()
		{
			MonoSingleton<LuckyChestManager>.Inst.EnterLuckyChestPage();
			HideGameObject = false;
			// ActiveIndex changes only when "index" is passed. OnDismiss clears Param, so a later
			// bring-in without an index keeps the last tier.
			fromBasePage = (Param.ContainsKey("fromBasePage") ? ((string)Param["fromBasePage"]) : null);
			if (Param.ContainsKey("index"))
			{
				ActiveIndex = (int)Param["index"];
				if (scroll != null)
				{
					scroll.verticalNormalizedPosition = 1f;
				}
			}
			// Refresh already runs the single-chest update. OnUserProfileUpdate then runs it
			// again, cancelling and restarting the countdown, and also updates the coin count and
			// resource bar.
			Refresh(focusing: true);
			OnUserProfileUpdate();
			// Removed in OnDismiss. Without that pairing, each bring-in would add the handler
			// again and one tap would redirect several times.
			RewardPlaneList.OnItemSelect += RewardPlaneList_OnItemSelect;
		}

		public override void OnDismiss()
		{
			base.OnDismiss();
			// Clearing here stops a stale "index" or "fromBasePage" from applying to the next
			// bring-in.
			Param.Clear();
			RewardPlaneList.OnItemSelect -= RewardPlaneList_OnItemSelect;
			// The manager may already be gone, for example during teardown, so its existence is
			// checked before calling it.
			if (MonoSingleton<LuckyChestManager>.Exist())
			{
				MonoSingleton<LuckyChestManager>.Inst.ExitLuckyChestPage();
			}
		}

		public override void OnDestroy()
		{
			Messenger.RemoveListener("UserProfileUpdated", OnUserProfileUpdate);
			base.OnDestroy();
		}

		/// <summary>
		/// focusing is true only on bring-in. Tier taps and failed purchases pass false.
		/// </summary>
		private void Refresh(bool focusing)
		{
			MonoSingleton<LuckyChestManager>.Inst.FocusLuckyChest(MultiChestId, focusing);
			RefreshOnceChest();
			RefreshMultiChest();
		}

		private void OnUserProfileUpdate()
		{
			// Reached both from the "UserProfileUpdated" message and directly from OnBringIn.
			CoinLNum = Singleton<UserProfile>.Inst.CoinL;
			for (int i = 0; i < ResList.Count; i++)
			{
				ResContext item = ResList.GetItem(i);
				item.Refresh();
			}
			OnUserProfileUpdate_OnceChest(OnceChestId);
			OnUserProfileUpdate_MultiChest();
		}

		private void RewardPlaneList_OnItemSelect(ItemContext itemContext)
		{
			// The list holds only items created as RewardPlaneContext in RefreshMultiChest, so the
			// cast is expected to succeed.
			RewardPlaneContext rewardPlaneContext = itemContext as RewardPlaneContext;
			// Passes the current tier back as "index", so returning from the close-up can reopen
			// the same tier.
			PageHepler.RedircetToBasePage("CloseUpPage", "LuckyChestPage", null, null, null, PageParam.Hash("index", ActiveIndex, "planeId", rewardPlaneContext.planeId));
			RewardPlaneList.SelectedItem = null;
		}

		private void RefreshOnceChest()
		{
			int onceChestId = OnceChestId;
			LuckyChestCfgItem cfgItem = CfgDataCollection.GetLuckyChestCfgData().GetCfgItem(onceChestId);
			costId = cfgItem.priceType;
			CostIcon = UIDataUtils.GetResIcon(costId);
			// Ids up to 2 (the default tier) use full scale. Ids 3 to 6 are shrunk to 0.3 on every
			// axis.
			OnceScale = ((onceChestId <= 2) ? Vector3.one : new Vector3(0.3f, 0.3f, 0.3f));
			OnUserProfileUpdate_OnceChest(onceChestId);
		}

		private void OnUserProfileUpdate_OnceChest(int chestId)
		{
			// Cancels every pending Invoke on this component, including a running RefreshPerSec,
			// before a fresh countdown may start.
			CancelInvoke();
			LuckyChestCfgItem cfgItem = CfgDataCollection.GetLuckyChestCfgData().GetCfgItem(chestId);
			double remainingTimeSec = 0.0;
			// A free chest shows state 0 with cost 0 and starts no timer, so OnceTip and
			// OnceMoneyEnough keep their previous values.
			if (ProfileMgr.LuckyChestProfile.IsFreeNow(chestId, out remainingTimeSec))
			{
				OnceState = 0;
				OnceCostVal = 0;
				return;
			}
			// Not free: the tip shows the time left from remainingTimeSec, and the price depends
			// on whether half price applies.
			OnceTip = TimeFormatter.ConvertToTime((float)remainingTimeSec);
			if (ProfileMgr.LuckyChestProfile.IsHalfPriceNow(chestId))
			{
				OnceState = 1;
				// State 1 takes priceValueSec from the config. State 2 below takes the full
				// priceValue.
				OnceCostVal = cfgItem.priceValueSec;
			}
			else
			{
				OnceState = 2;
				OnceCostVal = cfgItem.priceValue;
			}
			OnceMoneyEnough = ResHelper.IsResEnough(costId, OnceCostVal);
			// Delay 0 and period 1 means the first tick runs at once and then every second until
			// cancelled.
			InvokeRepeating("RefreshPerSec", 0f, 1f);
		}

		/// <summary>
		/// Counts down once per second. It stops itself the first time the chest becomes free,
		/// switching the display to state 0 with cost 0.
		/// </summary>
		private void RefreshPerSec()
		{
			double remainingTimeSec = 0.0;
			if (ProfileMgr.LuckyChestProfile.IsFreeNow(OnceChestId, out remainingTimeSec))
			{
				OnceState = 0;
				OnceCostVal = 0;
				CancelInvoke();
			}
			else
			{
				OnceTip = TimeFormatter.ConvertToTime((float)remainingTimeSec);
			}
		}

		private void OnUserProfileUpdate_MultiChest()
		{
			int multiChestId = MultiChestId;
			LuckyChestCfgItem cfgItem = CfgDataCollection.GetLuckyChestCfgData().GetCfgItem(multiChestId);
			MultiMoneyEnough = ResHelper.IsResEnough(cfgItem.priceType, cfgItem.priceValue);
		}

		/// <summary>
		/// Strict less-than, so equal ids compare false. The list order comes from how
		/// Sort.QuikSort uses this result.
		/// </summary>
		private bool Comparison(int p1, int p2)
		{
			return p1 < p2;
		}

		private void RefreshMultiChest()
		{
			if (scroll != null)
			{
				scroll.verticalNormalizedPosition = 1f;
			}
			int multiChestId = MultiChestId;
			LuckyChestCfgItem cfgItem = CfgDataCollection.GetLuckyChestCfgData().GetCfgItem(multiChestId);
			costId = cfgItem.priceType;
			CostIcon = UIDataUtils.GetResIcon(costId);
			// Same rule as OnceScale: multi ids 1 and 2 keep full scale, while 4 and 6 get 0.3.
			CostIconScale = ((multiChestId <= 2) ? Vector3.one : new Vector3(0.3f, 0.3f, 0.3f));
			MultiCostVal = cfgItem.priceValue;
			MultiMoneyEnough = ResHelper.IsResEnough(costId, MultiCostVal);
			MultiTip = GetMultiTip();
			List<int> coreRewardPlaneList = CfgDataCollection.GetLuckyChestCfgData().GetCoreRewardPlaneList(multiChestId);
			// Sorts by descending plane id, so the reward planes keep a stable order on screen.
			Sort.QuikSort(coreRewardPlaneList, Comparison);
			int count = coreRewardPlaneList.Count;
			for (int i = 0; i < count; i++)
			{
				int num = coreRewardPlaneList[i];
				// GetItem supplies the item for slot i in RewardPlaneList, and its fields are then
				// overwritten for the current tier.
				RewardPlaneContext item = UIBindingHelper.GetItem<RewardPlaneContext>(i, RewardPlaneList);
				item.planeId = num;
				item.PlaneName = LocalizeUtils.GetPlaneCode(num);
				item.PlaneIcon = UIDataUtils.GetPlaneTexture(CfgDataCollection.GetCoatCfgData().GetDefaultCoat(num));
				PlaneCategory planeCategory = CfgDataCollection.GetPlaneEtcInfoCfgData().GetPlaneCategory(num);
				item.BgIcon = UIDataUtils.GetLuckyRewardPlaneBgIcon(MultiChestId);
				item.CatIcon = UIDataUtils.GetPlaneCategoryIcon(planeCategory, false);
				item.PlanePower = MatchFactorCalc.GetDisplayCombatPower(num);
			}
			// Trims RewardPlaneList to count entries, so a tier with fewer core planes shows none
			// left over from the previous tier.
			PageHepler.RemoveMoreoutItem(count, RewardPlaneList);
		}

		private string GetMultiTip()
		{
			// Tiers 1 and 2 insert a colored letter into the "PlaneAtLeast" text. Tier 0 and any
			// other value give an empty tip.
			switch (ActiveIndex)
			{
			case 1:
				return LanguageManager.GetValue("PlaneAtLeast", "<color=#AB8EF5FF>A</color>");
			case 2:
				return LanguageManager.GetValue("PlaneAtLeast", "<color=#EBD43C>S</color>");
			default:
				return string.Empty;
			}
		}

		private void InitResList()
		{
			// Order here sets the slot order of the resource bar: slot 0, 1 and 2.
			List<string> list = new List<string>
			{
				"diamond",
				"gold",
				"keyC"
			};
			int count = list.Count;
			for (int i = 0; i < count; i++)
			{
				ResContext item = UIBindingHelper.GetItem<ResContext>(i, ResList);
				item.Init(list[i], true);
				item.Active = true;
				item.fromBasePage = "LuckyChestPage";
				item.Refresh();
			}
		}

		public void OnTapReturn()
		{
			// Ignored until the bring-in transition has finished, which blocks navigation in the
			// middle of an animation.
			if (IsFinishedBringIn)
			{
				Hide();
				PageHepler.ReturnToPage(fromBasePage);
			}
		}

		public void OnTapStore()
		{
			if (IsFinishedBringIn)
			{
				Hide();
				PageHepler.RedircetToBasePage("HypermarketPage", base.PageName);
			}
		}

		public void OnTapInfo()
		{
			// Chests 1, 3 and 5 are the single-draw chests of the three tiers. Their intervals are
			// divided by 3600, so 7200 becomes 2.
			LuckyChestCfgItem cfgItem = CfgDataCollection.GetLuckyChestCfgData().GetCfgItem(1);
			float num = cfgItem.resetInterval / 3600f;
			cfgItem = CfgDataCollection.GetLuckyChestCfgData().GetCfgItem(3);
			float num2 = cfgItem.resetInterval / 3600f;
			// Reward counts are read only for chests 3 and 5, not chest 1, matching the five
			// values the "LuckyChestTips" text receives.
			int rewardNum = cfgItem.rewardNum;
			cfgItem = CfgDataCollection.GetLuckyChestCfgData().GetCfgItem(5);
			float num3 = cfgItem.resetInterval / 3600f;
			int rewardNum2 = cfgItem.rewardNum;
			PageMgr.ShowPopPage("PopPage_InfoWithPoints", PageParam.Hash("title", LanguageManager.GetValue("TopGun_Intro"), "msg", LanguageManager.GetValue("LuckyChestTips", new object[] { num, num2, rewardNum, num3, rewardNum2 })));
		}

		public void OnTapRewardInfo()
		{
			// Shows the reward detail of the current tier's ten-draw chest.
			PageMgr.ShowPopPage("PopPage_ChestRewardDetail", PageParam.Hash("id", MultiChestId));
		}

		public void OnTapChestRare()
		{
			ActiveIndex = 0;
			Refresh(focusing: false);
		}

		public void OnTapChestEpic()
		{
			ActiveIndex = 1;
			Refresh(focusing: false);
		}

		public void OnTapChestLegend()
		{
			ActiveIndex = 2;
			Refresh(focusing: false);
		}

		public void OnTapExchange()
		{
			PageMgr.ShowPopPage("PopPage_LuckyExchange");
		}

		public void OnTapOnce()
		{
			// Without connectivity, the disconnect page opens instead and no purchase starts.
			if (!Common.Utility.InternetReachabe)
			{
				PageHepler.ShowDisconnectPage();
				return;
			}
			// Hidden while the purchase runs. The second delegate clears the flag again.
			HideGameObject = true;
			// The label starts with the GetDetail prefix for the current OnceState, followed by a
			// tier text picked by costId and ActiveIndex.
			Singleton<PurchaseWorkflow>.Inst.StartPurchase(costId, OnceCostVal, GetDetail() + ((costId == "gold") ? "单抽抽稀有宝箱" : ((ActiveIndex == 1) ? "单抽史诗宝箱" : "单抽传奇宝箱")), delegate
			{
				MonoSingleton<LuckyChestManager>.Inst.PlayOpenChestAnim();
				// Runs in the success delegate, after PurchaseWorkflow calls it back, not at tap
				// time.
				ProfileMgr.LuckyChestProfile.PurchaseLuckyChest(OnceChestId);
				if (costId == "gold")
				{
					GameAnalysis.GA_LuckyChest(new ResCost(CostType.gold.ToString(), OnceCostVal), GetDetail() + "稀有宝箱", false);
				}
				else
				{
					GameAnalysis.GA_LuckyChest(new ResCost(CostType.keyC.ToString(), OnceCostVal), GetDetail() + ((ActiveIndex == 1) ? "史诗宝箱" : "传奇宝箱"), false);
					// When the price type is not "gold", the draw also reports "coinL": 2 for tier
					// 1, otherwise 5. OnTapMulti reports 20 and 50.
					GameAnalysis.GiveData("coinL", (ActiveIndex == 1) ? 2 : 5, (ActiveIndex == 1) ? "单抽史诗宝箱" : "单抽传奇宝箱");
				}
			}, delegate
			{
				HideGameObject = false;
			});
		}

		public void OnTapMulti()
		{
			if (!Common.Utility.InternetReachabe)
			{
				PageHepler.ShowDisconnectPage();
				return;
			}
			HideGameObject = true;
			// Unlike the single draw, this label has no GetDetail prefix, since the ten-draw price
			// has no free or half-price state.
			Singleton<PurchaseWorkflow>.Inst.StartPurchase(costId, MultiCostVal, (costId == "gold") ? "十连抽稀有宝箱" : ((ActiveIndex == 1) ? "十连抽史诗宝箱" : "十连抽传奇宝箱"), delegate
			{
				MonoSingleton<LuckyChestManager>.Inst.PlayOpenChestAnim();
				ProfileMgr.LuckyChestProfile.PurchaseLuckyChest(MultiChestId);
				if (costId == "gold")
				{
					GameAnalysis.GA_LuckyChest(new ResCost(CostType.gold.ToString(), MultiCostVal), "十连抽稀有宝箱", true);
				}
				else
				{
					GameAnalysis.GA_LuckyChest(new ResCost(CostType.keyC.ToString(), MultiCostVal), (ActiveIndex == 1) ? "十连抽史诗宝箱" : "十连抽传奇宝箱", true);
					GameAnalysis.GiveData("coinL", (ActiveIndex == 1) ? 20 : 50, (ActiveIndex == 1) ? "十连抽史诗宝箱" : "十连抽传奇宝箱");
				}
			}, delegate
			{
				HideGameObject = false;
			});
		}

		private string GetDetail()
		{
			// Maps OnceState to a price-state prefix for purchase and analytics labels: 0 free, 1
			// half, any other value full.
			switch (OnceState)
			{
			case 0:
				return "免费";
			case 1:
				return "半价";
			default:
				return "原价";
			}
		}

		public void OnShowReward(bool hideUI)
		{
			HideGameObject = hideUI;
		}

		public void RecordLastGotPlane(int planeId, bool isConvert)
		{
			ProfileMgr.PlaneProfile.LastGotPlane = planeId;
			// The plane id is stored in the profile before the particle notification is sent.
			MonoSingleton<Han>.Inst.NotifyNewPlaneParticleReady(planeId, isConvert);
		}

		public void OnPurchaseFailed()
		{
			HideGameObject = false;
			// Refreshes without focusing, so prices, affordability and the countdown are
			// recomputed after the failed attempt.
			Refresh(focusing: false);
		}
	}
}
