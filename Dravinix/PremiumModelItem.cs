/*
 * Holds the bindable display state for one premium shop entry. Each shown field is an EZData
 * Property with a plain property that wraps GetValue/SetValue. The page logic fills the item from
 * a Premium record and then calls SwitchWares, which picks one of the record's price and duration
 * options by index. OnTapLeft and OnTapRight cycle that index with wraparound, and ClickBuy passes
 * the record and the current index to the confirm page. GetDesc builds the localized effect text
 * with a tinted bonus suffix.
 */
using System;
using EZData;
using UnityEngine;
public class PremiumModelItem : CommonItemModel
{
	private readonly Property<string> _privateTitleProperty = new Property<string>();

	public Property<string> TitleProperty
	{
		get
		{
			return this._privateTitleProperty;
		}
	}

	public string Title
	{
		get
		{
			return this.TitleProperty.GetValue();
		}
		set
		{
			this.TitleProperty.SetValue(value, false);
		}
	}

	private readonly Property<string> _privateDescProperty = new Property<string>();

	public Property<string> DescProperty
	{
		get
		{
			return this._privateDescProperty;
		}
	}

	public string Desc
	{
		get
		{
			return this.DescProperty.GetValue();
		}
		set
		{
			this.DescProperty.SetValue(value, false);
		}
	}

	private readonly Property<int> _privatePriceProperty = new Property<int>();

	public Property<int> PriceProperty
	{
		get
		{
			return this._privatePriceProperty;
		}
	}

	public int Price
	{
		get
		{
			return this.PriceProperty.GetValue();
		}
		set
		{
			this.PriceProperty.SetValue(value, false);
		}
	}

	private readonly Property<string> _privateCostIconProperty = new Property<string>();

	public Property<string> CostIconProperty
	{
		get
		{
			return this._privateCostIconProperty;
		}
	}

	public string CostIcon
	{
		get
		{
			return this.CostIconProperty.GetValue();
		}
		set
		{
			this.CostIconProperty.SetValue(value, false);
		}
	}

	private readonly Property<string> _privateTimeLeftProperty = new Property<string>();

	public Property<string> TimeLeftProperty
	{
		get
		{
			return this._privateTimeLeftProperty;
		}
	}

	public string TimeLeft
	{
		get
		{
			return this.TimeLeftProperty.GetValue();
		}
		set
		{
			this.TimeLeftProperty.SetValue(value, false);
		}
	}

	private readonly Property<string> _privatePurchaseTimeProperty = new Property<string>();

	public Property<string> PurchaseTimeProperty
	{
		get
		{
			return this._privatePurchaseTimeProperty;
		}
	}

	public string PurchaseTime
	{
		get
		{
			return this.PurchaseTimeProperty.GetValue();
		}
		set
		{
			this.PurchaseTimeProperty.SetValue(value, false);
		}
	}

	/// <summary>
	/// Set by the page logic alongside PremiumData; nothing in this class reads it.
	/// </summary>
	public int PremiumId { get; set; }

	public Premium PremiumData { get; set; }

	private readonly Property<bool> _privateUseCrystalProperty = new Property<bool>();

	public Property<bool> UseCrystalProperty
	{
		get
		{
			return this._privateUseCrystalProperty;
		}
	}

	public bool UseCrystal
	{
		get
		{
			return this.UseCrystalProperty.GetValue();
		}
		set
		{
			this.UseCrystalProperty.SetValue(value, false);
		}
	}

	private readonly Property<bool> _privateHasTimeProperty = new Property<bool>();

	public Property<bool> HasTimeProperty
	{
		get
		{
			return this._privateHasTimeProperty;
		}
	}

	public bool HasTime
	{
		get
		{
			return this.HasTimeProperty.GetValue();
		}
		set
		{
			this.HasTimeProperty.SetValue(value, false);
		}
	}

	/// <summary>
	/// Passes waresID, so the confirm page receives the option that is currently displayed, not
	/// always the first one.
	/// </summary>
	public void ClickBuy()
	{
		MonoSingleton<PageController>.inst.ShowPremiumConfirmPage(this.PremiumData, this.waresID);
	}

	/// <summary>
	/// Index into both PremiumData.costVal and PremiumData.time, which SwitchWares reads with the
	/// same value. It starts at 0, and the page logic resets it through SwitchWares(0).
	/// </summary>
	private int waresID;

	/// <summary>
	/// Steps back with wraparound. With 3 options, index 0 becomes -1 and is reset to 2.
	/// PremiumData must be set and hold at least one option.
	/// </summary>
	public void OnTapLeft()
	{
		this.waresID--;
		if (this.waresID < 0)
		{
			this.waresID = this.PremiumData.costVal.Count - 1;
		}
		this.SwitchWares(this.waresID);
	}

	/// <summary>
	/// Steps forward with wraparound. With 3 options, index 2 becomes 3 and is reset to 0.
	/// </summary>
	public void OnTapRight()
	{
		this.waresID++;
		if (this.waresID >= this.PremiumData.costVal.Count)
		{
			this.waresID = 0;
		}
		this.SwitchWares(this.waresID);
	}

	/// <summary>
	/// Stores the index first so that later taps and ClickBuy continue from it, then refreshes the
	/// bound Price and the "+"-prefixed duration text for that option.
	/// </summary>
	public void SwitchWares(int _waresID)
	{
		this.waresID = _waresID;
		this.Price = this.PremiumData.costVal[_waresID];
		this.PurchaseTime = "+" + TimeFormatter.FormatTime(this.PremiumData.time[_waresID], TimeFormatter.TimeUnitType.t2);
	}

	/// <summary>
	/// Exp and Gold show the multiplier truncated to an int, so affect 2.0 gives "x2". Attack shows
	/// a percentage, so 0.25 gives "+25%". Armor doubles the value, so 5 gives "+10". Any other
	/// type leaves the bonus text empty.
	/// </summary>
	public static string GetDesc(Premium item)
	{
		string premiumDesc = LocalizeUtils.GetPremiumDesc(item.type);
		string text = string.Empty;
		switch (item.type)
		{
			case PremiumType.Exp:
				text = "x" + (int)item.affect;
				break;
			case PremiumType.Gold:
				text = "x" + (int)item.affect;
				break;
			case PremiumType.Attack:
				text = "+" + (int)(item.affect * 100f) + "%";
				break;
			case PremiumType.Armor:
				text = "+" + (int)(item.affect * 2f);
				break;
		}
		// The bonus is wrapped in a color tag and a closing [-] tag, so only that part of the
		// label is tinted.
		text = "[5CFF6A]" + text + "[-]";
		return premiumDesc + " " + text;
	}
}
