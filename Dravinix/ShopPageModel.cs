/*
 * Serves as the view model of the shop page, holding bindable values for two panels. The left
 * panel has the points wall and restore buttons, the monthly card and a plane offer. The right
 * panel has the special plane, the monthly card expiry and holiday texts. Outside code fills the
 * EZData properties and the plain id and name fields. The click handlers then read those fields
 * and forward to PointsWall, MonthlyManager, Client, IAPManager, TempData or PageController. The
 * page given to the constructor is kept so ClickClose and ClickPlane can hide it. StorePush is
 * created alongside, so it is non-null on every model built through the constructor.
 */
using EZData;
using UnityEngine;
using DG.Tweening;
using System.Data;

public class ShopPageModel : CommonModel
{
    public UIStorePushPlaneModel StorePush { get; set; }
    /// <summary>
    /// The page passed to the constructor; ClickClose hides it, and ClickPlane reaches it through
    /// ClickClose.
    /// </summary>
    BasePage View;
    
	public ShopPageModel(BasePage page)
	{
		View = page;
		StorePush = new UIStorePushPlaneModel();
	}
	
	/// <summary>
	/// Plain fields with no binding, set by whoever fills the model. ClickBuyMonthly sends
	/// monthlyId with the reward request and buys monthlyProductId. ClickPlane stores planeName in
	/// TempData for the plane purchase flow.
	/// </summary>
	public string monthlyId;
	public string monthlyProductId;
	public string planeName;

	#region Panel - Left
    /// <summary>
    /// Left panel values follow the same pattern: an EZData.Property in a readonly field plus a
    /// plain accessor using GetValue/SetValue.
    /// </summary>
    private readonly EZData.Property<bool> _privatePointsWallVisibleProperty = new EZData.Property<bool>();
	/// <summary> 积分墙按钮是否可见 </summary>
    public EZData.Property<bool> PointsWallVisibleProperty
    {
        get { return _privatePointsWallVisibleProperty; }
    }
    public bool PointsWallVisible
    {
        get { return PointsWallVisibleProperty.GetValue(); }
        set { PointsWallVisibleProperty.SetValue(value); }
    }

    public void ClickPointsWall()
    {
		// Forwards straight to PointsWall; the model keeps no state for the points wall.
		PointsWall.inst.ShowPointsWall();
    }

    private readonly EZData.Property<bool> _privateRestoreVisibleProperty = new EZData.Property<bool>();
    /// <summary> 恢复购买按钮是否可见 </summary>
    public EZData.Property<bool> RestoreVisibleProperty
    {
        get { return _privateRestoreVisibleProperty; }
    }
    public bool RestoreVisible
    {
        get { return RestoreVisibleProperty.GetValue(); }
        set { RestoreVisibleProperty.SetValue(value); }
    }
    
