/*
 * Runs a confirmation popup that converts one currency into another at a configured rate, scaled
 * by a chunk count. OnBringIn unpacks the rate id, the shop flag and the chunk, and RefreshPage
 * caches the rate data and chunk in fields and fills the bound display properties. OnTapOK hides
 * the page, then pays and exchanges if the player has enough. Otherwise it opens the
 * need-more-money page with TryToUseDiamond as its callback. GetCost, DoExchange and that callback
 * all read erData and chunk from fields, so RefreshPage must run before any tap.
 */
using System.Collections;
using UnityEngine;
using EZData;

public class CrystalExchangePage : BasePage
{
    /// <summary>
    /// 所需货币的图标
    /// </summary>
	private readonly global::EZData.Property<string> _privateCostIconProperty = new global::EZData.Property<string>();

    /// <summary>
    /// 所需货币数值
    /// </summary>
	private readonly global::EZData.Property<int> _privateCostValProperty = new global::EZData.Property<int>();

    /// <summary>
    /// 水晶名字
    /// </summary>
	private readonly global::EZData.Property<string> _privateHintProperty = new global::EZData.Property<string>();

    /// <summary>
    /// 水晶图片
    /// </summary>
	private readonly global::EZData.Property<string> _privateTargetCrystalIconProperty = new global::EZData.Property<string>();

    /// <summary>
    /// 标题
    /// </summary>
	private readonly global::EZData.Property<string> _privateTitileProperty = new global::EZData.Property<string>();

    /// <summary>
    /// 是否消耗的是水晶
    /// </summary>
	private readonly global::EZData.Property<bool> _privateFromCrystalProperty = new global::EZData.Property<bool>();

    /// <summary>
    /// 是否合成黄金
    /// </summary>
	private readonly global::EZData.Property<bool> _privateIsTargteGoldProperty = new global::EZData.Property<bool>();

    /// <summary>
    /// 确定按钮上的字
    /// </summary>
	private readonly global::EZData.Property<string> _privateBtnTxtProperty = new global::EZData.Property<string>();


    /// <summary>
    /// Set by RefreshPage and read later by GetCost, DoExchange and the diamond retry.
    /// </summary>
    private ExchangeRateData erData;

    private bool exchangeInShop;

    /// <summary>
    /// Multiplier for both the cost and the reward. It stays 1 until RefreshPage stores the passed
    /// value.
    /// </summary>
    private int chunk = 1;

    public global::EZData.Property<string> CostIconProperty
    {
        get { return _privateCostIconProperty; }
    }

    public string CostIcon
    {
        get { return CostIconProperty.GetValue(); }
        set { CostIconProperty.SetValue(value); }
    }

    public global::EZData.Property<int> CostValProperty
    {
        get { return _privateCostValProperty; }
    }

    public int CostVal
    {
        get { return CostValProperty.GetValue(); }
        set { CostValProperty.SetValue(value); }
    }

    public global::EZData.Property<string> HintProperty
    {
        get { return _privateHintProperty; }
    }

    public string Hint
    {
        get { return HintProperty.GetValue(); }
        set { HintProperty.SetValue(value); }
    }

    public global::EZData.Property<string> TargetCrystalIconProperty
    {
        get { return _privateTargetCrystalIconProperty; }
    }

    public string TargetCrystalIcon
    {
        get { return TargetCrystalIconProperty.GetValue(); }
        set { TargetCrystalIconProperty.SetValue(value); }
    }

    public global::EZData.Property<string> TitileProperty
    {
        get { return _privateTitileProperty; }
    }

    public string Titile
    {
        get { return TitileProperty.GetValue(); }
        set { TitileProperty.SetValue(value); }
    }

    public global::EZData.Property<bool> FromCrystalProperty
    {
        get { return _privateFromCrystalProperty; }
    }

    public bool FromCrystal
    {
        get { return FromCrystalProperty.GetValue(); }
        set { FromCrystalProperty.SetValue(value); }
    }

    public global::EZData.Property<bool> IsTargteGoldProperty
    {
        get { return _privateIsTargteGoldProperty; }
    }

    public bool IsTargteGold
    {
        get { return IsTargteGoldProperty.GetValue(); }
        set { IsTargteGoldProperty.SetValue(value); }
    }

    public global::EZData.Property<string> BtnTxtProperty
    {
        get { return _privateBtnTxtProperty; }
    }

    public string BtnTxt
    {
        get { return BtnTxtProperty.GetValue(); }
        set { BtnTxtProperty.SetValue(value); }
    }

    public override void OnCreate(Hashtable param)
    {
    }

    public override void OnBringIn(Hashtable param)
    {
        base.OnBringIn(param);
        // All three keys must be present with these boxed types. A missing key yields null, and
        // unboxing null to int or bool throws.
        ExchangeRateID exchangeRateID = (ExchangeRateID)((int)param["exchangeRateID"]);
        // These locals shadow the fields of the same names. RefreshPage is what copies them into
        // the fields.
        bool exchangeInShop = (bool)param["exchangeInShop"];

        int chunk = (int)param["chunk"];

        RefreshPage(exchangeRateID, exchangeInShop, chunk);
    }

