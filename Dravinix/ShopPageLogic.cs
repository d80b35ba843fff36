/*
 * Builds the shop page's bindable model and keeps it current. Awake binds a ShopPageModel to View,
 * subscribes to PointsWall ad-availability changes and starts a once-per-second UpdateHolidayInfo
 * refresh of the monthly card, holiday bonus and festival plane panels. UpdatePage runs on every
 * bring-in, on ad-availability changes while the page is active, and on "UserProfileUpdated" while
 * enabled. It fills model.Table with one row per IAP diamond product followed by three
 * exchange-rate rows, reusing existing rows by index. It also refreshes the store push plane
 * panel, which runs its own per-second countdown, and records the row counts that table centering
 * depends on.
 */
using System.Collections;
using UnityEngine;

public class ShopPageLogic : BasePage
{
	/// <summary>
	/// Set as View's context in Awake; every update writes here and the bound UI reads from it.
	/// </summary>
	private ShopPageModel model;

	public UIGrid grid;

	public UIScrollView scrollView;

	/// <summary>
	/// True until the first UpdatePage, which centers the table on row 0 unconditionally and then
	/// clears it.
	/// </summary>
	private bool firstInit = true;

	/// <summary>
	/// Grid child count at the end of the previous UpdatePage; a different count on the next call
	/// resets the scroll position.
	/// </summary>
	private int lastTableItemCnt;

	/// <summary>
	/// Rows written by the last UpdatePage, IAP products plus three exchange rows; OnFinishBringIn
	/// centers on allIndexNum - 1, the last row.
	/// </summary>
	private int allIndexNum;

	private void Awake()
	{
		firstInit = true;
		model = new ShopPageModel(this);
		View.SetContext(model);
		// Removed in OnDestroy rather than OnDisable, so the subscription lasts the object's
		// lifetime; the handler itself skips work while the page is inactive.
		MonoSingleton<PointsWall>.inst.onAdAvailabilityChange += onAdAvailabilityChange;
		// Called by name, so the string must match the method; the first call comes after 1
		// second, then every second, keeping the expiry countdowns current.
		InvokeRepeating("UpdateHolidayInfo", 1f, 1f);
	}

	public override void OnCreate(Hashtable param)
	{
	}

	public override void OnBringIn(Hashtable param)
	{
		base.OnBringIn(param);
		UpdatePage();
	}

	public override void OnFinishBringIn(Hashtable param)
	{
		base.OnFinishBringIn(param);
		// A non-null value is unboxed as int. When it equals 6 the table jumps to the last row:
		// with 6 IAP products allIndexNum is 9, so row 8 is centered.
		object obj = MonoSingleton<TempData>.inst.Pop("ShopMissType");
		if (obj != null && (int)obj == 6)
		{
			// Requests a grid re-layout before centering on the target row.
			grid.repositionNow = true;
			model.Table.Center(allIndexNum - 1);
		}
	}

