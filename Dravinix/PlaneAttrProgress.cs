/*
 * Drives the progress bars of a plane attribute panel: five PlaneAttrProgressModel rows in Attrs.
 * Each row shows the base, currently owned and fully upgraded values of one attribute as fractions
 * of a per-attribute reference value. Refresh loads the plane's parameters and builds tech and
 * equipment wrappers twice, once from what the player owns and once from the full sets. For each
 * row it sets the shared fields refVal, combineBasicAttrVal, maxAttrVal and ownedAttVal, then
 * fills the row from them. Rows 0 to 3 are agility, armor, cannon damage and missile damage, and
 * HandleFifthAttr chooses row 4.
 */
using System.Collections.Generic;
using EZData;
using UnityEngine;
using Messegers;

public class PlaneAttrProgress : MonoBehaviourContext // 机型界面面板 机型属性 Tab下进度条
{
	private readonly Collection<PlaneAttrProgressModel> _privateAttrs;
	/// <summary>
	/// Name of the plane last passed to Refresh. It stays null until then, and Start and
	/// OnTechnologyUpdate check for that.
	/// </summary>
	private string bindPlane;
	private PlaneParameter planePara;
	private TechnologyParaWrapper ownedTpWrapper;
	private EquipmentAttrWrapper ownedEaWrapper;
	private TechnologyParaWrapper fullTpWrapper;
	private EquipmentAttrWrapper fullEaWrapper;
	/// <summary>
	/// Scratch values for the row being built. They are all assigned before each row is filled, and
	/// the fill step divides them by refVal, so every row must set all four first.
	/// </summary>
	private float refVal;
	private float combineBasicAttrVal;
	private float maxAttrVal;
	private float ownedAttVal;

	public PlaneAttrProgress()
	{
		this._privateAttrs = new Collection<PlaneAttrProgressModel>(false);
		// Starts at the largest float value. Every Refresh replaces it with GetRefVal before any
		// division uses it.
		this.refVal = 3.40282347E+38f;
	}

	public Collection<PlaneAttrProgressModel> Attrs
	{
		get
		{
			return this._privateAttrs;
		}
	}

	private void Awake()
	{
		// Listeners are added here and removed in OnDestroy rather than on enable and disable, so
		// the rows keep refreshing while the panel is inactive.
		this.AddListener();
	}

	private void Start()
	{
		// Covers the case where no ChangePlane message arrived between Awake and Start. It uses
		// Han's current plane, but only when Han exists, no plane is bound yet and the name is
		// non-empty.
		if (MonoSingleton<Han>.Exist())
		{
			string currentPlaneName = MonoSingleton<Han>.inst.currentPlaneName;
			if (string.IsNullOrEmpty(this.bindPlane) && !string.IsNullOrEmpty(currentPlaneName))
			{
				this.OnChangePlane(currentPlaneName);
			}
		}
	}

	private void OnDestroy()
	{
		this.RemoveListener();
	}

