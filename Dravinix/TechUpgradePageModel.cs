/*
 * Bindable data for the tech upgrade dialogs: name, icon, attribute text, cost, cost icon, level
 * status and a crystal flag. Each is a Property the view binds to, wrapped by a plain getter and
 * setter. ClickClose lets the owning page supply its own close behaviour through OnTapCloseEvt and
 * otherwise falls back to hiding basePage. TechLevFullPage sets both in Awake.
 */
using EZData;

public class TechUpgradePageModel : CommonModel {

	#region 数据绑定属性
	/// <summary>
	/// Page hidden by ClickClose when no close callback is set. If it is also null, the click does
	/// nothing.
	/// </summary>
	public BasePage basePage;
	/// <summary>
	/// When set, replaces the default hide. TechLevFullPage sets it so that closing waits until its
	/// bring-in ends.
	/// </summary>
	public System.Action OnTapCloseEvt;

	private readonly Property<string> _privateTechNameProperty = new Property<string>();
	public Property<string> TechNameProperty {
		get { return _privateTechNameProperty; }
	}

	public string TechName {
		get { return TechNameProperty.GetValue(); }
		set { TechNameProperty.SetValue(value); }
	}

	private readonly Property<string> _privateTechIconProperty = new Property<string>();
	public Property<string> TechIconProperty {
		get { return _privateTechIconProperty; }
	}

	public string TechIcon {
		get { return TechIconProperty.GetValue(); }
		set { TechIconProperty.SetValue(value); }
	}

	private readonly Property<string> _privateTechAttrProperty = new Property<string>();
	public Property<string> TechAttrProperty {
		get { return _privateTechAttrProperty; }
	}

	public string TechAttr {
		get { return TechAttrProperty.GetValue(); }
		set { TechAttrProperty.SetValue(value); }
	}

	private readonly Property<int> _privateTechCostProperty = new Property<int>();
	public Property<int> TechCostProperty {
		get { return _privateTechCostProperty; }
	}

	public int TechCost {
		get { return TechCostProperty.GetValue(); }
		set { TechCostProperty.SetValue(value); }
	}

	private readonly Property<string> _privateCostIconProperty = new Property<string>();
	public Property<string> CostIconProperty {
		get { return _privateCostIconProperty; }
	}

	public string CostIcon {
		get { return CostIconProperty.GetValue(); }
		set { CostIconProperty.SetValue(value); }
	}

	private readonly Property<string> _privateLevStatusProperty = new Property<string>();
	public Property<string> LevStatusProperty {
		get { return _privateLevStatusProperty; }
	}

	public string LevStatus {
		get { return LevStatusProperty.GetValue(); }
		set { LevStatusProperty.SetValue(value); }
	}

	private readonly Property<bool> _privateIsCrystalProperty = new Property<bool>();
	public Property<bool> IsCrystalProperty {
		get { return _privateIsCrystalProperty; }
	}

	public bool IsCrystal {
		get { return IsCrystalProperty.GetValue(); }
		set { IsCrystalProperty.SetValue(value); }
	}

	#endregion

	#region 界面事件处理

	public void ClickClose() {
		// The callback takes precedence. When both are set, basePage.Hide is not called here, and
		// the callback decides whether to hide.
		if( OnTapCloseEvt != null ) {
			OnTapCloseEvt();
		}
		else {
			if( basePage != null ) {
				basePage.Hide();
			}
		}
	}
	#endregion

}