    private void RefreshPage(ExchangeRateID _exchangeRateID, bool _exchangeInShop, int chunk)
    {
        exchangeInShop = _exchangeInShop;
        erData = DataMgrSingleton<ExchangeRateMgr>.Inst.GetExchangeRateData(_exchangeRateID);

        this.chunk = chunk;

        CostIcon = UIDataUtils.GetCostSprite(erData.fromType);
        // Example: fromAmount 10 with chunk 3 shows a cost of 30, the same amount GetCost later
        // charges.
        CostVal = erData.fromAmount * chunk;    
        TargetCrystalIcon = UIDataUtils.GetCostSprite(erData.targetType);
        // The reward amount is wrapped in NGUI colour tags. With targetAmount 5 and chunk 3 the
        // hint reads the name followed by a coloured " +15".
        Hint = GetCrystalName(erData.targetType) + "[5CFF6A] +" + erData.targetAmount * chunk + "[-]";
        FromCrystal = Utils.IsCrystal(erData.fromType);
        Titile = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Synthesis");
        BtnTxt = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Ok");

        IsTargteGold = erData.targetType == CostType.gold;
    }

    public void OnTapCancel()
    {
        Hide();
    }

    public void OnTapOK()
    {

        // The page is hidden first, so it closes whether the exchange succeeds, prompts for money
        // or does nothing.
        Hide();

        Cost cost = GetCost();

        // In the shop, a gold-to-dark-crystal rate turns this off. A shortage then shows no prompt
        // at all, and the tap simply closes the page.
        bool needMoney = true;

        //商店里换黑暗水晶时金币不足，不弹金币不足框
        if (exchangeInShop)
        {
            if (erData.IsGoldToDarkCrystal)
            {
                needMoney = false;
            }
        }


        // The check passes false here. TryToUseDiamond repeats it with true as the retry offered
        // from the shortage page.
        if (CostHelper.IsMoneyEnough(cost, false))
        {
            // The cost is deducted before the target is credited and the server request is sent.
            CostHelper.ConsumeCost(cost);
            DoExchange();
        }
        else
        {
            if (needMoney)
            {
                Cost missing = CostHelper.MissingCost(cost);
                // TryToUseDiamond runs later and reads erData and chunk from the fields, so it
                // prices this same exchange unless the page is refreshed in between.
                MonoSingleton<PageController>.inst.ShowNeedMoreMoneyPage(missing, TryToUseDiamond);
            }
        }
    }

    private void TryToUseDiamond()
    {
        Cost cost = GetCost();

        bool enough = CostHelper.IsMoneyEnough(cost, true);

        if (enough)
        {
            CostHelper.ConsumeCost(cost);
            DoExchange();
        }
        else
        {
            Cost missing = CostHelper.MissingCost(cost);
            // Converts the shortfall into a diamond amount, which is shown on a second shortage
            // page with no callback, so no further retry follows.
            int diamond = CostHelper.CalDiamondForMissing(missing);
            MonoSingleton<PageController>.inst.ShowNeedMoreMoneyPage(CostType.diamond, diamond, null);
        }
    }



    private Cost GetCost()
    {
        Cost cost = new Cost(erData.fromType, erData.fromAmount * chunk);
        return cost;
    }

    /// <summary>
    /// Five currency types map to fixed language keys. Any other type uses its enum name as the
    /// key.
    /// </summary>
    private string GetCrystalName(CostType _type)
    {
        string crystalName = null;

        if (_type == CostType.powerCrystal)
        {
            crystalName = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("EnergyCrystal");
        }
        else if (_type == CostType.powerShard)
        {
            crystalName = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("EnergyShard");
        }
        else if (_type == CostType.powerFragment)
        {
            crystalName = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("EnergyFragment");
        }
        else if (_type == CostType.darkCrystal)
        {
            crystalName = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("DarkEnergyCrystal");
        }
        else if (_type == CostType.gold)
        {
            crystalName = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Gold");
        }
        else
        {
            crystalName = MonoBehaviourSingleton<LanguageManager>.inst.GetValue(_type.ToString());
        }

        return crystalName;
    }

    private void DoExchange()
    {

        // Credits the local profile at once using the same chunk multiplier. A target type outside
        // these six cases adds nothing locally, but the request below is still sent.
        int targetAmount = erData.targetAmount * chunk;
        switch (erData.targetType)
        {
            case CostType.diamond:
                UserProfile.inst.Diamond += targetAmount;
                break;
            case CostType.gold:
                UserProfile.inst.Gold += targetAmount;
                break;
            case CostType.powerFragment:
                UserProfile.inst.PowerFragment += targetAmount;
                break;
            case CostType.powerShard:
                UserProfile.inst.PowerShard += targetAmount;
                break;
            case CostType.powerCrystal:
                UserProfile.inst.PowerCrystal += targetAmount;
                break;
            case CostType.darkCrystal:
                UserProfile.inst.DarkCrystal += targetAmount;
                break;
        }

        // Sends the rate id as a string along with the chunk count.
        MonoSingleton<Client>.inst.Request("ExchangeExt2", erData.id.ToString(), chunk);
    }

    public void ClickClose()
    {
        OnTapCancel();
    }
}
