/*
 * Store list entry for one exchangeable resource. PropPage fills its bindable name, icon, icon
 * transform, price and affordability fields, and sets mId to the exchange config id. Click then
 * uses mId to find the target resource and checks its repository capacity before opening the
 * purchase popup.
 */
using UIBinding;
using UnityEngine;
using Dravinix;

namespace VelviVo
{
	public class PropItem : ItemContext
	{
		#region Properties

		readonly UIBinding.Property<string> _privatePropNameProperty = new UIBinding.Property<string>();

		public string PropName
		{
            get
			{
                return _privatePropNameProperty.GetValue();
			}
			set
			{
                _privatePropNameProperty.SetValue(value, false);
			}
		}

        readonly UIBinding.Property<string> _privatePropIconProperty = new UIBinding.Property<string>();

        public string PropIcon
		{
            get
			{
                return _privatePropIconProperty.GetValue();
			}
			set
			{
                _privatePropIconProperty.SetValue(value, false);
			}
		}

        readonly UIBinding.Vector3Property _privateIconRotationProperty = new UIBinding.Vector3Property();

        public UnityEngine.Vector3 IconRotation
        {
            get
            {
                return _privateIconRotationProperty.GetValue();
            }
            set
            {
                _privateIconRotationProperty.SetValue(value, false);
            }
        }

        readonly UIBinding.Vector3Property _privateIconScaleProperty = new UIBinding.Vector3Property();

        public UnityEngine.Vector3 IconScale
        {
            get
            {
                return _privateIconScaleProperty.GetValue();
            }
            set
            {
                _privateIconScaleProperty.SetValue(value, false);
            }
        }

        readonly UIBinding.Property<string> _privateMoneyNumProperty = new UIBinding.Property<string>();

        public string MoneyNum
        {
            get
            {
                return _privateMoneyNumProperty.GetValue();
            }
            set
            {
                _privateMoneyNumProperty.SetValue(value, false);
            }
        }

        readonly UIBinding.Property<string> _privatePriceIconProperty = new UIBinding.Property<string>();

        public string PriceIcon
        {
            get
            {
                return _privatePriceIconProperty.GetValue();
            }
            set
            {
                _privatePriceIconProperty.SetValue(value, false);
            }
        }

        /// <summary>
        /// Set by PropPage from ResHelper.IsResEnough when the page opens; Click does not recompute
        /// it.
        /// </summary>
        readonly UIBinding.BoolProperty _privateMoneyEnoughProperty = new UIBinding.BoolProperty();

        public bool MoneyEnough
        {
            get
            {
                return _privateMoneyEnoughProperty.GetValue();
            }
            set
            {
                _privateMoneyEnoughProperty.SetValue(value, false);
            }
        }

        #endregion
		/// <summary>
		/// Exchange config id assigned by PropPage.InitPage. Click uses it for the capacity check
		/// and passes it to the purchase popup.
		/// </summary>
		public int mId;

        public override void Click()
        {
            // Base click handling runs first, whether or not the purchase goes ahead.
            base.Click();
			// Maps the exchange entry for mId to its target resource (toRes), then asks the
			// repository config for that resource's maximum.
			float repoMax = CfgDataCollection.GetRepositoryCfgData().GetRepoMax (CfgDataCollection.GetStorePropCfgData().GetResExchangeItem(mId).toRes);
			// A maximum of zero shows the full-warehouse tip and returns, so the purchase popup
			// does not open.
			if(repoMax == 0)
			{
				MonoSingleton<TipsMar>.Inst.Create("FullWarehouseTip", TipsType.Common);
				return;
			}
			// The purchase popup receives only the config id, under the "id" key.
			PageMgr.ShowPopPage ("PopPage_PurchaseProp", PageParam.Hash ("id", mId));
        }


	}
}
