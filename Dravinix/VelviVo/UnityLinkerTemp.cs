/*
 * Two store pages: GiftPage lists purchasable offer packs with countdowns, and Give_CoatPage lists
 * coats the player does not own that can be given, filtered by plane category. Each method and
 * property except BaseOnDismiss first reads its static XLua.DelegateBridge field; when that field
 * is non-null the call goes to the delegate and the C# body below is skipped. GiftPage rebuilds
 * its rows in InitPage on bring-in and on each "UserProfileUpdated" message. It passes a slot
 * index through the offer setters in a fixed order, then hides the unused tail, and a one-second
 * repeating invoke refreshes the countdown labels. Give_CoatPage builds its filter buttons once in
 * OnCreate and its coat rows on the first refresh; every later refresh only re-filters rows by
 * category and rechecks affordability.
 */
namespace VelviVo
{
	public class GiftPage : AbstractPage<GiftPageModel>
	{
		/// <summary>
		/// Rows whose countdown label SetGiftTime refreshes each second; InitPage rebuilds it on
		/// every pass.
		/// </summary>
		private System.Collections.Generic.List<GiftItem> mOfferList;

		public UnityEngine.UI.ScrollRect rect;

		/// <summary>
		/// Hotfix hooks, one per member: when a field is non-null, that member runs the delegate
		/// instead of its own body.
		/// </summary>
		private static XLua.DelegateBridge _c__Hotfix0_ctor;

		private static XLua.DelegateBridge __Hotfix0_OnCreate;

		private static XLua.DelegateBridge __Hotfix0_OnBringIn;

		private static XLua.DelegateBridge __Hotfix0_OnDismiss;

		private static XLua.DelegateBridge __Hotfix0_InitPage;

		private static XLua.DelegateBridge __Hotfix0_HolidayOfferSet;

		private static XLua.DelegateBridge __Hotfix0_NoviceOfferSet;

		private static XLua.DelegateBridge __Hotfix0_WeekendOfferSet;

		private static XLua.DelegateBridge __Hotfix0_DailyOfferSet;

		private static XLua.DelegateBridge __Hotfix0_SetGiftTime;

		private static XLua.DelegateBridge __Hotfix0_TeamOfferSet;

		private static XLua.DelegateBridge __Hotfix0_SetItemInfo;

		public GiftPage()
		{
			// The list is created before the hotfix check, so a hotfixed constructor still finds
			// it ready.
			mOfferList = new System.Collections.Generic.List<GiftItem>();
			XLua.DelegateBridge @delegate = _c__Hotfix0_ctor;
			if (@delegate != null)
			{
				@delegate.__Gen_Delegate_Imp70(this);
			}
		}

		public override void OnCreate()
		{
			XLua.DelegateBridge @delegate = __Hotfix0_OnCreate;
			if (@delegate != null)
			{
				@delegate.__Gen_Delegate_Imp70(this);
				return;
			}
		}

		public override void OnBringIn()
		{
			XLua.DelegateBridge @delegate = __Hotfix0_OnBringIn;
			if (@delegate != null)
			{
				@delegate.__Gen_Delegate_Imp70(this);
				return;
			}
			// InitPage reruns on every profile update, so rows, prices and countdowns follow
			// purchases while the page is shown; OnDismiss removes this listener.
			Messenger.AddListener("UserProfileUpdated", InitPage);
			InitPage();
			if (rect != null)
			{
				// A normalized position of 1 scrolls the ScrollRect to its top.
				rect.verticalNormalizedPosition = 1f;
			}
		}

		public override void OnDismiss()
		{
			XLua.DelegateBridge @delegate = __Hotfix0_OnDismiss;
			if (@delegate != null)
			{
				@delegate.__Gen_Delegate_Imp70(this);
			}
			else
			{
				Messenger.RemoveListener("UserProfileUpdated", InitPage);
			}
		}