	/// <summary>
	/// Refreshes three independent header panels (monthly card, holiday bonus, festival plane);
	/// called by the timer and by UpdatePage.
	/// </summary>
	private void UpdateHolidayInfo()
	{
		IAPProduct monthlyProduct = DataMgrSingleton<IAPProductManager>.Inst.GetMonthlyProduct();
		model.monthlyId = monthlyProduct.id;
		model.monthlyProductId = monthlyProduct.productId;
		// The monthly panel shows when a reward is claimable today, purchased days remain, or the
		// festival monthly offer is visible.
		model.MonthlyVisible = (Singleton<MonthlyManager>.inst.CanReceviceMonthlyReward || Singleton<MonthlyManager>.inst.LeftReceiveDays > 0 || DataMgrSingleton<FestivalMonthlyDataMgr>.Inst.MonthlyVisible());
		if (model.MonthlyVisible)
		{
			// Branch order sets priority: claimable first, then already claimed today with days
			// left, then purchasable. If no branch matches, the fields keep their previous values.
			if (Singleton<MonthlyManager>.inst.CanReceviceMonthlyReward)
			{
				model.CanReceviceMonthlyReward = Singleton<MonthlyManager>.inst.CanReceviceMonthlyReward;
				model.ShowMonthlyAlreadyBuy = true;
				model.MonthlyPrice = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Receive");
				model.MonthlyPriceColor = new Color32(byte.MaxValue, (byte)230, (byte)0, byte.MaxValue);
				model.MonthlyLeftDay = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("MonthlyLeftDays", Singleton<MonthlyManager>.inst.LeftReceiveDays);
				model.MonthlyButtonSprite = "Bottom_Inside";
			}
			else if (Singleton<MonthlyManager>.inst.LeftReceiveDays > 0)
			{
				model.ShowMonthlyAlreadyBuy = true;
				model.CanReceviceMonthlyReward = false;
				model.MonthlyPrice = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("TodayReceived");
				model.MonthlyPriceColor = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, (byte)153);
				model.MonthlyLeftDay = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("MonthlyLeftDays", Singleton<MonthlyManager>.inst.LeftReceiveDays);
				model.MonthlyButtonSprite = "Bottom_Inside";
			}
			else if (Singleton<MonthlyManager>.inst.CanBuyMonthly)
			{
				model.ShowMonthlyAlreadyBuy = false;
				model.MonthlyButtonSprite = "Bottom_Inside";
				model.CanReceviceMonthlyReward = Singleton<MonthlyManager>.inst.CanReceviceMonthlyReward;
				model.MonthlyPrice = monthlyProduct.price;
				model.MonthlyPriceColor = Color.white;
				model.MonthlyExpire = UIDataUtils.ConvertToTime(DataMgrSingleton<FestivalMonthlyDataMgr>.Inst.GetLeftTime());
			}
		}
		// The holiday title and tip are filled only while a shop addition exists; the name is
		// fetched either way.
		model.HolidayVisible = DataMgrSingleton<FestivalShopAddDataMgr>.Inst.HasShopAddition();
		string currentHolidayName = DataMgrSingleton<FestivalShopAddDataMgr>.Inst.GetCurrentHolidayName();
		if (model.HolidayVisible)
		{
			model.HolidayTip = UIDataUtils.GetHolidayTip(currentHolidayName);
			model.HolidayTitle = UIDataUtils.GetHolidayTitle(currentHolidayName);
		}
		string activePlaneInFestival = DataMgrSingleton<FestivalPlaneDataMgr>.Inst.GetActivePlaneInFestival();
		// The plane panel is shown only when a non-empty festival plane name comes back.
		model.PlaneVisible = !string.IsNullOrEmpty(activePlaneInFestival);
		if (model.PlaneVisible)
		{
			bool inHoliday = false;
			int expireSecond = 0;
			// Returns the cost and, through out parameters, the seconds remaining and whether
			// holiday pricing applies; that flag picks the "PriceExpire" or "Expire" label prefix.
			Cost planeCost = DataMgrSingleton<FestivalPlaneDataMgr>.Inst.GetPlaneCost(out expireSecond, out inHoliday);
			model.PlanePrice = planeCost.CostValue;
			model.PlaneCostIcon = UIDataUtils.GetCostSprite(planeCost.CostType);
			MyDebug.Debug.Log(activePlaneInFestival);
			model.SpecialPlaneIcon = UIDataUtils.GetPlaneTexture(activePlaneInFestival);
			model.planeName = activePlaneInFestival;
			if (inHoliday)
			{
				model.InPlaneHoliday = true;
				model.SpecialPlaneExpire = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("PriceExpire") + ":" + UIDataUtils.ConvertToTime(expireSecond);
			}
			else
			{
				model.InPlaneHoliday = false;
				model.SpecialPlaneExpire = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Expire") + ":" + UIDataUtils.ConvertToTime(expireSecond);
			}
		}
		// Visibility toggles above change the grid's children, so it is laid out again.
		grid.repositionNow = true;
	}

	/// <summary>
	/// Rebuilds the whole page. Header panels come first, then IAP rows from index 0, then exchange
	/// rows continuing the same index.
	/// </summary>
	private void UpdatePage()
	{
		model.Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Store");
		model.PointsWallVisible = MonoSingleton<PointsWall>.inst.PointsWallAvailable;
		UpdateHolidayInfo();
		RefreshStorePushPlane();
		// Its diamondAdd list is read by row index, so it lines up with the order of productOfIAP.
		FestivalShopAddDataMgr.FestivalShopAddCfgItem shopAddition = DataMgrSingleton<FestivalShopAddDataMgr>.Inst.GetShopAddition();
		// Running row index shared by both loops; after the IAP loop it equals the product count.
		int num = 0;
		for (int i = 0; i < DataMgrSingleton<IAPProductManager>.Inst.productOfIAP.Count; i++)
		{
			ShopItemModel orCreateItem = GetOrCreateItem(i);
			IAPProduct iAPProduct = DataMgrSingleton<IAPProductManager>.Inst.productOfIAP[i];
			orCreateItem.ItemName = LocalizeUtils.GetIAPName(iAPProduct.id);
			orCreateItem.ItemSpriteName = UIDataUtils.GetIAPSprite(iAPProduct.id);
			orCreateItem.TargetAmount = iAPProduct.diamond.ToString();
			// The bonus shows only when the list has a positive entry at this index. With
			// diamondAdd = [0, 50] and three products, row 0 is hidden, row 1 shows "50", and row
			// 2 is hidden because the list is shorter.
			if (i < shopAddition.diamondAdd.Count)
			{
				if (shopAddition.diamondAdd[i] > 0)
				{
					orCreateItem.ExtraTargetAmount = shopAddition.diamondAdd[i].ToString();
					orCreateItem.ExtraVisible = true;
				}
				else
				{
					orCreateItem.ExtraVisible = false;
				}
			}
			else
			{
				orCreateItem.ExtraVisible = false;
			}
			orCreateItem.TargetIcon = UIDataUtils.GetCostSprite(CostType.diamond);
			orCreateItem.Price = iAPProduct.price;
			orCreateItem.ProductId = iAPProduct.productId;
			orCreateItem.IsExchange = false;
			orCreateItem.IsTargetCrystal = Utils.IsCrystal(CostType.diamond);
			num++;
		}
		// Three fixed exchange rates are appended after the IAP rows; with N products they fill
		// rows N to N+2.
		ExchangeRateData[] array = new ExchangeRateData[3]
		{
			DataMgrSingleton<ExchangeRateMgr>.Inst.GetExchangeRateData(ExchangeRateID.e4),
			DataMgrSingleton<ExchangeRateMgr>.Inst.GetExchangeRateData(ExchangeRateID.e5),
			DataMgrSingleton<ExchangeRateMgr>.Inst.GetExchangeRateData(ExchangeRateID.e6)
		};
		ExchangeRateData[] array2 = array;
		foreach (ExchangeRateData exchangeRateData in array2)
		{
			ShopItemModel orCreateItem2 = GetOrCreateItem(num);
			// A flag of 1 shows the localized "ONSALE" label; any other value leaves the name
			// blank.
			if (exchangeRateData.flag == 1)
			{
				orCreateItem2.ItemName = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("ONSALE");
			}
			else
			{
				orCreateItem2.ItemName = string.Empty;
			}
			// Gold rows use a dedicated pile image; other target types reuse their cost sprite.
			if (exchangeRateData.targetType == CostType.gold)
			{
				orCreateItem2.ItemSpriteName = "Gold_pile";
			}
			else
			{
				orCreateItem2.ItemSpriteName = UIDataUtils.GetCostSprite(exchangeRateData.targetType);
			}
			orCreateItem2.ExtraVisible = false;
			// The row keeps its rate record; an empty ProductId and IsExchange = true set exchange
			// rows apart from IAP rows.
			orCreateItem2.erData = exchangeRateData;
			orCreateItem2.TargetAmount = exchangeRateData.targetAmount.ToString();
			orCreateItem2.TargetIcon = UIDataUtils.GetCostSprite(exchangeRateData.targetType);
			orCreateItem2.Price = exchangeRateData.fromAmount.ToString();
			orCreateItem2.PriceIcon = UIDataUtils.GetCostSprite(exchangeRateData.fromType);
			orCreateItem2.ProductId = string.Empty;
			orCreateItem2.IsExchange = true;
			orCreateItem2.IsTargetCrystal = Utils.IsCrystal(exchangeRateData.targetType);
			num++;
		}
		grid.repositionNow = true;
		// The first call always centers on row 0. Later calls recenter only when the grid child
		// count has changed, and also move the scroll view back to the origin; otherwise the
		// scroll position stays.
		int visibleChildCount = getVisibleChildCount();
		if (firstInit)
		{
			firstInit = false;
			model.Table.Center(0);
		}
		else if (lastTableItemCnt != visibleChildCount)
		{
			scrollView.transform.localPosition = Vector3.zero;
			model.Table.Center(0);
		}
		lastTableItemCnt = visibleChildCount;
		allIndexNum = num;
	}

	private int getVisibleChildCount()
	{
		return grid.GetChildList().size;
	}

	/// <summary>
	/// Returns the existing row when the table holds at least idx+1 entries, otherwise appends one.
	/// Indices arrive in order from 0, so the appended row lands at idx: a 5-row table given idx 5
	/// gains row 5. Rows are never removed here.
	/// </summary>
	private ShopItemModel GetOrCreateItem(int idx)
	{
		ShopItemModel shopItemModel;
		if (model.Table.Count >= idx + 1)
		{
			shopItemModel = (ShopItemModel)model.Table.GetItem(idx);
		}
		else
		{
			shopItemModel = new ShopItemModel();
			model.Table.Add(shopItemModel);
		}
		return shopItemModel;
	}

	private void OnEnable()
	{
		// Listening only while enabled means profile updates that arrive while the page is
		// disabled take effect at the next bring-in.
		Messenger.AddListener("UserProfileUpdated", OnUserProfileUpdated);
	}

	private void OnDisable()
	{
		Messenger.RemoveListener("UserProfileUpdated", OnUserProfileUpdated);
	}

	private void OnDestroy()
	{
		// Unsubscribes only if the PointsWall singleton still exists at teardown.
		if (MonoSingleton<PointsWall>.Exist())
		{
			MonoSingleton<PointsWall>.inst.onAdAvailabilityChange -= onAdAvailabilityChange;
		}
	}

	private void onAdAvailabilityChange()
	{
		// A hidden page is not rebuilt; OnBringIn rebuilds it when it is shown.
		if (base.gameObject.activeInHierarchy)
		{
			UpdatePage();
		}
	}

	private void OnUserProfileUpdated()
	{
		UpdatePage();
	}

	private void RefreshStorePushPlane()
	{
		// Stops any running countdown first, so repeated refreshes never stack timers, and so the
		// early returns below leave it stopped.
		CancelInvoke("UpdateStorePushSustain");
		double openSustainSeconds = StorePushPlaneRecordMgr.Inst.GetOpenSustainSeconds();
		if (openSustainSeconds < 0.0)
		{
			model.StorePush.Visible = false;
			return;
		}
		string currentPushPlane = StorePushPlaneRecordMgr.Inst.GetCurrentPushPlane();
		if (string.IsNullOrEmpty(currentPushPlane))
		{
			model.StorePush.Visible = false;
			return;
		}
		model.StorePush.Visible = true;
		StorePushPlaneData storePushPlaneDataByPlane = DataMgrSingleton<StorePushPlaneDataMgr>.Inst.GetStorePushPlaneDataByPlane(currentPushPlane);
		// Assigned before the null check, so a missing record leaves PushPlaneData null and the
		// panel's Click does nothing.
		model.StorePush.PushPlaneData = storePushPlaneDataByPlane;
		if (storePushPlaneDataByPlane == null)
		{
			model.StorePush.Visible = false;
			return;
		}
		model.StorePush.PlaneIcon = UIDataUtils.GetPlaneTexture(currentPushPlane);
		// The gift string holds comma-separated "type:amount" pairs and only diamond and gold
		// count. Empty gives LayoutIdx 0; "gold:500" gives 1; "diamond:100,gold:500" sets both
		// amounts and gives 2.
		string gift = storePushPlaneDataByPlane.gift;
		string[] array3;
		if (string.IsNullOrEmpty(gift))
		{
			model.StorePush.LayoutIdx = 0;
		}
		else
		{
			string[] array = gift.Split(',');
			int num = 0;
			string[] array2 = array;
			foreach (string text in array2)
			{
				array3 = text.Split(':');
				if (array3[0] == "diamond")
				{
					model.StorePush.GiftDiamond = array3[1];
					num++;
				}
				else if (array3[0] == "gold")
				{
					model.StorePush.GiftGold = array3[1];
					num++;
				}
			}
			if (num == 1)
			{
				model.StorePush.LayoutIdx = 1;
			}
			else
			{
				model.StorePush.LayoutIdx = 2;
			}
		}
		// Uses the same "type:value" form. gold and diamond set an icon and a value; "iap" looks
		// up the product by config key and shows its store price, leaving PriceSprite unchanged.
		string priceInfo = storePushPlaneDataByPlane.priceInfo;
		array3 = priceInfo.Split(':');
		if (array3[0] == "gold")
		{
			model.StorePush.PriceSprite = UIDataUtils.GetCostSprite(CostType.gold);
			model.StorePush.PriceValue = array3[1];
		}
		else if (array3[0] == "diamond")
		{
			model.StorePush.PriceSprite = UIDataUtils.GetCostSprite(CostType.diamond);
			model.StorePush.PriceValue = array3[1];
		}
		else if (array3[0] == "iap")
		{
			string productConfigKey = array3[1];
			IAPProduct productByProductConfigKey = DataMgrSingleton<IAPProductManager>.Inst.GetProductByProductConfigKey(productConfigKey);
			model.StorePush.PriceValue = productByProductConfigKey.price;
		}
		model.StorePush.PlaneName = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("StorePushPlane_" + currentPushPlane);
		// Zero delay fills the Expire label at once, then every second.
		InvokeRepeating("UpdateStorePushSustain", 0f, 1f);
	}

	/// <summary>
	/// Ticks every second. Once the remaining time is negative, RefreshStorePushPlane cancels this
	/// timer and hides the panel or moves to the next push plane.
	/// </summary>
	private void UpdateStorePushSustain()
	{
		double openSustainSeconds = StorePushPlaneRecordMgr.Inst.GetOpenSustainSeconds();
		model.StorePush.Expire = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Expire") + ":" + UIDataUtils.ConvertToTime((float)openSustainSeconds);
		if (openSustainSeconds < 0.0)
		{
			RefreshStorePushPlane();
		}
	}
}
