/// <summary>
/// Holds the values shown on a three-option synthesis panel and the handlers its buttons call. Each
/// option reads one exchange rate (ExchangeRateID.e1, e2 or e3) and keeps a chunk count. Refresh
/// multiplies that rate's target and source amounts by the chunk to get the shown amount and price,
/// and looks up the cost icon from the rate's source type. The chunk buttons change a count, hold
/// it at a floor of 1 and call Refresh again, while the synthesis buttons pass the current count to
/// the exchange page. The three OnActive handlers write a tab name to TempData and then open the
/// equipment page, which reads that name to pick its starting tab.
/// </summary>
public class EquipModel : CommonModel
{




    /// <summary>
    /// Each shown value is kept in a private EZData.Property. The public ...Property getter returns
    /// that object, and the matching plain property reads and writes it through GetValue and
    /// SetValue.
    /// </summary>
    private readonly EZData.Property<int> _privateSynthesisPowerShardAmountProperty = new EZData.Property<int>();

    private readonly EZData.Property<int> _privateSynthesisPowerShardPriceProperty = new EZData.Property<int>();

    private readonly EZData.Property<string> _privateSynthesisPowerShardPriceIconProperty = new EZData.Property<string>();

    private readonly EZData.Property<int> _privateSynthesisPowerCrystalAmountProperty = new EZData.Property<int>();

    private readonly EZData.Property<int> _privateSynthesisPowerCrystalPriceProperty = new EZData.Property<int>();

    private readonly EZData.Property<string> _privateSynthesisPowerCrystalPriceIconProperty = new EZData.Property<string>();

    private readonly EZData.Property<int> _privateSynthesisDarkCrystalAmountProperty = new EZData.Property<int>();

    private readonly EZData.Property<string> _privateSynthesisDarkCrystalPriceIconProperty = new EZData.Property<string>();

    private readonly EZData.Property<int> _privateSynthesisDarkCrystalPriceProperty = new EZData.Property<int>();

    private readonly EZData.Property<int> _privateSynthesisPowerShardChunkProperty = new EZData.Property<int>();

    private readonly EZData.Property<int> _privateSynthesisPowerCrystalChunkProperty = new EZData.Property<int>();

    private readonly EZData.Property<int> _privateSynthesisDarkCrystalChunkProperty = new EZData.Property<int>();

    public EquipModel(UserProfile profile)
    {
        Profile = profile;
        // The chunks are set before Refresh runs because Refresh multiplies by them, so the first
        // amounts and prices are computed for a batch of one.
        SynthesisPowerShardChunk = 1;
        SynthesisPowerCrystalChunk = 1;
        SynthesisDarkCrystalChunk = 1;
        Refresh();
    }

    public UserProfile Profile { get; set; }

    /// <summary>
    /// Recomputes all three options on each call, even when only one chunk changed, and fetches the
    /// rate data again each time. Example: if rate1 has fromAmount 10 and targetAmount 1 and
    /// SynthesisPowerShardChunk is 3, the amount becomes 3 and the price becomes 30.
    /// </summary>
    private void Refresh()
    {
        ExchangeRateData rate1 = DataMgrSingleton<ExchangeRateMgr>.Inst.GetExchangeRateData(ExchangeRateID.e1);
        ExchangeRateData rate2 = DataMgrSingleton<ExchangeRateMgr>.Inst.GetExchangeRateData(ExchangeRateID.e2);
        ExchangeRateData rate3 = DataMgrSingleton<ExchangeRateMgr>.Inst.GetExchangeRateData(ExchangeRateID.e3);
        SynthesisPowerShardAmount = rate1.targetAmount * SynthesisPowerShardChunk;
        SynthesisPowerShardPrice = rate1.fromAmount * SynthesisPowerShardChunk;
        // The icon depends only on the rate's source type, so changing the chunk count leaves it
        // the same.
        SynthesisPowerShardPriceIcon = UIDataUtils.GetCostSprite(rate1.fromType);

        SynthesisPowerCrystalAmount = rate2.targetAmount * SynthesisPowerCrystalChunk;
        SynthesisPowerCrystalPrice = rate2.fromAmount * SynthesisPowerCrystalChunk;
        SynthesisPowerCrystalPriceIcon = UIDataUtils.GetCostSprite(rate2.fromType);

        SynthesisDarkCrystalAmount = rate3.targetAmount * SynthesisDarkCrystalChunk;
        SynthesisDarkCrystalPrice = rate3.fromAmount * SynthesisDarkCrystalChunk;
        SynthesisDarkCrystalPriceIcon = UIDataUtils.GetCostSprite(rate3.fromType);
    }

