/*
 * Holds the values a plane purchase page shows and handles its buy and close taps. Each shown
 * value pairs a private EZData.Property, exposed through a getter for view binding, with a plain
 * accessor that reads and writes through it, so the page logic's writes reach the bound view.
 * ClickBuy looks up the plane's price and either requests the purchase or opens a page to get more
 * money. OnTapTryToUseDiamond is the callback handed to that page and retries the purchase.
 * PlaneCode is set by the page logic and used by both purchase paths.
 */
using UnityEngine;

public class PlanePurchaseModel : CommonModel
{
    #region//数据绑定S

    /// <summary>
    /// Page hidden by Close; when it is null, Close does nothing.
    /// </summary>
    public BasePage basePage;

    private EZData.Property<int> _privatePriceProperty = new EZData.Property<int>();
    public EZData.Property<int> PriceProperty
    {
        get { return _privatePriceProperty; }
    }
    /// <summary>
    /// Set from cost.CostValue by the page logic, after any festival price override.
    /// </summary>
    public int Price
    {
        get { return PriceProperty.GetValue(); }
        set { PriceProperty.SetValue(value); }
    }

    private EZData.Property<string> _privateCostIconProperty = new EZData.Property<string>();
    public EZData.Property<string> CostIconProperty
    {
        get { return _privateCostIconProperty; }
    }
    public string CostIcon
    {
        get { return CostIconProperty.GetValue(); }
        set { CostIconProperty.SetValue(value); }
    }

    private EZData.Property<string> _privateExtraInfoProperty = new EZData.Property<string>();
    public EZData.Property<string> ExtraInfoProperty
    {
        get { return _privateExtraInfoProperty; }
    }
    public string ExtraInfo
    {
        get { return ExtraInfoProperty.GetValue(); }
        set { ExtraInfoProperty.SetValue(value); }
    }

    private EZData.Property<string> _privatePlaneClassProperty = new EZData.Property<string>();
    public EZData.Property<string> PlaneClassProperty
    {
        get { return _privatePlaneClassProperty; }
    }
    public string PlaneClass
    {
        get { return PlaneClassProperty.GetValue(); }
		set { PlaneClassProperty.SetValue(value); }
    }

    private EZData.Property<string> _privatePlaneTypeProperty = new EZData.Property<string>();
    public EZData.Property<string> PlaneTypeProperty
    {
        get { return _privatePlaneTypeProperty; }
    }
    public string PlaneType
    {
        get { return PlaneTypeProperty.GetValue(); }
		set { PlaneTypeProperty.SetValue(value); }
    }

    private EZData.Property<string> _privatePlaneNameProperty = new EZData.Property<string>();
    public EZData.Property<string> PlaneNameProperty
    {
        get { return _privatePlaneNameProperty; }
    }
    public string PlaneName
    {
        get { return PlaneNameProperty.GetValue(); }
        set { PlaneNameProperty.SetValue(value); }
    }

    private EZData.Property<string> _privatePlaneIconProperty = new EZData.Property<string>();
    public EZData.Property<string> PlaneIconProperty
    {
        get { return _privatePlaneIconProperty; }
    }
    public string PlaneIcon
    {
        get { return PlaneIconProperty.GetValue(); }
        set { PlaneIconProperty.SetValue(value); }
    }

    private EZData.Property<string> _privateBuyNowProperty = new EZData.Property<string>();
    public EZData.Property<string> BuyNowProperty
    {
        get { return _privateBuyNowProperty;}
    }
    public string BuyNow
    {
        get { return BuyNowProperty.GetValue(); }
		set { BuyNowProperty.SetValue(value); }
    }

    private EZData.Property<string> _privateNoThanksProperty = new EZData.Property<string>();
    public EZData.Property<string> NoThanksProperty
    {
        get { return _privateNoThanksProperty; }
    }
    public string NoThanks
    {
        get { return NoThanksProperty.GetValue(); }
		set { NoThanksProperty.SetValue(value); }
    }

    private EZData.Property<string> _privateDiscountProperty = new EZData.Property<string>();
    public EZData.Property<string> DiscountProperty
    {
        get { return _privateDiscountProperty; }
    }
    public string Discount
    {
        get { return DiscountProperty.GetValue(); }
        set { DiscountProperty.SetValue(value); }
    }

    private EZData.Property<string> _privateExpireTimeProperty = new EZData.Property<string>();
    public EZData.Property<string> ExpireTimeProperty
    {
        get
        {
            return _privateExpireTimeProperty;
        }
    }
    /// <summary>
    /// Formatted countdown text, rewritten once a second by the push variant of the page logic.
    /// </summary>
    public string ExpireTime
    {
        get
        {
            return ExpireTimeProperty.GetValue();
        }
        set
        {
            ExpireTimeProperty.SetValue(value);
        }
    }