		private void InitPage()
		{
			XLua.DelegateBridge @delegate = __Hotfix0_InitPage;
			if (@delegate != null)
			{
				@delegate.__Gen_Delegate_Imp70(this);
				return;
			}
			// Each setter takes the next free row index and returns the index after its last row.
			// For example, one holiday row, two novice rows, no weekend row and one daily row
			// leave pIndex at 4 when the player is not in a team.
			mOfferList.Clear();
			int pIndex = 0;
			pIndex = HolidayOfferSet(pIndex);
			pIndex = NoviceOfferSet(pIndex);
			pIndex = WeekendOfferSet(pIndex);
			pIndex = DailyOfferSet(pIndex);
			if (Singleton<UserProfile>.Inst.InTeam)
			{
				pIndex = TeamOfferSet(pIndex);
			}
			// Rows from pIndex to the end are left over from an earlier, longer build; marking
			// them not out hides them (in the example above, rows 4 and on).
			for (int i = pIndex; i < StandardModel.ItemList.Count; i++)
			{
				UIBinding.UIBindingHelper.GetItem<GiftItem>(i, StandardModel.ItemList).IsItemOut = false;
			}
		}

		private int HolidayOfferSet(int pIndex)
		{
			XLua.DelegateBridge @delegate = __Hotfix0_HolidayOfferSet;
			if (@delegate != null)
			{
				return @delegate.__Gen_Delegate_Imp109(this, pIndex);
			}
			Dravinix.FestivalGift activeFestivalGift = Dravinix.CfgDataCollection.GetIAPFestivalGiftCfgData(true).GetActiveFestivalGift();
			// Nothing is added when no festival gift is active or the profile says this gift can't
			// be received, and pIndex comes back unchanged.
			if (activeFestivalGift == null || !Dravinix.ProfileMgr.IAPRecordProfile.CanReceiveHolidayOffer(activeFestivalGift.id))
			{
				return pIndex;
			}
			IAP.IAPProduct_HolidayOffer iAPProduct_HolidayOffer = Dravinix.CfgDataCollection.GetIAPProductCfgData(true).Take<IAP.IAPProduct_HolidayOffer>(Dravinix.CfgDataCollection.GetProductIdCfgData(true).FindProductID(activeFestivalGift.IAPPrimaryKey));
			// Post-increment: this row uses the current slot and pIndex moves on to the next one.
			GiftItem item = UIBinding.UIBindingHelper.GetItem<GiftItem>(pIndex++, StandardModel.ItemList);
			SetItemInfo(item, iAPProduct_HolidayOffer.productId, IAP.IAPType.HolidayOffer, Dravinix.LocalizeUtils.GetOfferName(activeFestivalGift.tag), Dravinix.UIDataUtils.GetOfferIcon(activeFestivalGift.tag), iAPProduct_HolidayOffer.price, true, true, iAPProduct_HolidayOffer.scale);
			// Countdown in seconds from the client time to the festival end.
			item.mTotalTime = (activeFestivalGift.EndTime - MonoSingleton<TimeManager>.Inst.ClientTrustyNowTime).TotalSeconds;
			// mOfferList gets only rows that show a countdown, so SetGiftTime ticks just those.
			// InitPage clears the list before each rebuild, so it holds only the current rows.
			mOfferList.Add(item);
			return pIndex;
		}