    #region 合成功率之碎片
    public EZData.Property<int> SynthesisPowerShardAmountProperty
    {
        get { return _privateSynthesisPowerShardAmountProperty; }
    }

    public int SynthesisPowerShardAmount
    {
        get { return SynthesisPowerShardAmountProperty.GetValue(); }
        set { SynthesisPowerShardAmountProperty.SetValue(value); }
    }
    #endregion


    #region 合成功率之碎片消耗量
    public EZData.Property<int> SynthesisPowerShardPriceProperty
    {
        get { return _privateSynthesisPowerShardPriceProperty; }
    }

    public int SynthesisPowerShardPrice
    {
        get { return SynthesisPowerShardPriceProperty.GetValue(); }
        set { SynthesisPowerShardPriceProperty.SetValue(value); }
    }
    #endregion

    #region 合成功率之碎片的价格图标
    public EZData.Property<string> SynthesisPowerShardPriceIconProperty
    {
        get { return _privateSynthesisPowerShardPriceIconProperty; }
    }

    public string SynthesisPowerShardPriceIcon
    {
        get { return SynthesisPowerShardPriceIconProperty.GetValue(); }
        set { SynthesisPowerShardPriceIconProperty.SetValue(value); }
    }
    #endregion


    #region 合成功率之晶体
    public EZData.Property<int> SynthesisPowerCrystalAmountProperty
    {
        get { return _privateSynthesisPowerCrystalAmountProperty; }
    }

    public int SynthesisPowerCrystalAmount
    {
        get { return SynthesisPowerCrystalAmountProperty.GetValue(); }
        set { SynthesisPowerCrystalAmountProperty.SetValue(value); }
    }
    #endregion


    #region 合成功率之晶体消耗量
    public EZData.Property<int> SynthesisPowerCrystalPriceProperty
    {
        get { return _privateSynthesisPowerCrystalPriceProperty; }
    }

    public int SynthesisPowerCrystalPrice
    {
        get { return SynthesisPowerCrystalPriceProperty.GetValue(); }
        set { SynthesisPowerCrystalPriceProperty.SetValue(value); }
    }
    #endregion


    #region 合成功率之晶体的价格图标
    public EZData.Property<string> SynthesisPowerCrystalPriceIconProperty
    {
        get { return _privateSynthesisPowerCrystalPriceIconProperty; }
    }

    public string SynthesisPowerCrystalPriceIcon
    {
        get { return SynthesisPowerCrystalPriceIconProperty.GetValue(); }
        set { SynthesisPowerCrystalPriceIconProperty.SetValue(value); }
    }
    #endregion


    #region 合成暗能源之晶体
    public EZData.Property<int> SynthesisDarkCrystalAmountProperty
    {
        get { return _privateSynthesisDarkCrystalAmountProperty; }
    }

    public int SynthesisDarkCrystalAmount
    {
        get { return SynthesisDarkCrystalAmountProperty.GetValue(); }
        set { SynthesisDarkCrystalAmountProperty.SetValue(value); }
    }
    #endregion


    #region 合成暗能源之晶体的价格图标
    public EZData.Property<string> SynthesisDarkCrystalPriceIconProperty
    {
        get { return _privateSynthesisDarkCrystalPriceIconProperty; }
    }

    public string SynthesisDarkCrystalPriceIcon
    {
        get { return SynthesisDarkCrystalPriceIconProperty.GetValue(); }
        set { SynthesisDarkCrystalPriceIconProperty.SetValue(value); }
    }
    #endregion


    #region 合成暗能源之晶体消耗量
    public EZData.Property<int> SynthesisDarkCrystalPriceProperty
    {
        get { return _privateSynthesisDarkCrystalPriceProperty; }
    }

    public int SynthesisDarkCrystalPrice
    {
        get { return SynthesisDarkCrystalPriceProperty.GetValue(); }
        set { SynthesisDarkCrystalPriceProperty.SetValue(value); }
    }
    #endregion


    #region 合成功率之碎片的批次量
    public EZData.Property<int> SynthesisPowerShardChunkProperty
    {
        get { return _privateSynthesisPowerShardChunkProperty; }
    }

