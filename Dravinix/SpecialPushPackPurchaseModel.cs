/*
 * Bindable model for the special push pack purchase popup. Each shown value is an EZData property
 * wrapped by a plain accessor, so assigning Price, for example, updates the bound widgets.
 * SpecialPushPackPurchasePageLogic fills it on bring-in. ProductId is a plain auto-property that
 * nothing binds to; ClickBuy hides the page and then requests a purchase of that product.
 */
using EZData;

public class SpecialPushPackPurchaseModel : CommonModel
{
	/// <summary>
	/// Set to the constructor's page; ClickClose hides it.
	/// </summary>
	private BasePage View;

	public BasePage basePage;

	private readonly Property<string> _privatePriceProperty = new Property<string>();

	private readonly Property<string> _privateScaleProperty = new Property<string>();

	/// <summary>
	/// LeftTime is backed by a StringProperty rather than Property&lt;string&gt;, and is read and
	/// written through the same GetValue/SetValue calls.
	/// </summary>
	private readonly StringProperty _privateLeftTimeProperty = new StringProperty();

	private readonly Property<string> _privatePlaneIcon1Property = new Property<string>();

	private readonly Property<string> _privatePlaneIcon2Property = new Property<string>();

	private readonly Property<string> _privateSpecialPackSpriteProperty = new Property<string>();

	private readonly Property<string> _privateSpecialPackCategoryProperty = new Property<string>();

	public SpecialPushPackPurchaseModel(BasePage page)
	{
		View = page;
	}

	public Property<string> PriceProperty
	{
		get
		{
			return _privatePriceProperty;
		}
	}

	public string Price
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

	public Property<string> ScaleProperty
	{
		get
		{
			return _privateScaleProperty;
		}
	}

	public string Scale
	{
		get
		{
			return ScaleProperty.GetValue();
		}
		set
		{
			ScaleProperty.SetValue(value);
		}
	}

	public StringProperty LeftTimeProperty
	{
		get
		{
			return _privateLeftTimeProperty;
		}
	}

	public string LeftTime
	{
		get
		{
			return LeftTimeProperty.GetValue();
		}
		set
		{
			LeftTimeProperty.SetValue(value);
		}
	}

	public Property<string> PlaneIcon1Property
	{
		get
		{
			return _privatePlaneIcon1Property;
		}
	}

	public string PlaneIcon1
	{
		get
		{
			return PlaneIcon1Property.GetValue();
		}
		set
		{
			PlaneIcon1Property.SetValue(value);
		}
	}

	public Property<string> PlaneIcon2Property
	{
		get
		{
			return _privatePlaneIcon2Property;
		}
	}

	public string PlaneIcon2
	{
		get
		{
			return PlaneIcon2Property.GetValue();
		}
		set
		{
			PlaneIcon2Property.SetValue(value);
		}
	}

	public Property<string> SpecialPackSpriteProperty
	{
		get
		{
			return _privateSpecialPackSpriteProperty;
		}
	}

	public string SpecialPackSprite
	{
		get
		{
			return SpecialPackSpriteProperty.GetValue();
		}
		set
		{
			SpecialPackSpriteProperty.SetValue(value);
		}
	}

	/// <summary>
	/// Closes the popup first, then asks the IAP manager to buy one unit of whatever ProductId
	/// holds, which UpdatePage sets.
	/// </summary>
	public void ClickBuy()
	{
		ClickClose();
		Singleton<IAPManager>.inst.PurchaseProduct(ProductId, 1);
	}

	public Property<string> SpecialPackCategoryProperty
	{
		get
		{
			return _privateSpecialPackCategoryProperty;
		}
	}

	public string SpecialPackCategory
	{
		get
		{
			return SpecialPackCategoryProperty.GetValue();
		}
		set
		{
			SpecialPackCategoryProperty.SetValue(value);
		}
	}

	/// <summary>
	/// Not a bindable property: no UI binds to it, and only ClickBuy reads it.
	/// </summary>
	public string ProductId
	{
		get;
		set;
	}

	public void ClickClose()
	{
		View.Hide();
	}
}
