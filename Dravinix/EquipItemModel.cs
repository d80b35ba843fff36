/*
 * Holds the observable display state of one equipment entry and lets it open the purchase
 * confirmation. Each value is an EZData property that bound widgets track; this class only
 * declares them and never assigns most of them itself. The equipment data is attached through
 * BindEquipmentAttr, and Buy combines it with CanCreate and the live ownership record before
 * opening the confirm page for that equipment's code.
 */
using UnityEngine;

public class EquipItemModel : CommonItemModel
{
    /// <summary>
    /// Null until BindEquipmentAttr is called; Buy does nothing while it is null.
    /// </summary>
    private EquipmentAttr attr;
    /// <summary>
    /// As with every property here, reading or writing ItemState goes through the wrapped
    /// EZData.Property, so a change is pushed to any UI element bound to it.
    /// </summary>
    private readonly EZData.Property<string> _privateItemStateProperty = new EZData.Property<string>();
    public EZData.Property<string> ItemStateProperty
    {
        get
        {
            return _privateItemStateProperty;
        }
    }
    public string ItemState
    {
        get
        {
            return ItemStateProperty.GetValue();
        }
        set
        {
            ItemStateProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Price and PriceType are display values only; Buy does not read them.
    /// </summary>
    private readonly EZData.Property<int> _privatePriceProperty = new EZData.Property<int>();
    public EZData.Property<int> PriceProperty
    {
        get
        {
            return _privatePriceProperty;
        }
    }
    public int Price
    {
        get
        {
            return PriceProperty.GetValue();
        }
        set
        {
            PriceProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<string> _privatePriceTypeProperty = new EZData.Property<string>();
    public EZData.Property<string> PriceTypeProperty
    {
        get
        {
            return _privatePriceTypeProperty;
        }
    }
    public string PriceType
    {
        get
        {
            return PriceTypeProperty.GetValue();
        }
        set
        {
            PriceTypeProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<string> _privateEffectAttrProperty = new EZData.Property<string>();
    public EZData.Property<string> EffectAttrProperty
    {
        get
        {
            return _privateEffectAttrProperty;
        }
    }
    public string EffectAttr
    {
        get
        {
            return EffectAttrProperty.GetValue();
        }
        set
        {
            EffectAttrProperty.SetValue(value);
        }
    }

    /// <summary>
    /// IsLocked and IsOwned are display flags only; Buy ignores them and checks CanCreate plus the
    /// ownership record instead.
    /// </summary>
    private readonly EZData.Property<bool> _privateIsLockedProperty = new EZData.Property<bool>();
    public EZData.Property<bool> IsLockedProperty
    {
        get
        {
            return _privateIsLockedProperty;
        }
    }
    public bool IsLocked
    {
        get
        {
            return IsLockedProperty.GetValue();
        }
        set
        {
            IsLockedProperty.SetValue(value);
        }
    }

    /// <summary>
    /// CanCreate gates Buy: while it is false, Buy opens nothing.
    /// </summary>
    private readonly EZData.Property<bool> _privateCanCreateProperty = new EZData.Property<bool>();
    public EZData.Property<bool> CanCreateProperty
    {
        get
        {
            return _privateCanCreateProperty;
        }
    }
    public bool CanCreate
    {
        get
        {
            return CanCreateProperty.GetValue();
        }
        set
        {
            CanCreateProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<bool> _privateIsOwnedProperty = new EZData.Property<bool>();
    public EZData.Property<bool> IsOwnedProperty
    {
        get
        {
            return _privateIsOwnedProperty;
        }
    }
    public bool IsOwned
    {
        get
        {
            return IsOwnedProperty.GetValue();
        }
        set
        {
            IsOwnedProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<string> _privateButtonSpriteProperty = new EZData.Property<string>();
    public EZData.Property<string> ButtonSpriteProperty
    {
        get
        {
            return _privateButtonSpriteProperty;
        }
    }
    public string ButtonSprite
    {
        get
        {
            return ButtonSpriteProperty.GetValue();
        }
        set
        {
            ButtonSpriteProperty.SetValue(value);
        }
    }
    private readonly EZData.Property<bool> _privateShineProperty = new EZData.Property<bool>();
    public EZData.Property<bool> ShineProperty
    {
        get
        {
            return _privateShineProperty;
        }
    }
    public bool Shine
    {
        get
        {
            return ShineProperty.GetValue();
        }
        set
        {
            ShineProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Only declared here; this class never assigns it.
    /// </summary>
    private readonly EZData.Property<int> _privateTweenMsgProperty = new EZData.Property<int>();
    public EZData.Property<int> TweenMsgProperty
    {
        get
        {
            return _privateTweenMsgProperty;
        }
    }
    public int TweenMsg
    {
        get
        {
            return TweenMsgProperty.GetValue();
        }
        set
        {
            TweenMsgProperty.SetValue(value);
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
    #region method
    /// <summary>
    /// Stores the reference without copying or checking it; rebinding replaces it, and binding null
    /// makes Buy do nothing.
    /// </summary>
    public void BindEquipmentAttr(EquipmentAttr _attr)
    {
        this.attr = _attr;
    }

    public void Buy()
    {
        // All three conditions must hold: data bound, CanCreate true, and the equipment not yet
        // owned according to EquipmentRecordMgr; an owned item stays unbuyable even while
        // CanCreate is still true.
        if (attr != null && CanCreate && !EquipmentRecordMgr.Inst.IsOwnedEquipment(attr.Code))
        {
            // Only the equipment code is passed to the page controller, not the bound object.
            MonoSingleton<PageController>.inst.ShowEquipConfirmPage(attr.Code);
        }
    }
    #endregion
}
