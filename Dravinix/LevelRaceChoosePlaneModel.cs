/*
 * Page model for the level race plane picker. It holds the two hint texts and the X2 flag, and
 * moves the current slot when a slot is clicked; slots 2 and 3 are ignored in X2 mode.
 * BindingPlane reads the three chosen plane codes for a race type and hands them to RefreshPlanes.
 * It also keeps the race type so Refresh can rebind later. IsSelected pushes selection state to
 * every entry in Table.
 */
using UnityEngine;

public class LevelRaceChoosePlaneModel : BasicChoosePlanePageModel
{
	/// <summary>
	/// Remembered by BindingPlane so Refresh can reuse it. Refresh before any BindingPlane uses the
	/// enum's default value.
	/// </summary>
	private LevelRaceType raceType;

	private readonly EZData.Property<string> _privatePlaneUseInLevelRaceHintProperty = new EZData.Property<string>();
	public EZData.Property<string> PlaneUseInLevelRaceHintProperty
	{
		get { return this._privatePlaneUseInLevelRaceHintProperty; }
	}

	public string PlaneUseInLevelRaceHint
	{
		get { return this.PlaneUseInLevelRaceHintProperty.GetValue(); }
		set { this.PlaneUseInLevelRaceHintProperty.SetValue(value); }
	}

	private readonly EZData.Property<string> _privateCanChoosePlaneHintProperty = new EZData.Property<string>();
	public EZData.Property<string> CanChoosePlaneHintProperty
	{
		get { return this._privateCanChoosePlaneHintProperty; }
	}

	public string CanChoosePlaneHint
	{
		get { return this.CanChoosePlaneHintProperty.GetValue(); }
		set { this.CanChoosePlaneHintProperty.SetValue(value); }
	}

	private readonly EZData.Property<bool> _privateIsLevelRaceX2Property = new EZData.Property<bool>();
	public EZData.Property<bool> IsLevelRaceX2Property
	{
		get { return this._privateIsLevelRaceX2Property; }
	}

	public bool IsLevelRaceX2
	{
		get { return this.IsLevelRaceX2Property.GetValue(); }
		set { this.IsLevelRaceX2Property.SetValue(value); }
	}

	public void ClickPlane1()
	{
		MyDebug.Debug.Log ("ClickPlane1");
		this.CurrentChoosePlaneIndex = 0;
	}

	public void ClickPlane2()
	{
		// X2 mode works with slot 0 only, so the second and third slot clicks are ignored there.
		if (this.IsLevelRaceX2) {
			return;
		}

		MyDebug.Debug.Log ("ClickPlane2");
		this.CurrentChoosePlaneIndex = 1;
	}

	public void ClickPlane3()
	{
		if (this.IsLevelRaceX2) {
			return;
		}

		MyDebug.Debug.Log ("ClickPlane3");
		this.CurrentChoosePlaneIndex = 2;
	}

	public void Refresh()
	{
		BindingPlane (raceType);
	}

	public void BindingPlane(LevelRaceType _raceType)
	{
		raceType = _raceType;

		// Always three slots, read in order 0, 1, 2, whatever GetChoosePlane returns for empty
		// ones.
		string[] planeCodes = new string[] {
			LevelRaceRecordMgr.Inst.GetChoosePlane (raceType, 0),
			LevelRaceRecordMgr.Inst.GetChoosePlane (raceType, 1),
			LevelRaceRecordMgr.Inst.GetChoosePlane (raceType, 2)
		};

		RefreshPlanes (planeCodes);
	}

	public void IsSelected()
	{
		for (int i = 0; i < Table.Count; i++) {
			// The cast requires every Table entry to be a LevelRaceChoosePlaneItemModel. Any other
			// entry type throws InvalidCastException.
			LevelRaceChoosePlaneItemModel itemModel = (LevelRaceChoosePlaneItemModel)Table.GetItem (i);
			itemModel.SetSelected ();
		}
	}
}