	private void Refresh(string _planeName)
	{
		this.bindPlane = _planeName;
		this.planePara = DataMgrSingleton<PlaneParameterMgr>.Inst.GetPlaneParameter(_planeName);
		// When the plane is not in PlaneRecordMgr, the owned wrappers are built from null instead
		// of the player's records. The full wrappers always use the complete sets.
		bool flag = Singleton<PlaneRecordMgr>.inst.ContainsPlane(_planeName);
		Dictionary<string, int> techRecordDic = TechnologyRecordMgr.Inst.GetTechRecordDic(_planeName);
		List<string> ownedEquipmentList = EquipmentRecordMgr.Inst.GetOwnedEquipmentList();
		this.ownedTpWrapper = ((!flag) ? new TechnologyParaWrapper(null) : new TechnologyParaWrapper(techRecordDic));
		this.ownedEaWrapper = ((!flag) ? new EquipmentAttrWrapper(null) : new EquipmentAttrWrapper(ownedEquipmentList));
		Dictionary<string, int> fullTech = TechnologyRecordMgr.Inst.GetFullTech(_planeName);
		List<string> fullEquipmentList = EquipmentRecordMgr.Inst.GetFullEquipmentList();
		this.fullTpWrapper = new TechnologyParaWrapper(fullTech);
		this.fullEaWrapper = new EquipmentAttrWrapper(fullEquipmentList);
		// Rows are fetched in index order 0 to 4, so on the first Refresh each new row is appended
		// at its own index. Later calls reuse the same model objects.
		PlaneAttrProgressModel orCreateItem = this.GetOrCreateItem(this.Attrs, 0);
		PlaneAttrProgressModel orCreateItem2 = this.GetOrCreateItem(this.Attrs, 1);
		PlaneAttrProgressModel orCreateItem3 = this.GetOrCreateItem(this.Attrs, 2);
		PlaneAttrProgressModel orCreateItem4 = this.GetOrCreateItem(this.Attrs, 3);
		PlaneAttrProgressModel item = this.GetOrCreateItem(this.Attrs, 4);
		this.refVal = this.GetRefVal(ParameterType.agility);
		// Agility subtracts 24 from the combined value, then adds equipment as an absolute amount.
		// Tech is not used for agility.
		this.combineBasicAttrVal = this.planePara.GetCombineAttr(ParameterType.agility) - 24f;
		this.maxAttrVal = this.combineBasicAttrVal + this.fullEaWrapper.GetEquipmentAttrValue(ParameterType.agility);
		this.ownedAttVal = this.combineBasicAttrVal + this.ownedEaWrapper.GetEquipmentAttrValue(ParameterType.agility);
		this.DisplayAtrr(orCreateItem, ParameterType.agility);
		this.refVal = this.GetRefVal(ParameterType.armor);
		this.combineBasicAttrVal = this.planePara.GetCombineAttr(ParameterType.armor);
		// Armor treats equipment and tech as fractions of the base and adds them together.
		// Example: base 100, full equipment 0.1 and full tech 0.2 give 100 + 10 + 20 = 130.
		this.maxAttrVal = this.combineBasicAttrVal + this.combineBasicAttrVal * this.fullEaWrapper.GetEquipmentAttrValue(ParameterType.armor) + this.combineBasicAttrVal * this.fullTpWrapper.GetAttrOrDefault(TechParaType.armor);
		this.ownedAttVal = this.combineBasicAttrVal + this.combineBasicAttrVal * this.ownedEaWrapper.GetEquipmentAttrValue(ParameterType.armor) + this.combineBasicAttrVal * this.ownedTpWrapper.GetAttrOrDefault(TechParaType.armor);
		this.DisplayAtrr(orCreateItem2, ParameterType.armor);
		this.refVal = this.GetRefVal(ParameterType.cannonDamage);
		this.combineBasicAttrVal = this.planePara.GetCombineAttr(ParameterType.cannonDamage);
		// Cannon and missile damage scale only by tech. Example: base 50 with tech 0.3 gives 50 ×
		// 1.3 = 65.
		this.maxAttrVal = this.combineBasicAttrVal * (1f + this.fullTpWrapper.GetAttrOrDefault(TechParaType.cannonDamage));
		this.ownedAttVal = this.combineBasicAttrVal * (1f + this.ownedTpWrapper.GetAttrOrDefault(TechParaType.cannonDamage));
		this.DisplayAtrr(orCreateItem3, ParameterType.cannonDamage);
		this.refVal = this.GetRefVal(ParameterType.missileDamage);
		this.combineBasicAttrVal = this.planePara.GetCombineAttr(ParameterType.missileDamage);
		this.maxAttrVal = this.combineBasicAttrVal * (1f + this.fullTpWrapper.GetAttrOrDefault(TechParaType.missileDamage));
		this.ownedAttVal = this.combineBasicAttrVal * (1f + this.ownedTpWrapper.GetAttrOrDefault(TechParaType.missileDamage));
		this.DisplayAtrr(orCreateItem4, ParameterType.missileDamage);
		this.HandleFifthAttr(item);
	}