    #endregion
    //代码访问
    public string PlaneCode { get; set; }

    //点击事件  
    public void ClickBuy()
	{
	    // Planes the player already owns skip the purchase and go straight to Close.
	    if (!Singleton<PlaneRecordMgr>.inst.ContainsPlane(PlaneCode))
	    {
            //购买飞机
	        Cost cost = new Cost();
	        int value = 0;
	        // Fills value and cost by ref; value is the amount sent with the purchase request.
	        DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPurchaseInfo(PlaneCode, ref value, ref cost);

	        // During a festival price, the currency type stays and only the amount becomes
	        // ActivityCost, matching the price the page displays.
	        if (DataMgrSingleton<FestivalPlaneDataMgr>.Inst.IsPlaneActiveInFestivalPrice(PlaneCode))
	        {
	            var planeEtcInfo = DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPlaneEtcInfo(PlaneCode);
	            cost.SetValue(cost.CostType, planeEtcInfo.ActivityCost);
	        }

	        // A value of zero or less sends no request, but the page still closes.
	        if (value > 0)
	        {
	            //检查余额
	            bool enough = CostHelper.IsMoneyEnough(cost);

	            if (enough)
	            {
                    MonoSingleton<Client>.inst.Request("PurchasePlane", PlaneCode, value);
                    // Looks the plane up again to focus it by Id rather than by code.
                    MonoSingleton<Han>.inst.FocusPlane(DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPlaneEtcInfo(PlaneCode).Id);
                    MonoSingleton<LocalUserProfileManager>.inst.SetNewPlaneForPvp(true);


	                // The success page opens after a 0.5 second real-time delay, which is after
	                // Close below has already hidden this page.
	                RealTimeInvoker.InvokeDelay(() => MonoSingleton<PageController>.inst.ShowPlanePurchaseSuccessPage(), 0.5f);
	            }
	            else
	            {
	                Cost missingCost = CostHelper.MissingCost(cost);
	                // A darkCrystal shortfall only shows a warning; other currencies show a page
	                // that offers OnTapTryToUseDiamond as its callback.
	                if (cost.CostType == CostType.darkCrystal)
	                {
                        MonoSingleton<PageController>.inst.ShowWarnMoreMoneyPage(missingCost);
	                }
	                else
	                {
                        MonoSingleton<PageController>.inst.ShowNeedMoreMoneyPage(missingCost, OnTapTryToUseDiamond);
	                }
	            }

	        }
	    }

	    // Runs on every path, including after a shortfall page was opened, so the purchase page
	    // never stays open after a buy tap.
	    Close();
	}

	public void Close()
	{
		if (basePage != null) {
			basePage.Hide ();
		}
    }
	
    /// <summary>
    /// Retry path from the need-more-money page; it returns early if the plane is owned by the time
    /// the callback runs.
    /// </summary>
    private void OnTapTryToUseDiamond()
    {
        if (Singleton<PlaneRecordMgr>.inst.ContainsPlane(PlaneCode))
            return;

        Cost cost = new Cost();
        int value = 0;
        DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPurchaseInfo(PlaneCode, ref value, ref cost);
        if (value > 0)
        {
            //检查余额
            bool enough = CostHelper.IsMoneyEnough(cost, true);

            if (enough)
            {
                //扣除余额
                CostHelper.ConsumeCost(cost);
                //购买飞机
                MonoSingleton<Client>.inst.Request("PurchasePlane", PlaneCode, value);
                MonoSingleton<Han>.inst.FocusPlane(DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPlaneEtcInfo(PlaneCode).Id);
                MonoSingleton<LocalUserProfileManager>.inst.SetNewPlaneForPvp(true);


                RealTimeInvoker.InvokeDelay(()=> MonoSingleton<PageController>.inst.ShowPlanePurchaseSuccessPage(), 0.5f);
            }
            else
            {
                // Still short: the missing amount is converted to a diamond count and a diamond
                // top-up page opens with no callback, so no further retry follows.
                Cost missingCost = CostHelper.MissingCost(cost);
                int diamondCount = CostHelper.CalDiamondForMissing(missingCost);
                MonoSingleton<PageController>.inst.ShowNeedMoreMoneyPage(CostType.diamond, diamondCount, null);
            }
        }
    }

	/// <summary>
	/// Handler for the close tap; unlike ClickBuy it does no purchase work.
	/// </summary>
	public void ClickClose()
	{
		Close ();
	}
}