		private int NoviceOfferSet(int pIndex)
		{
			XLua.DelegateBridge @delegate = __Hotfix0_NoviceOfferSet;
			if (@delegate != null)
			{
				return @delegate.__Gen_Delegate_Imp109(this, pIndex);
			}
			double noviceExpireTime = Dravinix.ProfileMgr.IAPRecordProfile.GetNoviceExpireTime();
			// Once the server timestamp passes the novice expiry, no novice rows are shown.
			if (MonoSingleton<TimeManager>.Inst.ServerTimestamp > noviceExpireTime)
			{
				return pIndex;
			}
			System.Collections.Generic.List<IAP.IAPProduct> list = Dravinix.CfgDataCollection.GetIAPProductCfgData(true).Take(IAP.IAPType.NoviceOffer);
			for (int i = 0; i < list.Count; i++)
			{
				IAP.IAPProduct_NoviceOffer iAPProduct_NoviceOffer = list[i] as IAP.IAPProduct_NoviceOffer;
				// Only novice packs not yet received get a row; products that are not
				// IAPProduct_NoviceOffer are skipped.
				if (iAPProduct_NoviceOffer != null && !Dravinix.ProfileMgr.IAPRecordProfile.HasNovicePackReceived(iAPProduct_NoviceOffer.primaryKey))
				{
					GiftItem item = UIBinding.UIBindingHelper.GetItem<GiftItem>(pIndex++, StandardModel.ItemList);
					// The primary key must be integer text here, since int.Parse throws on
					// anything else; the weekend, daily and team setters need the same.
					SetItemInfo(item, iAPProduct_NoviceOffer.productId, IAP.IAPType.NoviceOffer, Dravinix.LocalizeUtils.GetIAPName(iAPProduct_NoviceOffer.primaryKey), Dravinix.UIDataUtils.GetDiamondIcon(int.Parse(iAPProduct_NoviceOffer.primaryKey)), iAPProduct_NoviceOffer.price, true, true, iAPProduct_NoviceOffer.scale);
					// All novice rows share one countdown: expiry minus the current server
					// timestamp, in the timestamps' own units.
					item.mTotalTime = noviceExpireTime - MonoSingleton<TimeManager>.Inst.ServerTimestamp;
					mOfferList.Add(item);
				}
			}
			return pIndex;
		}

		private int WeekendOfferSet(int pIndex)
		{
			XLua.DelegateBridge @delegate = __Hotfix0_WeekendOfferSet;
			if (@delegate != null)
			{
				return @delegate.__Gen_Delegate_Imp109(this, pIndex);
			}
			if (!Dravinix.ProfileMgr.IAPRecordProfile.HasWeekendOffer())
			{
				return pIndex;
			}
			System.Collections.Generic.List<string> activeWeekendOfferPack = Dravinix.ProfileMgr.IAPRecordProfile.GetActiveWeekendOfferPack();
			for (int i = 0; i < activeWeekendOfferPack.Count; i++)
			{
				string text = activeWeekendOfferPack[i];
				IAP.IAPProduct_WeekendOffer iAPProduct_WeekendOffer = Dravinix.CfgDataCollection.GetIAPProductCfgData(true).Take<IAP.IAPProduct_WeekendOffer>(Dravinix.CfgDataCollection.GetProductIdCfgData(true).FindProductID(text));
				// The product lookup above runs for every active pack, but a row is added only
				// when the profile allows this pack.
				if (Dravinix.ProfileMgr.IAPRecordProfile.CanReceiveWeekendOffer(text))
				{
					GiftItem item = UIBinding.UIBindingHelper.GetItem<GiftItem>(pIndex++, StandardModel.ItemList);
					SetItemInfo(item, iAPProduct_WeekendOffer.productId, IAP.IAPType.WeekendOffer, Dravinix.LocalizeUtils.GetIAPName(iAPProduct_WeekendOffer.primaryKey), Dravinix.UIDataUtils.GetDiamondIcon(int.Parse(iAPProduct_WeekendOffer.primaryKey)), iAPProduct_WeekendOffer.price, true, true, iAPProduct_WeekendOffer.scale);
					// Counts down to the date TimeManager.GetSundayDate gives for the current
					// client time.
					item.mTotalTime = (TimeManager.GetSundayDate(MonoSingleton<TimeManager>.Inst.ClientTrustyNowTime) - MonoSingleton<TimeManager>.Inst.ClientTrustyNowTime).TotalSeconds;
					mOfferList.Add(item);
				}
			}
			return pIndex;
		}

