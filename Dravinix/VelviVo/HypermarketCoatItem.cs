/*
 * Holds the display data for one clothing entry in the store as a UIBinding item context. The
 * plain fields id, planeId and priceType are ordinary values. Each public property instead reads
 * and writes a private UIBinding property object that the instance creates once. A setter passes
 * its value straight to that object and its getter returns it, so this class keeps no values of
 * its own beside the three fields.
 */
using UnityEngine.UI;

namespace VelviVo
{
	//服饰物品
	public class HypermarketCoatItem : UIBinding.ItemContext
	{
		/// <summary>
		/// Plain field rather than a binding property, so it goes through no property object when
		/// assigned; it starts at 0 until set.
		/// </summary>
		public int id = 0;
		public int planeId = 0;

		/// <summary>
		/// Defaults to "diamond" and is kept apart from PriceIcon and PriceLabel; nothing in this
		/// class links them.
		/// </summary>
		public string priceType = "diamond";

		/// <summary>
		/// Readonly, so each item keeps one property object for its whole life; setting CoatName
		/// replaces the stored value, never the object.
		/// </summary>
		private readonly UIBinding.Property<string> _privateCoatNameProperty = new UIBinding.Property<string>();

		public string CoatName
		{
			get
            {
                //服饰名称
                return _privateCoatNameProperty.GetValue();
            }
            set
            {
                //服饰名称
                _privateCoatNameProperty.SetValue(value);
			}
		}

		private readonly UIBinding.Property<string> _privatePlaneNameProperty = new UIBinding.Property<string>();

		public string PlaneName
		{
			get
            {
                return _privatePlaneNameProperty.GetValue();
            }
            set
            {
                _privatePlaneNameProperty.SetValue(value);
			}
		}

		private readonly UIBinding.Property<string> _privateCoatIconProperty = new UIBinding.Property<string>();

		public string CoatIcon
		{
			get
			{
				return _privateCoatIconProperty.GetValue();
			}
			set
			{
				_privateCoatIconProperty.SetValue(value);
			}
		}

		private readonly UIBinding.Property<string> _privateCatIconProperty = new UIBinding.Property<string>();

		public string CatIcon
		{
			get
			{
				return _privateCatIconProperty.GetValue();
			}
			set
			{
				_privateCatIconProperty.SetValue(value);
			}
		}

		private readonly UIBinding.Property<string> _privatePriceIconProperty = new UIBinding.Property<string>();

		public string PriceIcon
		{
			get
			{
				return _privatePriceIconProperty.GetValue();
			}
			set
			{
				_privatePriceIconProperty.SetValue(value);
			}
		}

		/// <summary>
		/// Price uses the IntProperty type, not Property&lt;int&gt;, as does Discount below.
		/// </summary>
		private readonly UIBinding.IntProperty _privatePriceProperty = new UIBinding.IntProperty();

		public int Price
		{
			get
			{
				return _privatePriceProperty.GetValue();
			}
			set
			{
				_privatePriceProperty.SetValue(value);
			}
		}

		/// <summary>
		/// HasDiscount and Discount are stored separately: setting one does not change the other
		/// here.
		/// </summary>
		private readonly UIBinding.BoolProperty _privateHasDiscountProperty = new UIBinding.BoolProperty();

		public bool HasDiscount
		{
			get
			{
				return _privateHasDiscountProperty.GetValue();
			}
			set
			{
				_privateHasDiscountProperty.SetValue(value);
			}
		}

		private readonly UIBinding.IntProperty _privateDiscountProperty = new UIBinding.IntProperty();

		public int Discount
		{
			get
			{
				return _privateDiscountProperty.GetValue();
			}
			set
			{
				_privateDiscountProperty.SetValue(value);
			}
		}

		private readonly UIBinding.BoolProperty _privateActiveProperty = new UIBinding.BoolProperty();

		public bool Active
		{
			get
			{
				return _privateActiveProperty.GetValue();
			}
			set
			{
				_privateActiveProperty.SetValue(value);
			}
		}


		private readonly UIBinding.Property<string> _privatePriceLabelProperty = new UIBinding.Property<string>();

		public string PriceLabel
		{
			get
			{
				return _privatePriceLabelProperty.GetValue();
			}
			set
			{
				_privatePriceLabelProperty.SetValue(value);
			}
		}

		
		/// <summary>
		/// Stored exactly as given; no code here compares Price with any balance.
		/// </summary>
		private readonly UIBinding.BoolProperty _privateMoneyEnoughProperty = new UIBinding.BoolProperty();

		public bool MoneyEnough
		{
			get
			{
				return _privateMoneyEnoughProperty.GetValue();
			}
			set
			{
				_privateMoneyEnoughProperty.SetValue(value);
			}
		}

	}

}
