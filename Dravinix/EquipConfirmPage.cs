/*
 * Shows a purchase confirmation for one piece of equipment and carries out the purchase. When the
 * page is brought in, the equipment code from its parameters is looked up once and the result is
 * kept in equipAttr. The name, icons, cost and up to two attribute lines are then written into
 * observable EZData properties for the UI to bind to. The buy handler and the diamond retry both
 * read that stored equipAttr, so they rely on a refresh having run first. A purchase spends the
 * cost before recording ownership, and a shortfall opens a need-more-money page instead.
 */
using UnityEngine;
using System.Collections;

public class EquipConfirmPage : BasePage
{
    /// <summary>
    /// Set by RefreshPage and read by both purchase paths; it stays null until the page has been
    /// brought in with a code.
    /// </summary>
    EquipmentAttr equipAttr;
    /// <summary>
    /// Each property pair wraps an EZData.Property so bound widgets are notified through SetValue;
    /// the plain accessor is shorthand for GetValue and SetValue.
    /// </summary>
    private readonly EZData.Property<string> _privateNameProperty = new EZData.Property<string>();
    public EZData.Property<string> NameProperty
    {
        get
        {
            return _privateNameProperty;
        }
    }
    public string Name
    {
        get
        {
            return NameProperty.GetValue();
        }
        set
        {
            NameProperty.SetValue(value);
        }
    }
    private readonly EZData.Property<string> _privateIconProperty = new EZData.Property<string>();
    public EZData.Property<string> IconProperty
    {
        get
        {
            return _privateIconProperty;
        }
    }
    public string Icon
    {
        get
        {
            return IconProperty.GetValue();
        }
        set
        {
            IconProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<string> _privateAttr1Property = new EZData.Property<string>();
    public EZData.Property<string> Attr1Property
    {
        get
        {
            return _privateAttr1Property;
        }
    }
    public string Attr1
    {
        get
        {
            return Attr1Property.GetValue();
        }
        set
        {
            Attr1Property.SetValue(value);
        }
    }

    private readonly EZData.Property<string> _privateAttr2Property = new EZData.Property<string>();
    public EZData.Property<string> Attr2Property
    {
        get
        {
            return _privateAttr2Property;
        }
    }
    public string Attr2
    {
        get
        {
            return Attr2Property.GetValue();
        }
        set
        {
            Attr2Property.SetValue(value);
        }
    }

    /// <summary>
    /// Cost amount copied from the equipment's Cost.CostValue; CostIcon holds the sprite chosen by
    /// the cost type.
    /// </summary>
    private readonly EZData.Property<int> _privateCostValProperty = new EZData.Property<int>();
    public EZData.Property<int> CostValProperty
    {
        get
        {
            return _privateCostValProperty;
        }
    }
    public int CostVal
    {
        get
        {
            return CostValProperty.GetValue();
        }
        set
        {
            CostValProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<string> _privateCostIconProperty = new EZData.Property<string>();
    public EZData.Property<string> CostIconProperty
    {
        get
        {
            return _privateCostIconProperty;
        }
    }
    public string CostIcon
    {
        get
        {
            return CostIconProperty.GetValue();
        }
        set
        {
            CostIconProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<Vector3> _privateIconAngleProperty = new EZData.Property<Vector3>();
    public EZData.Property<Vector3> IconAngleProperty
    {
        get
        {
            return _privateIconAngleProperty;
        }
    }
    public Vector3 IconAngle
    {
        get
        {
            return IconAngleProperty.GetValue();
        }
        set
        {
            IconAngleProperty.SetValue(value);
        }
    }

	/// <summary>
	/// Left empty; the content is filled each time the page is shown, in OnBringIn.
	/// </summary>
	public override void OnCreate(Hashtable param)
	{

	}

	public override void OnBringIn(Hashtable param)
	{
		base.OnBringIn(param);

        // The parameters must hold the key equipCode with a string value; the cast throws if the
        // value has another type, and a missing key yields null, which is then passed on to the
        // lookup.
        string equipCode = (string)param["equipCode"];
        RefreshPage(equipCode);
	}

    void RefreshPage(string _equipCode)
    {
        // The attributes are kept in the field so the tap handlers can buy the same item later
        // without another lookup.
        this.equipAttr = DataMgrSingleton<EquipmentAttrMgr>.Inst.GetEquipmentAttrByCode(_equipCode);

        Icon = UIDataUtils.GetEquipSprite(equipAttr.EType, equipAttr.Id);
        CostIcon = UIDataUtils.GetCostSprite(equipAttr.Cost.CostType);
        CostVal = equipAttr.Cost.CostValue;
        Name = LocalizeUtils.GetEquipName(_equipCode);
        IconAngle = UIDataUtils.GetEquipSpriteAngle(equipAttr.EType);

        // Runs last because it iterates equipAttr.Attr, which is only set after the lookup above.
        RefreshAttrDisplay();
    }

    void RefreshAttrDisplay()
    {
        // attrCount counts only shown, non-zero attributes: 1 fills Attr1, 2 fills Attr2, and from
        // 3 on entries are counted but dropped.
        int attrCount = 1;
        // Both lines are cleared first so a previous item's text does not remain when this one has
        // fewer attributes.
        Attr1 = string.Empty;
        Attr2 = string.Empty;
        foreach (var item in equipAttr.Attr)
        {
            // Values within 0.0001 of zero are treated as absent and skipped without taking a
            // slot.
            if (item.Value < 0.0001f && item.Value > -0.0001f)
            {
                continue;
            }
            string valStr = string.Empty;
            switch (item.Key)
            {
                // These four types are multiplied by 100 and given a percent sign, e.g. 0.5 shows
                // as 50%.
                case ParameterType.planeSpeed:
                    valStr = item.Value * 100 + "%";
                    break;
                case ParameterType.energyRegeneration:
                    valStr = item.Value * 100 + "%";
                    break;
                case ParameterType.reducedDamage:
                    valStr = item.Value * 100 + "%";
                    break;
                case ParameterType.armor:
                    valStr = item.Value * 100 + "%";
                    break;
                // Other types print the raw value, e.g. 20 shows as 20.
                default:
                    valStr = item.Value.ToString();
                    break;
            }

            if (attrCount == 1)
            {
                // The localized parameter name is followed by a green colour tag, a plus sign and
                // the value, closed by [-]; e.g. planeSpeed at 0.5 gives the name plus [00ff00]
                // +50%[-].
                Attr1 = LocalizeUtils.GetPlanePara(item.Key) + "[00ff00] +" + valStr + "[-]";
            }
            else if (attrCount == 2)
            {
                Attr2 = LocalizeUtils.GetPlanePara(item.Key) + "[00ff00] +" + valStr + "[-]";
            }
            attrCount++;
        }
    }

    #region event handle

    public void OnTapCreate()
    {
        // Hidden first, so the page closes whatever the outcome below.
        Hide();
        if (equipAttr != null)
        {
            // Equipment that is already owned is not bought again.
            if (EquipmentRecordMgr.Inst.IsOwnedEquipment(equipAttr.Code))
            {
                return;
            }

            Cost equipCost = equipAttr.Cost;
            // This first attempt passes false; the diamond retry repeats the same check with true.
            bool isMoneyEnough = CostHelper.IsMoneyEnough(equipCost, false);
            if (isMoneyEnough)
            {
                // The cost is consumed before the purchase is recorded.
                CostHelper.ConsumeCost(equipCost);
                EquipmentRecordMgr.Inst.PurchaseEquipment(equipAttr.Code);
            }
            else
            {
                Cost missingCost = CostHelper.MissingCost(equipCost);
                // OnTapTryToUseDiamond is handed over as a callback, so the retry runs only if the
                // need-more-money page invokes it.
                MonoSingleton<PageController>.inst.ShowNeedMoreMoneyPage(missingCost, OnTapTryToUseDiamond);
            }
        }
    }

    public void OnTapClose()
    {
        Hide();
    }

    void OnTapTryToUseDiamond()
    {
        // Ownership is rechecked because this runs later, from the need-more-money page, not
        // straight after the tap's own check.
        if (EquipmentRecordMgr.Inst.IsOwnedEquipment(equipAttr.Code))
            return;

        Cost equipCost = equipAttr.Cost;
        bool isMoneyEnough = CostHelper.IsMoneyEnough(equipCost, true);
        if (isMoneyEnough)
        {
            CostHelper.ConsumeCost(equipCost);
            EquipmentRecordMgr.Inst.PurchaseEquipment(equipAttr.Code);
        }
        else
        {
            Cost missingCost = CostHelper.MissingCost(equipCost);
            // The shortfall is converted into a diamond amount and the page is shown again asking
            // for that many diamonds with no callback, so nothing is bought on this path.
            int diamond = CostHelper.CalDiamondForMissing(missingCost);

            MonoSingleton<PageController>.inst.ShowNeedMoreMoneyPage(CostType.diamond, diamond, null);
        }
    }

    /// <summary>
    /// Alias for OnTapClose, which only hides the page.
    /// </summary>
    public void ClickClose()
    {
        OnTapClose();
    }

    #endregion
}