		private int DailyOfferSet(int pIndex)
		{
			XLua.DelegateBridge @delegate = __Hotfix0_DailyOfferSet;
			if (@delegate != null)
			{
				return @delegate.__Gen_Delegate_Imp109(this, pIndex);
			}
			System.Collections.Generic.List<IAP.IAPProduct> list = Dravinix.CfgDataCollection.GetIAPProductCfgData(true).Take(IAP.IAPType.DailyOffer);
			for (int i = 0; i < list.Count; i++)
			{
				IAP.IAPProduct_DailyOffer iAPProduct_DailyOffer = list[i] as IAP.IAPProduct_DailyOffer;
				if (iAPProduct_DailyOffer != null)
				{
					GiftItem item = UIBinding.UIBindingHelper.GetItem<GiftItem>(pIndex++, StandardModel.ItemList);
					// IsTodayBuy is set here because SetItemInfo resets it only for other offer
					// types.
					item.IsTodayBuy = !Dravinix.ProfileMgr.IAPRecordProfile.CanReceiveDailyOffer();
					// Once today's daily offer is bought, the price slot shows the localized
					// "TodayHasPurchased" text instead of the price. Time is off and the row is
					// not added to mOfferList, so it gets no countdown.
					SetItemInfo(item, iAPProduct_DailyOffer.productId, IAP.IAPType.DailyOffer, Dravinix.LocalizeUtils.GetIAPName(iAPProduct_DailyOffer.primaryKey), Dravinix.UIDataUtils.GetDiamondIcon(int.Parse(iAPProduct_DailyOffer.primaryKey)), (!Dravinix.ProfileMgr.IAPRecordProfile.CanReceiveDailyOffer()) ? LanguageManager.GetValue("TodayHasPurchased") : iAPProduct_DailyOffer.price, false, true, iAPProduct_DailyOffer.scale);
				}
			}
			// Cancelling first keeps repeated InitPage calls from stacking extra timers. The timer
			// starts here even with no daily rows, and it also ticks the holiday, novice and
			// weekend rows added earlier. If this method is hotfixed, the C# side does not start
			// the timer.
			CancelInvoke("SetGiftTime");
			InvokeRepeating("SetGiftTime", 0f, 1f);
			return pIndex;
		}

		private void SetGiftTime()
		{
			XLua.DelegateBridge @delegate = __Hotfix0_SetGiftTime;
			if (@delegate != null)
			{
				@delegate.__Gen_Delegate_Imp70(this);
				return;
			}
			// Each entry's TimeLableSet refreshes its own label; this loop only drives the
			// one-second tick.
			for (int i = 0; i < mOfferList.Count; i++)
			{
				mOfferList[i].TimeLableSet();
			}
		}

		private int TeamOfferSet(int pIndex)
		{
			XLua.DelegateBridge @delegate = __Hotfix0_TeamOfferSet;
			if (@delegate != null)
			{
				return @delegate.__Gen_Delegate_Imp109(this, pIndex);
			}
			// Runs only when the profile says the player is in a team. Team rows show no timer and
			// no purchase limit, but do show rewards.
			System.Collections.Generic.List<IAP.IAPProduct> list = Dravinix.CfgDataCollection.GetIAPProductCfgData(true).Take(IAP.IAPType.TeamOffer);
			for (int i = 0; i < list.Count; i++)
			{
				IAP.IAPProduct_TeamOffer iAPProduct_TeamOffer = list[i] as IAP.IAPProduct_TeamOffer;
				if (iAPProduct_TeamOffer != null)
				{
					GiftItem item = UIBinding.UIBindingHelper.GetItem<GiftItem>(pIndex++, StandardModel.ItemList);
					SetItemInfo(item, iAPProduct_TeamOffer.productId, IAP.IAPType.TeamOffer, Dravinix.LocalizeUtils.GetIAPName(iAPProduct_TeamOffer.primaryKey), Dravinix.UIDataUtils.GetDiamondIcon(int.Parse(iAPProduct_TeamOffer.primaryKey)), iAPProduct_TeamOffer.price, false, false, iAPProduct_TeamOffer.scale, true);
					GiftItem giftItem = item;
					// Reads the first entry of GetIAPResList, so every team offer needs at least
					// one resource entry.
					int amount = iAPProduct_TeamOffer.GetIAPResList()[0].Amount;
					giftItem.RewardNum_1 = amount.ToString();
					item.RewardNum_2 = iAPProduct_TeamOffer.redPackAmt.ToString();
				}
			}
			return pIndex;
		}

