/*
 * Page model for picking wingman planes. It holds bound hint texts and slot counts, moves
 * CurrentChoosePlaneIndex when a slot is clicked, and redraws from NavalBattlePlaneRecordMgr.
 * Refresh reads the three recorded slot planes and hands them to the base RefreshPlanes. It then
 * has every row in Table recompute its selection, casting each row to WingmanChoosePlaneItemModel,
 * which throws if a row is another type.
 */
using MyDebug;

public class WingmanChoosePlaneModel : BasicChoosePlanePageModel
{
	private readonly EZData.Property<string> _privatePlaneUseInLevelRaceHintProperty = new EZData.Property<string>();

	private readonly EZData.Property<string> _privateCanChoosePlaneHintProperty = new EZData.Property<string>();

	private readonly EZData.Property<int> _privateCanChoosePlaneCntProperty = new EZData.Property<int>();

	private readonly EZData.Property<int> _privateWaitChoosePlaneCntProperty = new EZData.Property<int>();

	public EZData.Property<string> PlaneUseInLevelRaceHintProperty
	{
		get
		{
			return _privatePlaneUseInLevelRaceHintProperty;
		}
	}

	public string PlaneUseInLevelRaceHint
	{
		get
		{
			return PlaneUseInLevelRaceHintProperty.GetValue();
		}
		set
		{
			PlaneUseInLevelRaceHintProperty.SetValue(value);
		}
	}

	public EZData.Property<string> CanChoosePlaneHintProperty
	{
		get
		{
			return _privateCanChoosePlaneHintProperty;
		}
	}

	public string CanChoosePlaneHint
	{
		get
		{
			return CanChoosePlaneHintProperty.GetValue();
		}
		set
		{
			CanChoosePlaneHintProperty.SetValue(value);
		}
	}

	public EZData.Property<int> CanChoosePlaneCntProperty
	{
		get
		{
			return _privateCanChoosePlaneCntProperty;
		}
	}

	public int CanChoosePlaneCnt
	{
		get
		{
			return CanChoosePlaneCntProperty.GetValue();
		}
		set
		{
			CanChoosePlaneCntProperty.SetValue(value);
		}
	}

	public EZData.Property<int> WaitChoosePlaneCntProperty
	{
		get
		{
			return _privateWaitChoosePlaneCntProperty;
		}
	}

	public int WaitChoosePlaneCnt
	{
		get
		{
			return WaitChoosePlaneCntProperty.GetValue();
		}
		set
		{
			WaitChoosePlaneCntProperty.SetValue(value);
		}
	}

	/// <summary>
	/// Slot 0 can always be selected. Slots 1 and 2 need CanChoosePlaneCnt above their index, so
	/// with a count of 2, ClickPlane3 leaves the index unchanged.
	/// </summary>
	public void ClickPlane1()
	{
		Debug.Log("ClickPlane1");
		CurrentChoosePlaneIndex = 0;
	}

	public void ClickPlane2()
	{
		Debug.Log("ClickPlane2");
		if (CanChoosePlaneCnt > 1)
		{
			CurrentChoosePlaneIndex = 1;
		}
	}

	public void ClickPlane3()
	{
		Debug.Log("ClickPlane3");
		if (CanChoosePlaneCnt > 2)
		{
			CurrentChoosePlaneIndex = 2;
		}
	}

	public void Refresh()
	{
		// All three slots are read even when fewer are open.
		string[] planeCodes = new string[3]
		{
			NavalBattlePlaneRecordMgr.Inst.GetWingmanChoosedPlane(0),
			NavalBattlePlaneRecordMgr.Inst.GetWingmanChoosedPlane(1),
			NavalBattlePlaneRecordMgr.Inst.GetWingmanChoosedPlane(2)
		};
		RefreshPlanes(planeCodes);
		for (int i = 0; i < Table.Count; i++)
		{
			WingmanChoosePlaneItemModel itemTemplate = (WingmanChoosePlaneItemModel)Table.GetItem(i);
			itemTemplate.RefreshSelected();
		}
	}
}