    #region 月卡
    /// <summary>
    /// The monthly card values are display-only; ClickBuyMonthly does not read them and decides
    /// from MonthlyManager instead.
    /// </summary>
    private readonly EZData.Property<bool> _privateShowMonthlyAlreadyBuyProperty = new EZData.Property<bool>();
    /// <summary> 显示已购买月卡 </summary>
	public EZData.Property<bool> ShowMonthlyAlreadyBuyProperty
    {
        get { return _privateShowMonthlyAlreadyBuyProperty; }
    }
    public bool ShowMonthlyAlreadyBuy
    {
        get { return ShowMonthlyAlreadyBuyProperty.GetValue(); }
        set { ShowMonthlyAlreadyBuyProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privateMonthlyButtonSpriteProperty = new EZData.Property<string>();
    /// <summary> 按钮图片信息 </summary>
    public EZData.Property<string> MonthlyButtonSpriteProperty
    {
        get { return _privateMonthlyButtonSpriteProperty; }
    }
    public string MonthlyButtonSprite
    {
        get { return MonthlyButtonSpriteProperty.GetValue(); }
        set { MonthlyButtonSpriteProperty.SetValue(value); }
    }
	
    private readonly EZData.Property<bool> _privateMonthlyVisibleProperty = new EZData.Property<bool>();
	/// <summary> 月卡是否可见 </summary>
    public EZData.Property<bool> MonthlyVisibleProperty
    {
        get { return _privateMonthlyVisibleProperty; }
    }
    public bool MonthlyVisible
    {
        get { return MonthlyVisibleProperty.GetValue(); }
        set { MonthlyVisibleProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privateMonthlyLeftDayProperty = new EZData.Property<string>();
    /// <summary> 月卡剩余天数 </summary>
    public EZData.Property<string> MonthlyLeftDayProperty
    {
        get { return _privateMonthlyLeftDayProperty; }
    }
    public string MonthlyLeftDay
    {
        get { return MonthlyLeftDayProperty.GetValue(); }
        set { MonthlyLeftDayProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privateMonthlyPriceProperty = new EZData.Property<string>();
    /// <summary> 月卡的价格 </summary>
    public EZData.Property<string> MonthlyPriceProperty
    {
        get { return _privateMonthlyPriceProperty; }
    }
    public string MonthlyPrice
    {
        get { return MonthlyPriceProperty.GetValue(); }
        set { MonthlyPriceProperty.SetValue(value); }
    }
    
    /// <summary>
    /// A Color kept in the same kind of bindable property as the text values, set separately from
    /// MonthlyPrice.
    /// </summary>
    private readonly EZData.Property<Color> _privateMonthlyPriceColorProperty = new EZData.Property<Color>();
    /// <summary> 月卡的价格颜色 </summary>
    public EZData.Property<Color> MonthlyPriceColorProperty
    {
        get { return _privateMonthlyPriceColorProperty; }
    }
    public Color MonthlyPriceColor
    {
        get { return MonthlyPriceColorProperty.GetValue(); }
        set { MonthlyPriceColorProperty.SetValue(value); }
    }
    
    /// <summary>
    /// A plain auto-property rather than an EZData property, so setting it notifies no binding.
    /// ClickBuyMonthly reads MonthlyManager's flag of the same name, not this one.
    /// </summary>
    public bool CanReceviceMonthlyReward { get; set; }
    
    /// <summary> 月卡是否可以购买 </summary>
    public void ClickBuyMonthly()
    {
        // Claiming the reward is checked before buying. While a reward is claimable, a tap claims
        // it even if a card could also be bought. If neither flag is set, the tap does nothing.
        if(Singleton<MonthlyManager>.inst.CanReceviceMonthlyReward)
        {
            // The request carries the monthly card id and the current channel id from
            // ChannelManager.
            Client.inst.Request("ReceiveMonthlyReward",
                              monthlyId, ChannelManager.inst.GetChannelId());
        }
        else if(Singleton<MonthlyManager>.inst.CanBuyMonthly)
        {
            // One unit of the monthly card product is bought through the store.
            IAPManager.inst.PurchaseProduct(monthlyProductId, 1);
        }
    }
    
    #endregion 月卡
    
    #region Plane

    private readonly EZData.Property<bool> _privatePlaneVisibleProperty = new EZData.Property<bool>();
    /// <summary> 飞机是否可见 </summary>
    public EZData.Property<bool> PlaneVisibleProperty
    {
        get { return _privatePlaneVisibleProperty; }
    }
    public bool PlaneVisible
    {
        get { return PlaneVisibleProperty.GetValue(); }
        set { PlaneVisibleProperty.SetValue(value); }
    }

    /// <summary>
    /// The plane price is an int, unlike the string MonthlyPrice; PlaneCostIcon supplies the
    /// currency icon shown next to it.
    /// </summary>
    private readonly EZData.Property<int> _privatePlanePriceProperty = new EZData.Property<int>();
    /// <summary> 飞机的购买价格 </summary>
    public EZData.Property<int> PlanePriceProperty
    {
        get { return _privatePlanePriceProperty; }
    }
    public int PlanePrice
    {
        get { return PlanePriceProperty.GetValue(); }
        set { PlanePriceProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privatePlaneCostIconProperty = new EZData.Property<string>();
    /// <summary> 显示购买飞机的图标 </summary>
    public EZData.Property<string> PlaneCostIconProperty
    {
        get { return _privatePlaneCostIconProperty; }
    }
    public string PlaneCostIcon
    {
        get { return PlaneCostIconProperty.GetValue(); }
        set { PlaneCostIconProperty.SetValue(value); }
    }
    
    public void ClickPlane()
    {
        // The shop page is hidden first. planeName is then stored under the key "PlaneOfPurchase"
        // before the plane purchase page opens, so that key must match wherever the value is read
        // back.
        ClickClose();
        TempData.inst.Put("PlaneOfPurchase", planeName);
        PageController.inst.ShowPlanePurchasePage();
    }

    #endregion
    
    #endregion Left
    #region Panel - Right

    /// <summary>
    /// Right panel values are display strings and flags set from outside; none of them is read by a
    /// click handler in this model.
    /// </summary>
    private readonly EZData.Property<string> _privateSpecialPlaneExpireProperty = new EZData.Property<string>();
    /// <summary> 特惠飞机-有效期 </summary>
    public EZData.Property<string> SpecialPlaneExpireProperty
    {
        get { return _privateSpecialPlaneExpireProperty; }
    }
    public string SpecialPlaneExpire
    {
        get { return SpecialPlaneExpireProperty.GetValue(); }
        set { SpecialPlaneExpireProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privateSpecialPlaneIconProperty = new EZData.Property<string>();
    /// <summary> 特惠飞机-图标 </summary>
    public EZData.Property<string> SpecialPlaneIconProperty
    {
        get { return _privateSpecialPlaneIconProperty; }
    }
    public string SpecialPlaneIcon
    {
        get { return SpecialPlaneIconProperty.GetValue(); }
        set { SpecialPlaneIconProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privateMonthlyExpireProperty = new EZData.Property<string>();
    /// <summary> 月卡-有效期 </summary>
    public EZData.Property<string> MonthlyExpireProperty
    {
        get { return _privateMonthlyExpireProperty; }
    }
    public string MonthlyExpire
    {
        get { return MonthlyExpireProperty.GetValue(); }
        set { MonthlyExpireProperty.SetValue(value); }
    }
    
    private readonly EZData.Property<bool> _privateHolidayVisibleProperty = new EZData.Property<bool>();
    /// <summary> 是否活动期, 是否可见 </summary>
    public EZData.Property<bool> HolidayVisibleProperty
    {
        get { return _privateHolidayVisibleProperty; }
    }
    public bool HolidayVisible
    {
        get { return HolidayVisibleProperty.GetValue(); }
        set { HolidayVisibleProperty.SetValue(value); }
    }
    
    private readonly EZData.Property<string> _privateHolidayTitleProperty = new EZData.Property<string>();
    /// <summary> 活动期-标题 </summary>
    public EZData.Property<string> HolidayTitleProperty
    {
        get { return _privateHolidayTitleProperty; }
    }
    public string HolidayTitle
    {
        get { return HolidayTitleProperty.GetValue(); }
        set { HolidayTitleProperty.SetValue(value); }
    }
    
    private readonly EZData.Property<string> _privateHolidayTipProperty = new EZData.Property<string>();
    /// <summary> 活动期-说明 </summary>
    public EZData.Property<string> HolidayTipProperty
    {
        get { return _privateHolidayTipProperty; }
    }
    public string HolidayTip
    {
        get { return HolidayTipProperty.GetValue(); }
        set { HolidayTipProperty.SetValue(value); }
    }

    /// <summary>
    /// A bindable flag with no description here, separate from HolidayVisible; both are set by
    /// whoever fills the model.
    /// </summary>
    private readonly EZData.Property<bool> _privateInPlaneHolidayProperty = new EZData.Property<bool>();
    public EZData.Property<bool> InPlaneHolidayProperty
    {
        get { return _privateInPlaneHolidayProperty; }
    }
    public bool InPlaneHoliday
    {
        get { return InPlaneHolidayProperty.GetValue(); }
        set { InPlaneHolidayProperty.SetValue(value); }
    }

    #endregion Right
	/// <summary> 点击恢复购买按钮 </summary>
    public void ClickRestore()
    {
    }

    public void ClickClose()
    {
        // Hides only the page given to the constructor; the model itself and its values stay as
        // they are.
        View.Hide();
    }
}