		/// <summary>
		/// Fills one row and marks it out (shown). pDiscout is the product scale, where exactly 1f
		/// means no discount.
		/// </summary>
		private void SetItemInfo(GiftItem pItem, string pId, IAP.IAPType pType, string pName, string pIcon, string pMoney, bool pTimeActive, bool pLimiteActive, float pDiscout, bool pRewardsActive = false)
		{
			XLua.DelegateBridge @delegate = __Hotfix0_SetItemInfo;
			if (@delegate != null)
			{
				@delegate.__Gen_Delegate_Imp258(this, pItem, pId, pType, pName, pIcon, pMoney, pTimeActive, pLimiteActive, pDiscout, pRewardsActive);
				return;
			}
			pItem.mId = pId;
			pItem.mIapType = pType;
			pItem.PackName = pName;
			pItem.PackIcon = pIcon;
			pItem.TimeActive = pTimeActive;
			pItem.LimiteActive = pLimiteActive;
			if (pLimiteActive)
			{
				// Only daily offers use the daily limit text; every other type uses
				// "PurchaseOnce". Both are formatted with a count of 1.
				string text = (pType != IAP.IAPType.DailyOffer) ? LanguageManager.GetValue("PurchaseOnce") : LanguageManager.GetValue("DailyPurchaseLimit");
				pItem.LimiteCount = string.Format(text, 1);
			}
			// Exact float comparison: a scale of 0.8, for example, turns the discount badge on and
			// gets its text from LocalizeUtils.GetDiscount, while 1f hides it.
			pItem.DiscoutActive = pDiscout != 1f;
			if (pDiscout != 1f)
			{
				pItem.DiscoutNum = Dravinix.LocalizeUtils.GetDiscount(pDiscout);
			}
			// Rows are reused across rebuilds, so non-daily rows clear any IsTodayBuy left from an
			// earlier daily use of the same slot.
			if (pType != IAP.IAPType.DailyOffer)
			{
				pItem.IsTodayBuy = false;
			}
			pItem.RewardsActive = pRewardsActive;
			pItem.MoneyNums = pMoney;
			pItem.IsItemOut = true;
		}

		/// <summary>
		/// Runs only the AbstractPage dismiss logic, skipping this class's override and its hotfix
		/// check.
		/// </summary>
		private void BaseOnDismiss()
		{
			base.OnDismiss();
		}
	}
	public class Give_CoatPage : AbstractPage
	{
		private readonly UIBinding.BoolProperty _privateIsEmptyProperty;

		private readonly UIBinding.Collection<GiveFilterBtnContext> _privateBtnList;

		private readonly UIBinding.Collection<HypermarketCoatItem> _privateCoatList;

		/// <summary>
		/// Position of the highlighted filter button. It starts at 0, so the first deselect in
		/// BtnList_OnItemSelect targets button 0.
		/// </summary>
		private int lastSelectedBtnIndex;

		/// <summary>
		/// Set after the first RefreshCoatList builds the coat rows; later refreshes skip the
		/// build.
		/// </summary>
		private bool inited;

		private PlaneCategory currentCat;

		public UnityEngine.UI.ScrollRect rect;