	private void HandleFifthAttr(PlaneAttrProgressModel item)
	{
		// The order sets priority: the first type with a non-zero offset on this plane becomes the
		// fifth row. If no type has one, the row gets Exist = false.
		ParameterType[] source = new ParameterType[]
		{
			ParameterType.missileLockSpeed,
			ParameterType.missileLockRange,
			ParameterType.reducedDamage,
			ParameterType.missileTraceAngle,
			ParameterType.reloadMissileTime,
			ParameterType.criticalStrike,
			ParameterType.cannonOverheatThreshold,
			ParameterType.energyRegeneration,
			ParameterType.planeSpeed,
			ParameterType.cannonCoolingTime,
			ParameterType.cannonPrecision
		};
		ParameterType parameterType = ParameterType.none;
		foreach (ParameterType parameterType2 in source)
		{
			if (this.planePara.GetOffsetAttrOrDefault(parameterType2) != 0f)
			{
				parameterType = parameterType2;
				break;
			}
		}
		// num and num2 are the owned tech and owned equipment bonuses, and num3 and num4 are their
		// full counterparts. Each case fills only the sources that apply to its type, and the rest
		// stay 0. For cannonOverheatThreshold none apply, so only the plane's offset contributes.
		float num = 0f;
		float num2 = 0f;
		float num3 = 0f;
		float num4 = 0f;
		switch (parameterType)
		{
		case ParameterType.missileLockSpeed:
			num = this.ownedTpWrapper.GetAttrOrDefault(TechParaType.missileLockSpeed);
			num3 = this.fullTpWrapper.GetAttrOrDefault(TechParaType.missileLockSpeed);
			break;
		case ParameterType.missileLockRange:
			num = this.ownedTpWrapper.GetAttrOrDefault(TechParaType.missileLockRange);
			num3 = this.fullTpWrapper.GetAttrOrDefault(TechParaType.missileLockRange);
			break;
		case ParameterType.reducedDamage:
			num = this.ownedTpWrapper.GetAttrOrDefault(TechParaType.reducedDamage);
			num2 = this.ownedEaWrapper.GetEquipmentAttrValue(ParameterType.reducedDamage);
			num3 = this.fullTpWrapper.GetAttrOrDefault(TechParaType.reducedDamage);
			num4 = this.fullEaWrapper.GetEquipmentAttrValue(ParameterType.reducedDamage);
			break;
		case ParameterType.missileTraceAngle:
			num = this.ownedTpWrapper.GetAttrOrDefault(TechParaType.missileTraceAngle);
			num3 = this.fullTpWrapper.GetAttrOrDefault(TechParaType.missileTraceAngle);
			break;
		case ParameterType.reloadMissileTime:
			num = this.ownedTpWrapper.GetAttrOrDefault(TechParaType.reloadMissileTime);
			num3 = this.fullTpWrapper.GetAttrOrDefault(TechParaType.reloadMissileTime);
			break;
		case ParameterType.criticalStrike:
			num = this.ownedTpWrapper.GetAttrOrDefault(TechParaType.criticalStrike);
			num3 = this.fullTpWrapper.GetAttrOrDefault(TechParaType.criticalStrike);
			break;
		case ParameterType.cannonOverheatThreshold:
			break;
		case ParameterType.energyRegeneration:
			num2 = this.ownedEaWrapper.GetEquipmentAttrValue(ParameterType.energyRegeneration);
			num4 = this.fullEaWrapper.GetEquipmentAttrValue(ParameterType.energyRegeneration);
			break;
		case ParameterType.planeSpeed:
			num = this.ownedTpWrapper.GetAttrOrDefault(TechParaType.planeSpeed);
			num2 = this.ownedEaWrapper.GetEquipmentAttrValue(ParameterType.planeSpeed);
			num3 = this.fullTpWrapper.GetAttrOrDefault(TechParaType.planeSpeed);
			num4 = this.fullEaWrapper.GetEquipmentAttrValue(ParameterType.planeSpeed);
			break;
		case ParameterType.cannonCoolingTime:
			num = this.ownedTpWrapper.GetAttrOrDefault(TechParaType.cannonCoolingTime);
			num2 = this.ownedEaWrapper.GetEquipmentAttrValue(ParameterType.cannonCoolingTime);
			num3 = this.fullTpWrapper.GetAttrOrDefault(TechParaType.cannonCoolingTime);
			num4 = this.fullEaWrapper.GetEquipmentAttrValue(ParameterType.cannonCoolingTime);
			break;
		case ParameterType.cannonPrecision:
			num2 = this.ownedEaWrapper.GetEquipmentAttrValue(ParameterType.cannonPrecision);
			num4 = this.fullEaWrapper.GetEquipmentAttrValue(ParameterType.cannonPrecision);
			break;
		}
		if (parameterType != ParameterType.none)
		{
			this.refVal = this.GetRefVal(parameterType);
			this.combineBasicAttrVal = this.planePara.GetBasicAttr(parameterType);
			float offsetAttrOrDefault = this.planePara.GetOffsetAttrOrDefault(parameterType);
			// Critical strike adds all bonuses directly. Example: base 0.05, owned tech 0.1 and
			// offset 0 give an owned value of 0.15.
			if (parameterType == ParameterType.criticalStrike)
			{
				this.maxAttrVal = this.combineBasicAttrVal + num3 + num4 + offsetAttrOrDefault;
				this.ownedAttVal = this.combineBasicAttrVal + num + num2 + offsetAttrOrDefault;
				this.DisplayFifthAtrr(item, parameterType);
			}
			else if (parameterType == ParameterType.cannonCoolingTime)
			{
				// Cooling time is reduced by the bonuses, so the bars show the amount removed
				// rather than the value itself. Example: base 2 with owned bonuses totalling 0.25
				// gives owned 1.5, OwnedProgress 0.5 / refVal and the label +25%.
				this.maxAttrVal = this.combineBasicAttrVal * (1f - num3 - num4 - offsetAttrOrDefault);
				this.ownedAttVal = this.combineBasicAttrVal * (1f - num - num2 - offsetAttrOrDefault);
				item.Exist = true;
				item.AttrName = LocalizeUtils.GetPlanePara(parameterType);
				item.MaxProgress = (this.combineBasicAttrVal - this.maxAttrVal) / this.refVal;
				item.BasicProgress = 0.2f / this.refVal;
				item.OwnedProgress = (this.combineBasicAttrVal - this.ownedAttVal) / this.refVal;
				float num5 = (num + num2 + offsetAttrOrDefault) * 100f;
				item.AttrVal = "+" + num5.ToString("F0") + "%";
			}
			else
			{
				// Other types scale the base by one plus every bonus. Example: base 10 with
				// bonuses totalling 0.2 gives 12.
				this.maxAttrVal = this.combineBasicAttrVal * (1f + num3 + num4 + offsetAttrOrDefault);
				this.ownedAttVal = this.combineBasicAttrVal * (1f + num + num2 + offsetAttrOrDefault);
				this.DisplayFifthAtrr(item, parameterType);
			}
		}
		else
		{
			item.Exist = false;
		}
	}

