/*
 * Holds the display state of one aircraft entry in a shop list and opens its buy popup when
 * clicked. Each public property only forwards to its own private UIBinding property object, and
 * the Binding attribute publishes it to the UI under the "飞行器Item" group with the given
 * PropertyName and default text. The planeId and costId fields are plain fields with no binding,
 * so changing them does not touch the UI. On click the item passes a reference to itself to the
 * popup page, so that page reads whatever values are set on this item at that moment.
 */
using UnityEngine;
using Dravinix;

namespace VelviVo
{

    /// <summary>
    /// The binding framework sees this as an item context: the fields here are read by the UI
    /// through the Binding attributes, not set by the item itself.
    /// </summary>
    public class HypermarketPlaneItem : UIBinding.ItemContext
    {
        /// <summary>
        /// Plain field with no binding; it travels to the buy page only because the whole item is
        /// passed there on click.
        /// </summary>
        public int planeId; //该飞行器在表格中的ID
        public string costId; //飞行器的花费类型，因具有不确定性，这里用的字符串

        /// <summary>
        /// Each bound value lives in a property object created with the item; the public getter and
        /// setter do nothing but forward GetValue and SetValue to it.
        /// </summary>
        UIBinding.BoolProperty _privateActiveProperty = new UIBinding.BoolProperty();

        /// <summary>
        /// DefaultValue is given as text even for bool, int and Vector3 properties; empty text is
        /// used where no default is set.
        /// </summary>
        [UIBinding.Binding("飞行器Item", PropertyName = "Active", Description = "飞行器是否处于置灰显示状态", DefaultValue = "False")]
        public bool Active
        {
            get { return _privateActiveProperty.GetValue(); }
            set { _privateActiveProperty.SetValue(value); }
        }
    
        UIBinding.Property<string> _privatePlaneNameProperty = new UIBinding.Property<string>();

        [UIBinding.Binding("飞行器Item", PropertyName = "PlaneName", Description = "飞行器名称", DefaultValue = "")]
        public string PlaneName
        {
            get { return _privatePlaneNameProperty.GetValue(); }
            set { _privatePlaneNameProperty.SetValue(value); }
        }
    
        UIBinding.Property<string> _privatePlaneIconProperty = new UIBinding.Property<string>();

        [UIBinding.Binding("飞行器Item", PropertyName = "PlaneIcon", Description = "飞行器的Icon", DefaultValue = "")]
        public string PlaneIcon
        {
            get { return _privatePlaneIconProperty.GetValue(); }
            set { _privatePlaneIconProperty.SetValue(value); }
        }

        UIBinding.Property<string> _privateCatIconProperty = new UIBinding.Property<string>();

        [UIBinding.Binding("飞行器Item", PropertyName = "CatIcon", Description = "飞行器的主题类型Icon", DefaultValue = "")]
        public string CatIcon
        {
            get { return _privateCatIconProperty.GetValue(); }
            set { _privateCatIconProperty.SetValue(value); }
        }
    
        UIBinding.BoolProperty _privateTimeActiveProperty = new UIBinding.BoolProperty();

        [UIBinding.Binding("飞行器Item", PropertyName = "TimeActive", Description = "Item的Price分支中的Time是否激活显示", DefaultValue = "False")]
        public bool TimeActive
        {
            get { return _privateTimeActiveProperty.GetValue(); }
            set { _privateTimeActiveProperty.SetValue(value); }
        }
    
        UIBinding.Property<string> _privateTimeProperty = new UIBinding.Property<string>();

        [UIBinding.Binding("飞行器Item", PropertyName = "Time", Description = "Item处于置灰状态下，时间限定商品的倒计时。", DefaultValue = "")]
        public string Time
        {
            get { return _privateTimeProperty.GetValue(); }
            set { _privateTimeProperty.SetValue(value); }
        }
    
        /// <summary>
        /// Scale for the cost icon, kept apart from PriceIcon so the icon and its size can be set
        /// on their own.
        /// </summary>
        UIBinding.Vector3Property _privatePriceIconScaleProperty = new UIBinding.Vector3Property();

        [UIBinding.Binding("飞行器Item", PropertyName = "PriceIconScale", Description = "花费单位Icon的缩放", DefaultValue = "")]
        public UnityEngine.Vector3 PriceIconScale
        {
            get { return _privatePriceIconScaleProperty.GetValue(); }
            set { _privatePriceIconScaleProperty.SetValue(value); }
        }

        UIBinding.Property<string> _privatePriceIconProperty = new UIBinding.Property<string>();

        [UIBinding.Binding("飞行器Item", PropertyName = "PriceIcon", Description = "花费单位的Icon", DefaultValue = "")]
        public string PriceIcon
        {
            get { return _privatePriceIconProperty.GetValue(); }
            set { _privatePriceIconProperty.SetValue(value); }
        }

        /// <summary>
        /// Int-backed price with an empty default, unlike the bool properties whose default text is
        /// "False".
        /// </summary>
        UIBinding.IntProperty _privatePriceProperty = new UIBinding.IntProperty();

        [UIBinding.Binding("飞行器Item", PropertyName = "Price", Description = "花费数目", DefaultValue = "")]
        public int Price
        {
            get { return _privatePriceProperty.GetValue(); }
            set { _privatePriceProperty.SetValue(value); }
        }
    
        UIBinding.BoolProperty _privateHasDiscountProperty = new UIBinding.BoolProperty();

        [UIBinding.Binding("飞行器Item", PropertyName = "HasDiscount", Description = "是否显示有打折", DefaultValue = "False")]
        public bool HasDiscount
        {
            get { return _privateHasDiscountProperty.GetValue(); }
            set { _privateHasDiscountProperty.SetValue(value); }
        }
    
        UIBinding.Property<string> _privateDiscountProperty = new UIBinding.Property<string>();

        [UIBinding.Binding("飞行器Item", PropertyName = "Discount", Description = "飞行器的折扣率", DefaultValue = "")]
        public string Discount
        {
            get { return _privateDiscountProperty.GetValue(); }
            set { _privateDiscountProperty.SetValue(value); }
        }
    
        /// <summary>
        /// Carries a label string, not a flag, so the shown text comes straight from whoever fills
        /// the item.
        /// </summary>
        UIBinding.Property<string> _privatePriceLabelProperty = new UIBinding.Property<string>();

        [UIBinding.Binding("飞行器Item", PropertyName = "PriceLabel", Description = "展示当前item是不是限时商店，若是则展示限时标识", DefaultValue = "")]
        public string PriceLabel
        {
            get { return _privatePriceLabelProperty.GetValue(); }
            set { _privatePriceLabelProperty.SetValue(value); }
        }
   
        UIBinding.BoolProperty _privateMoneyEnoughProperty = new UIBinding.BoolProperty();

        /// <summary>
        /// The only bool binding here whose default text is "True"; the rest default to "False".
        /// </summary>
        [UIBinding.Binding("飞行器Item", PropertyName = "MoneyEnough", Description = "NewageTip On or off ", DefaultValue = "True")]
        public bool MoneyEnough
        {
            get { return _privateMoneyEnoughProperty.GetValue(); }
            set { _privateMoneyEnoughProperty.SetValue(value); }
        }

        public void OnPlaneItemClick()
        {
            // A new PageParam is built on each click, so no parameters carry over from an earlier
            // popup.
            PageParam _param = new PageParam();
            // The buy page must look up exactly this key to find the item; the value is this
            // instance, not a copy of its fields.
            _param.Add("PlanePageItem", this);
            PageMgr.ShowPopPage("Hypermarket_Plane_BuyPage", _param);       
        }

    }

}
