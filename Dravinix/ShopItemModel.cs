/*
 * Holds the bindable fields of one shop entry and turns a tap into either an exchange or a store
 * purchase. The fields cover the target amount and icon, the price and price icon, the exchange
 * and crystal flags, and an optional discount line. Click reads IsExchange to choose the path.
 * Exchange entries open the crystal exchange page for erData's id; for gold-to-dark-crystal rates,
 * they first check that the player can afford the cost. Other entries buy ProductId through
 * IAPManager. Whoever fills the entry must set erData for exchange entries and ProductId for
 * purchase entries.
 */
using UnityEngine;
using EZData;

public class ShopItemModel : CommonItemModel
{
    /// <summary>
    /// Amounts and prices are kept as display strings. Each field is an EZData.Property behind a
    /// readonly field, read and written by its plain accessor through GetValue/SetValue.
    /// </summary>
    private readonly EZData.Property<string> _privateTargetAmountProperty = new EZData.Property<string>();
    public EZData.Property<string> TargetAmountProperty
    {
        get { return _privateTargetAmountProperty; }
    }
    public string TargetAmount
    {
        get { return TargetAmountProperty.GetValue(); }
        set { TargetAmountProperty.SetValue(value); }
    }
    private readonly EZData.Property<string> _privateTargetIconProperty = new EZData.Property<string>();
    public EZData.Property<string> TargetIconProperty
    {
        get { return _privateTargetIconProperty; }
    }
    public string TargetIcon
    {
        get { return TargetIconProperty.GetValue(); }
        set { TargetIconProperty.SetValue(value); }
    }
    private readonly EZData.Property<string> _privatePriceProperty = new EZData.Property<string>();
    public EZData.Property<string> PriceProperty
    {
        get { return _privatePriceProperty; }
    }
    public string Price
    {
        get { return PriceProperty.GetValue(); }
        set { PriceProperty.SetValue(value); }
    }
    private readonly EZData.Property<string> _privatePriceIconProperty = new EZData.Property<string>();
    public EZData.Property<string> PriceIconProperty
    {
        get { return _privatePriceIconProperty; }
    }
    public string PriceIcon
    {
        get { return PriceIconProperty.GetValue(); }
        set { PriceIconProperty.SetValue(value); }
    }
    private readonly EZData.Property<bool> _privateIsExchangeProperty = new EZData.Property<bool>();
    public EZData.Property<bool> IsExchangeProperty
    {
        get { return _privateIsExchangeProperty; }
    }
    public bool IsExchange
    {
        get { return IsExchangeProperty.GetValue(); }
        set { IsExchangeProperty.SetValue(value); }
    }
	private readonly EZData.Property<bool> _privateIsTargetCrystalProperty = new EZData.Property<bool>();
	public EZData.Property<bool> IsTargetCrystalProperty
    {
        get { return _privateIsTargetCrystalProperty; }
    }
	public bool IsTargetCrystal
    {
        get { return IsTargetCrystalProperty.GetValue(); }
        set { IsTargetCrystalProperty.SetValue(value); }
    }

    /// <summary>
    /// Plain auto-properties, so setting them notifies no binding; Click reads them at tap time.
    /// </summary>
    public string ProductId { get; set; }
    public ExchangeRateData erData {get;set;}

    /// <summary> 点击按钮 </summary>
    public void Click()
    {
        if (IsExchange)
        {
            // erData is dereferenced without a null check, so it must be set on every entry whose
            // IsExchange is true.
            if (erData.IsGoldToDarkCrystal)
            {
                // The cost is built from the rate's source currency and amount: a fromAmount of
                // 500 becomes Cost(fromType, 500), which CostHelper checks before the page opens.
                Cost cost = new Cost(erData.fromType, erData.fromAmount);
                if (CostHelper.IsMoneyEnough(cost))
                {
                    PageController.inst.ShowCrystalExchangePage(erData.id, true);
                }
                else
                {
                    // When the check fails, a localized dialog with no callback is shown and the
                    // exchange page stays closed.
                    string title = LanguageManager.inst.GetValue("NotEnoughGold");
                    string text = LanguageManager.inst.GetValue("NeedMoreGold");
                    string confirm = LanguageManager.inst.GetValue("OK");
                    PageController.inst.ShowConfirmDialogPage(title, text, confirm, null);
                }
            }
            else
            {
                // Exchange kinds other than gold-to-dark-crystal open the page with no
                // affordability check here.
                PageController.inst.ShowCrystalExchangePage(erData.id, true);
            }
        }
        else
        {
            // Each tap requests exactly one unit of the product.
            IAPManager.inst.PurchaseProduct(ProductId, 1);
        }
    }
	
	// -------------优惠活动--------------
    private readonly EZData.Property<bool> _privateExtraVisibleProperty = new EZData.Property<bool>();
	/// <summary> 是否有优惠活动 </summary>
    public EZData.Property<bool> ExtraVisibleProperty
    {
        get { return _privateExtraVisibleProperty; }
    }
    /// <summary>
    /// Bound flag for the discount line; its amount text is kept separately in ExtraTargetAmount.
    /// </summary>
    public bool ExtraVisible
    {
        get { return ExtraVisibleProperty.GetValue(); }
        set { ExtraVisibleProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privateExtraTargetAmountProperty = new EZData.Property<string>();
    /// <summary> 优惠商品数量 </summary>
    public EZData.Property<string> ExtraTargetAmountProperty
    {
        get { return _privateExtraTargetAmountProperty; }
    }
    public string ExtraTargetAmount
    {
        get { return ExtraTargetAmountProperty.GetValue(); }
        set { ExtraTargetAmountProperty.SetValue(value); }
    }
}