	private void DisplayAtrr(PlaneAttrProgressModel item, ParameterType _attrName)
	{
		item.Exist = true;
		item.AttrName = LocalizeUtils.GetPlanePara(_attrName);
		// Bars are fractions of refVal: max is the fully upgraded value, basic is the plane's own
		// value and owned is the current one. The label shows the owned value itself.
		item.MaxProgress = this.maxAttrVal / this.refVal;
		item.BasicProgress = this.combineBasicAttrVal / this.refVal;
		item.OwnedProgress = this.ownedAttVal / this.refVal;
		item.AttrVal = UIDataUtils.FormatFloat(this.ownedAttVal);
	}

	private void DisplayFifthAtrr(PlaneAttrProgressModel item, ParameterType _attrName)
	{
		item.Exist = true;
		item.AttrName = LocalizeUtils.GetPlanePara(_attrName);
		// This is the same value HandleFifthAttr stored in combineBasicAttrVal, read again from
		// the plane parameters.
		float basicAttr = this.planePara.GetBasicAttr(_attrName);
		item.MaxProgress = this.maxAttrVal / this.refVal;
		item.BasicProgress = basicAttr / this.refVal;
		item.OwnedProgress = this.ownedAttVal / this.refVal;
		// The label is the relative gain in percent. Example: basic 10 and owned 12 give +20%.
		float num = Mathf.Abs((this.ownedAttVal - basicAttr) / basicAttr * 100f);
		if (_attrName == ParameterType.criticalStrike)
		{
			// Critical strike is shown as the absolute difference in percentage points. Example:
			// basic 0.05 and owned 0.15 give +10%.
			num = (this.ownedAttVal - basicAttr) * 100f;
		}
		item.AttrVal = "+" + num.ToString("F0") + "%";
	}

	private PlaneAttrProgressModel GetOrCreateItem(Collection<PlaneAttrProgressModel> _collect, int _idx)
	{
		PlaneAttrProgressModel result = null;
		// Returns the existing item at the index, or appends a new one. A new item lands at _idx
		// only when _idx equals Count, which Refresh's in-order calls keep true.
		if (_collect.Count > _idx)
		{
			result = _collect.GetItem(_idx);
		}
		else
		{
			result = new PlaneAttrProgressModel();
			_collect.Add(result);
		}
		return result;
	}

	private float GetRefVal(ParameterType _pType)
	{
		// Reference value for each parameter type, taken from PlaneParameterMgr. Every progress
		// value is divided by it.
		return DataMgrSingleton<PlaneParameterMgr>.Inst.GetRefVal(_pType);
	}

	private void AddListener()
	{
		Messenger<string>.AddListener("ChangePlane", new Callback<string>(this.OnChangePlane));
		Messenger.AddListener("TechnologyUpdate", new Callback(this.OnTechnologyUpdate));
		// Equipment changes are also routed to OnTechnologyUpdate, which re-runs Refresh for the
		// bound plane.
		Messenger.AddListener("EquipmentUpdate", new Callback(this.OnTechnologyUpdate));
	}

	private void RemoveListener()
	{
		Messenger<string>.RemoveListener("ChangePlane", new Callback<string>(this.OnChangePlane));
		Messenger.RemoveListener("TechnologyUpdate", new Callback(this.OnTechnologyUpdate));
		Messenger.RemoveListener("EquipmentUpdate", new Callback(this.OnTechnologyUpdate));
	}

	private void OnChangePlane(string _planeName)
	{
		this.Refresh(_planeName);
	}

	private void OnTechnologyUpdate()
	{
		// Does nothing until some plane has been bound, since there is no plane to recompute.
		if (!string.IsNullOrEmpty(this.bindPlane))
		{
			this.Refresh(this.bindPlane);
		}
	}

	private void OnEquipmentUpdate()
	{
		this.OnTechnologyUpdate();
	}
}