		private static XLua.DelegateBridge _c__Hotfix0_ctor;

		private static XLua.DelegateBridge __Hotfix0_get_IsEmpty;

		private static XLua.DelegateBridge __Hotfix0_set_IsEmpty;

		private static XLua.DelegateBridge __Hotfix0_get_BtnList;

		private static XLua.DelegateBridge __Hotfix0_get_CoatList;

		private static XLua.DelegateBridge __Hotfix0_OnCreate;

		private static XLua.DelegateBridge __Hotfix0_OnBringIn;

		private static XLua.DelegateBridge __Hotfix0_CoatList_OnItemSelect;

		private static XLua.DelegateBridge __Hotfix0_OnDismiss;

		private static XLua.DelegateBridge __Hotfix0_InitBtnList;

		private static XLua.DelegateBridge __Hotfix0_BtnList_OnItemSelect;

		private static XLua.DelegateBridge __Hotfix0_RefreshCoatList;

		public bool IsEmpty
		{
			get
			{
				XLua.DelegateBridge @delegate = __Hotfix0_get_IsEmpty;
				if (@delegate != null)
				{
					return @delegate.__Gen_Delegate_Imp67(this);
				}
				return _privateIsEmptyProperty.GetValue();
			}
			set
			{
				XLua.DelegateBridge @delegate = __Hotfix0_set_IsEmpty;
				if (@delegate != null)
				{
					@delegate.__Gen_Delegate_Imp76(this, value);
				}
				else
				{
					_privateIsEmptyProperty.SetValue(value, false);
				}
			}
		}

		public UIBinding.Collection<GiveFilterBtnContext> BtnList
		{
			get
			{
				XLua.DelegateBridge @delegate = __Hotfix0_get_BtnList;
				if (@delegate != null)
				{
					return @delegate.__Gen_Delegate_Imp259(this);
				}
				return _privateBtnList;
			}
		}

		public UIBinding.Collection<HypermarketCoatItem> CoatList
		{
			get
			{
				XLua.DelegateBridge @delegate = __Hotfix0_get_CoatList;
				if (@delegate != null)
				{
					return @delegate.__Gen_Delegate_Imp260(this);
				}
				return _privateCoatList;
			}
		}

		public Give_CoatPage()
		{
			_privateIsEmptyProperty = new UIBinding.BoolProperty();
			_privateBtnList = new UIBinding.Collection<GiveFilterBtnContext>();
			_privateCoatList = new UIBinding.Collection<HypermarketCoatItem>();
			XLua.DelegateBridge @delegate = _c__Hotfix0_ctor;
			if (@delegate != null)
			{
				@delegate.__Gen_Delegate_Imp70(this);
			}
		}

		public override void OnCreate()
		{
			XLua.DelegateBridge @delegate = __Hotfix0_OnCreate;
			if (@delegate != null)
			{
				@delegate.__Gen_Delegate_Imp70(this);
			}
			else
			{
				// The five filter buttons are built once per page; OnBringIn only selects one.
				InitBtnList();
			}
		}

		public override void OnBringIn()
		{
			XLua.DelegateBridge @delegate = __Hotfix0_OnBringIn;
			if (@delegate != null)
			{
				@delegate.__Gen_Delegate_Imp70(this);
				return;
			}
			// Button 0 is selected by a direct call, before the handlers are attached. That sets
			// currentCat and fills the coat list on each bring-in.
			BtnList_OnItemSelect(BtnList.GetItem(0));
			BtnList.OnItemSelect += BtnList_OnItemSelect;
			CoatList.OnItemSelect += CoatList_OnItemSelect;
			Messenger.AddListener("UserProfileUpdated", RefreshCoatList);
			if (rect != null)
			{
				rect.verticalNormalizedPosition = 1f;
			}
		}