    public int SynthesisPowerShardChunk
    {
        get { return SynthesisPowerShardChunkProperty.GetValue(); }
        set { SynthesisPowerShardChunkProperty.SetValue(value); }
    }
    #endregion


    #region 合成功率之晶体的批次量
    public EZData.Property<int> SynthesisPowerCrystalChunkProperty
    {
        get { return _privateSynthesisPowerCrystalChunkProperty; }
    }

    public int SynthesisPowerCrystalChunk
    {
        get { return SynthesisPowerCrystalChunkProperty.GetValue(); }
        set { SynthesisPowerCrystalChunkProperty.SetValue(value); }
    }
    #endregion


    #region 合成暗能源之晶体的批次量
    public EZData.Property<int> SynthesisDarkCrystalChunkProperty
    {
        get { return _privateSynthesisDarkCrystalChunkProperty; }
    }

    public int SynthesisDarkCrystalChunk
    {
        get { return SynthesisDarkCrystalChunkProperty.GetValue(); }
        set { SynthesisDarkCrystalChunkProperty.SetValue(value); }
    }
    #endregion


    /// <summary>
    /// The exchange page receives the chunk count, not the amount or price computed in Refresh.
    /// </summary>
    public void SynthesisPowerShard()
    {
        PageController.inst.ShowCrystalExchangePage(ExchangeRateID.e1, false, SynthesisPowerShardChunk);
    }

    public void SynthesisPowerCrystal()
    {
        PageController.inst.ShowCrystalExchangePage(ExchangeRateID.e2, false, SynthesisPowerCrystalChunk);
    }

    public void SynthesisDarkCrystal()
    {
        PageController.inst.ShowCrystalExchangePage(ExchangeRateID.e3, false, SynthesisDarkCrystalChunk);
    }

    public void ClickInfo()
    {
        PageController.inst.ShowCrystalIntroPage();
    }

    public void ClickClose()
    {
        // Closes this panel by hiding the page named "EquipPage", with null as the extra argument.
        PageController.inst.HidePage("EquipPage", null);
    }

    /// <summary>
    /// No upper bound is applied. Each tap adds one and recomputes the amount and price.
    /// </summary>
    public void OnTapIncreasePowerShardChunk()
    {
        SynthesisPowerShardChunk++;
        Refresh();
    }

    /// <summary>
    /// The count is decremented first and then clamped. A tap at 1 goes to 0, is reset to 1, and
    /// Refresh then produces the same values as before.
    /// </summary>
    public void OnTapDecreasePowerShardChunk()
    {
        SynthesisPowerShardChunk--;
        if (SynthesisPowerShardChunk < 1)
            SynthesisPowerShardChunk = 1;
        Refresh();
    }

    public void OnTapIncreasePowerCrystalChunk()
    {
        SynthesisPowerCrystalChunk++;
        Refresh();
    }

    /// <summary>
    /// Follows the same decrement-then-clamp rule as the power shard chunk.
    /// </summary>
    public void OnTapDecreasePowerCrystalChunk()
    {
        SynthesisPowerCrystalChunk--;
        if (SynthesisPowerCrystalChunk < 1)
            SynthesisPowerCrystalChunk = 1;
        Refresh();
    }

    public void OnTapIncreaseDarkCrystalChunk()
    {
        SynthesisDarkCrystalChunk++;
        Refresh();
    }

    /// <summary>
    /// Follows the same decrement-then-clamp rule, so this count never stays below 1.
    /// </summary>
    public void OnTapDecreaseDarkCrystalChunk()
    {
        SynthesisDarkCrystalChunk--;
        if (SynthesisDarkCrystalChunk < 1)
            SynthesisDarkCrystalChunk = 1;
        Refresh();
    }

    /// <summary>
    /// The tab name is stored before ShowEquipPage is called, so it is already in TempData when
    /// EquipPageLogic and EquipTab read "InitEquipTab" to choose the starting tab.
    /// </summary>
    public void OnActiveEngine()
    {
        TempData.inst.Put("InitEquipTab", "EngineTab");
        PageController.inst.ShowEquipPage();
    }

    /// <summary>
    /// Same as OnActiveEngine, but it selects the airfoil tab.
    /// </summary>
    public void OnActiveAirfoil()
    {
        TempData.inst.Put("InitEquipTab", "AirfoilTab");
        PageController.inst.ShowEquipPage();
    }

    public void OnActiveArmor()
    {
        TempData.inst.Put("InitEquipTab", "ArmorTab");
        PageController.inst.ShowEquipPage();
    }
}
