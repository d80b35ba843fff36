/*
 * Page model for the anti-warship plane picker. It exposes two bindable hint strings and three
 * slot buttons that set CurrentChoosePlaneIndex to 0, 1 or 2. Refresh reads the three recorded
 * slot planes for a mission and category, passes them to the base model, then re-evaluates every
 * row's selection marker.
 */
using EZData;
using MyDebug;


public class AntiWarshipChoosePlaneModel : BasicChoosePlanePageModel
{
	
	public Property<string> PlaneUseInLevelRaceHintProperty
	{
		get
		{
			return this._privatePlaneUseInLevelRaceHintProperty;
		}
	}
	
	public string PlaneUseInLevelRaceHint
	{
		get
		{
			return this.PlaneUseInLevelRaceHintProperty.GetValue();
		}
		set
		{
			this.PlaneUseInLevelRaceHintProperty.SetValue(value);
		}
	}
	
	public Property<string> CanChoosePlaneHintProperty
	{
		get
		{
			return this._privateCanChoosePlaneHintProperty;
		}
	}
	
	public string CanChoosePlaneHint
	{
		get
		{
			return this.CanChoosePlaneHintProperty.GetValue();
		}
		set
		{
			this.CanChoosePlaneHintProperty.SetValue(value);
		}
	}
	
	public void ClickPlane1()
	{
		Debug.Log("ClickPlane1");
		base.CurrentChoosePlaneIndex = 0;
	}
	
	public void ClickPlane2()
	{
		Debug.Log("ClickPlane2");
		base.CurrentChoosePlaneIndex = 1;
	}
	
	public void ClickPlane3()
	{
		Debug.Log("ClickPlane3");
		base.CurrentChoosePlaneIndex = 2;
	}
	
	/// <summary>
	/// Mission ID and category are cached first because GetChoosePlane reads them; the three slots
	/// are fetched in order 0, 1, 2.
	/// </summary>
	public void Refresh(int missionID, PlaneCategory planeCategory)
	{
		this.missionID = missionID;
		this.planeCategory = planeCategory;
		string[] planeCodes = new string[]
		{
			this.GetChoosePlane(0),
			this.GetChoosePlane(1),
			this.GetChoosePlane(2)
		};
		base.RefreshPlanes(planeCodes);
		for (int i = 0; i < base.Table.Count; i++)
		{
			// The cast relies on the table holding only AntiWarshipChoosePlaneItemModel rows,
			// which is how the picker page fills it.
			AntiWarshipChoosePlaneItemModel antiWarshipChoosePlaneItemModel = (AntiWarshipChoosePlaneItemModel)base.Table.GetItem(i);
			antiWarshipChoosePlaneItemModel.RefreshSelected();
		}
	}
	
	private string GetChoosePlane(int slot)
	{
		return NavalBattlePlaneRecordMgr.Inst.GetChoosePlane(slot, this.missionID, this.planeCategory);
	}
	
	public int missionID;
	private PlaneCategory planeCategory;
	private readonly Property<string> _privatePlaneUseInLevelRaceHintProperty = new Property<string>(default(string));
	private readonly Property<string> _privateCanChoosePlaneHintProperty = new Property<string>(default(string));
}