		private void CoatList_OnItemSelect(UIBinding.ItemContext itemContext)
		{
			XLua.DelegateBridge @delegate = __Hotfix0_CoatList_OnItemSelect;
			if (@delegate != null)
			{
				@delegate.__Gen_Delegate_Imp60(this, itemContext);
				return;
			}
			HypermarketCoatItem hypermarketCoatItem = itemContext as HypermarketCoatItem;
			if (hypermarketCoatItem != null)
			{
				// Opens the give popup for the tapped coat, passing its id as "coatId".
				PageMgr.ShowPopPage("PopPage_GiveCoat", PageParam.Hash("coatId", hypermarketCoatItem.id));
			}
			// Selection is cleared even for other item types, so the list never holds a selected
			// coat.
			CoatList.SelectedItem = null;
		}

		public override void OnDismiss()
		{
			XLua.DelegateBridge @delegate = __Hotfix0_OnDismiss;
			if (@delegate != null)
			{
				@delegate.__Gen_Delegate_Imp70(this);
				return;
			}
			BtnList.OnItemSelect -= BtnList_OnItemSelect;
			CoatList.OnItemSelect -= CoatList_OnItemSelect;
			Messenger.RemoveListener("UserProfileUpdated", RefreshCoatList);
			// Handlers are detached before the base dismiss, matching the order in which OnBringIn
			// attached them.
			base.OnDismiss();
		}

		private void InitBtnList()
		{
			XLua.DelegateBridge @delegate = __Hotfix0_InitBtnList;
			if (@delegate != null)
			{
				@delegate.__Gen_Delegate_Imp70(this);
				return;
			}
			// Button i gets category (PlaneCategory)i for i from 0 to 4, so the category enum must
			// cover those five values.
			for (int i = 0; i < 5; i++)
			{
				GiveFilterBtnContext item = UIBinding.UIBindingHelper.GetItem<GiveFilterBtnContext>(i, BtnList);
				item.cat = (PlaneCategory)i;
				// Button 0 is the catch-all with a fixed icon and the "All" label; the others take
				// their icon and label from their category.
				if (i == 0)
				{
					item.CatIcon = "Type_Have";
					item.CatLabel = LanguageManager.GetValue("All");
				}
				else
				{
					item.CatIcon = Dravinix.UIDataUtils.GetPlaneCategoryIcon(item.cat, true);
					item.CatLabel = Dravinix.LocalizeUtils.GetPlaneCategoryLabel(item.cat);
				}
			}
		}

		private void BtnList_OnItemSelect(UIBinding.ItemContext itemContext)
		{
			XLua.DelegateBridge @delegate = __Hotfix0_BtnList_OnItemSelect;
			if (@delegate != null)
			{
				@delegate.__Gen_Delegate_Imp60(this, itemContext);
				return;
			}
			GiveFilterBtnContext giveFilterBtnContext = itemContext as GiveFilterBtnContext;
			if (giveFilterBtnContext != null)
			{
				// Highlighting is kept in each button's Selected flag: the old index is cleared,
				// then the new button is set and its index stored.
				BtnList.GetItem(lastSelectedBtnIndex).Selected = false;
				giveFilterBtnContext.Selected = true;
				lastSelectedBtnIndex = giveFilterBtnContext.PositionIndex;
				currentCat = giveFilterBtnContext.cat;
				RefreshCoatList();
			}
			// The collection's selection is cleared; the highlight lives only in the Selected
			// flags.
			BtnList.SelectedItem = null;
		}

