using UnityEngine;
using UnityEngine.UI;
using UIBinding;

namespace VelviVo
{
    public class GiveCoinContext : UIBinding.ItemContext
    {
        public string primaryKey;

        public string productId;

        private readonly UIBinding.Property<string> _privateItemNameProperty = new UIBinding.Property<string>();
        private readonly UIBinding.Property<string> _privateIconProperty = new UIBinding.Property<string>();
        private readonly UIBinding.Property<string> _privatePriceProperty = new UIBinding.Property<string>();
        private readonly UIBinding.IntProperty _privateAmountProperty = new UIBinding.IntProperty();

        public string ItemName
        {
            get { return _privateItemNameProperty.GetValue(); }
            set { _privateItemNameProperty.SetValue(value, false); }
        }

        public string Icon
        {
            get { return _privateIconProperty.GetValue(); }
            set { _privateIconProperty.SetValue(value, false); }
        }

        public string Price
        {
            get { return _privatePriceProperty.GetValue(); }
            set { _privatePriceProperty.SetValue(value, false); }
        }

        public int Amount
        {
            get { return _privateAmountProperty.GetValue(); }
            set { _privateAmountProperty.SetValue(value, false); }
        }

        public override void Click()
        {
            base.Click();
            Singleton<IAPManager>.Inst.PurchaseProduct(productId, 1);
        }
    }
}
