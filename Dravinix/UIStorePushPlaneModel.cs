/*
 * Bindable model for the shop's store push plane panel; ShopPageLogic writes these fields through
 * model.StorePush. Each shown value is an EZData property wrapped by a plain accessor, so an
 * assignment updates the bound widgets. PushPlaneData is a plain auto-property that holds the
 * config record for the plane being shown. Click opens the "StorePushPlanePurchasePage" pop page
 * and passes that record under the "storePushPlaneData" key, so the purchase page works from the
 * same data the panel shows.
 */
using System.Collections;
using EZData;

public class UIStorePushPlaneModel
{
	/// <summary>
	/// False hides the whole panel; it is set false when the push time has run out, when no plane
	/// is set, or when no config record is found.
	/// </summary>
	private readonly Property<bool> _privateVisibleProperty = new Property<bool>();

	private readonly Property<string> _privatePlaneNameProperty = new Property<string>();

	private readonly Property<string> _privatePlaneIconProperty = new Property<string>();

	private readonly Property<string> _privatePriceSpriteProperty = new Property<string>();

	private readonly Property<string> _privatePriceValueProperty = new Property<string>();

	/// <summary>
	/// Holds the localized "Expire" label plus the formatted remaining time, rewritten every second
	/// by the shop page.
	/// </summary>
	private readonly Property<string> _privateExpireProperty = new Property<string>();

	/// <summary>
	/// Holds the raw amount text after "diamond:" in the gift string.
	/// </summary>
	private readonly Property<string> _privateGiftDiamondProperty = new Property<string>();

	private readonly Property<string> _privateGiftGoldProperty = new Property<string>();

	/// <summary>
	/// Picks the panel layout from the gift parsing: 0 for no gift, 1 for one recognized gift type,
	/// 2 otherwise.
	/// </summary>
	private readonly Property<int> _privateLayoutIdxProperty = new Property<int>();

	/// <summary>
	/// Assigned even when the lookup returns null, which makes Click a no-op.
	/// </summary>
	public StorePushPlaneData PushPlaneData
	{
		get;
		set;
	}

	public Property<bool> VisibleProperty
	{
		get
		{
			return _privateVisibleProperty;
		}
	}

	public bool Visible
	{
		get
		{
			return VisibleProperty.GetValue();
		}
		set
		{
			VisibleProperty.SetValue(value);
		}
	}

	public Property<string> PlaneNameProperty
	{
		get
		{
			return _privatePlaneNameProperty;
		}
	}

	public string PlaneName
	{
		get
		{
			return PlaneNameProperty.GetValue();
		}
		set
		{
			PlaneNameProperty.SetValue(value);
		}
	}

	public Property<string> PlaneIconProperty
	{
		get
		{
			return _privatePlaneIconProperty;
		}
	}

	public string PlaneIcon
	{
		get
		{
			return PlaneIconProperty.GetValue();
		}
		set
		{
			PlaneIconProperty.SetValue(value);
		}
	}

	public Property<string> PriceSpriteProperty
	{
		get
		{
			return _privatePriceSpriteProperty;
		}
	}

	public string PriceSprite
	{
		get
		{
			return PriceSpriteProperty.GetValue();
		}
		set
		{
			PriceSpriteProperty.SetValue(value);
		}
	}

	public Property<string> PriceValueProperty
	{
		get
		{
			return _privatePriceValueProperty;
		}
	}

	public string PriceValue
	{
		get
		{
			return PriceValueProperty.GetValue();
		}
		set
		{
			PriceValueProperty.SetValue(value);
		}
	}

	public Property<string> ExpireProperty
	{
		get
		{
			return _privateExpireProperty;
		}
	}

	public string Expire
	{
		get
		{
			return ExpireProperty.GetValue();
		}
		set
		{
			ExpireProperty.SetValue(value);
		}
	}

	public Property<string> GiftDiamondProperty
	{
		get
		{
			return _privateGiftDiamondProperty;
		}
	}

	public string GiftDiamond
	{
		get
		{
			return GiftDiamondProperty.GetValue();
		}
		set
		{
			GiftDiamondProperty.SetValue(value);
		}
	}

	public Property<string> GiftGoldProperty
	{
		get
		{
			return _privateGiftGoldProperty;
		}
	}

	public string GiftGold
	{
		get
		{
			return GiftGoldProperty.GetValue();
		}
		set
		{
			GiftGoldProperty.SetValue(value);
		}
	}

	public Property<int> LayoutIdxProperty
	{
		get
		{
			return _privateLayoutIdxProperty;
		}
	}

	public int LayoutIdx
	{
		get
		{
			return LayoutIdxProperty.GetValue();
		}
		set
		{
			LayoutIdxProperty.SetValue(value);
		}
	}

	/// <summary>
	/// Does nothing without data; otherwise it opens the purchase pop page with the record passed
	/// as a hashtable argument.
	/// </summary>
	public void Click()
	{
		if (PushPlaneData != null)
		{
			Hashtable o = UIDataUtils.HashArgs("storePushPlaneData", PushPlaneData);
			MonoSingleton<PageController>.inst.ShowPopPage("StorePushPlanePurchasePage", o);
		}
	}
}