		private void RefreshCoatList()
		{
			XLua.DelegateBridge @delegate = __Hotfix0_RefreshCoatList;
			if (@delegate != null)
			{
				@delegate.__Gen_Delegate_Imp70(this);
				return;
			}
			// First call only: lists type-1 coats from config, leaves out the ones already owned,
			// sorts them and fills the rows. Coats bought later stay listed; later calls only
			// re-filter and recheck prices.
			if (!inited)
			{
				System.Collections.Generic.List<Dravinix.CoatEtcInfo> coatEtcInfoByType = Dravinix.CfgDataCollection.GetCoatCfgData(true).GetCoatEtcInfoByType(1);
				System.Collections.Generic.List<int> allOwendCoats = Dravinix.ProfileMgr.CoatProfile.GetAllOwendCoats();
				// Walking backward lets RemoveAt drop an entry without skipping the one that
				// slides into its place.
				for (int index = coatEtcInfoByType.Count - 1; index >= 0; index--)
				{
					if (allOwendCoats.Contains(coatEtcInfoByType[index].id))
					{
						coatEtcInfoByType.RemoveAt(index);
					}
				}
				Hypermarket_CoatPage.SortCoatEtcInfoListByDisplayOrder(coatEtcInfoByType);
				int count = coatEtcInfoByType.Count;
				for (int i = 0; i < count; i++)
				{
					HypermarketCoatItem item = UIBinding.UIBindingHelper.GetItem<HypermarketCoatItem>(i, CoatList);
					Dravinix.CoatEtcInfo coatEtcInfo = coatEtcInfoByType[i];
					item.id = coatEtcInfo.id;
					item.planeId = coatEtcInfo.plane;
					// Every give row is priced in "coinF", with no discount and the "Give" label.
					item.priceType = "coinF";
					item.HasDiscount = false;
					item.CoatName = Dravinix.LocalizeUtils.GetCoatName(coatEtcInfo.id);
					item.CoatIcon = Dravinix.UIDataUtils.GetCoatIcon(coatEtcInfo.id);
					item.PlaneName = Dravinix.LocalizeUtils.GetPlaneName(item.planeId);
					item.Price = coatEtcInfo.giftPrice;
					item.PriceIcon = Dravinix.UIDataUtils.GetResIcon(item.priceType);
					item.PriceLabel = LanguageManager.GetValue("Give");
					PlaneCategory planeCategory = Dravinix.CfgDataCollection.GetPlaneEtcInfoCfgData(true).GetPlaneCategory(coatEtcInfo.plane);
					item.CatIcon = Dravinix.UIDataUtils.GetPlaneCategoryIcon(planeCategory, true);
					item.Active = true;
				}
				PageHepler.RemoveMoreoutItem(count, CoatList);
				inited = true;
			}
			int activeCount = 0;
			int j = 0;
			// Filter pass over every row: with ALL each row shows, otherwise a row shows only when
			// its coat's plane category matches currentCat. For example, 3 rows with just 1
			// matching give activeCount 1.
			for (int coatCount = CoatList.Count; j < coatCount; j++)
			{
				HypermarketCoatItem coatItem = CoatList.GetItem(j);
				if (currentCat == PlaneCategory.ALL)
				{
					coatItem.Active = true;
					activeCount++;
				}
				else
				{
					Dravinix.CoatEtcInfo itemCoatInfo = Dravinix.CfgDataCollection.GetCoatCfgData(true).GetCoatEtcInfo(coatItem.id);
					PlaneCategory itemCategory = Dravinix.CfgDataCollection.GetPlaneEtcInfoCfgData(true).GetPlaneCategory(itemCoatInfo.plane);
					coatItem.Active = (itemCategory == currentCat);
					activeCount += (coatItem.Active ? 1 : 0);
				}
				// Affordability is rechecked on every call, which is why "UserProfileUpdated"
				// triggers this method while the page is open.
				coatItem.MoneyEnough = Dravinix.ResHelper.IsResEnough(coatItem.priceType, coatItem.Price, false);
			}
			// True when the chosen filter leaves no visible row, including when every coat is
			// already owned.
			IsEmpty = (activeCount <= 0);
		}

		/// <summary>
		/// Runs only the AbstractPage dismiss logic, skipping this class's override and its hotfix
		/// check.
		/// </summary>
		private void BaseOnDismiss()
		{
			base.OnDismiss();
		}
	}
}
