/// <summary>
/// Bindable state for a row of three wingman slots, numbered 1 to 3 rather than from zero. Each
/// slot has a plane sprite name and an int state, each wrapped in an EZData.Property so bound views
/// update when a value is set through the matching property. The constants name the slot states: 1
/// ready, 2 empty, 3 locked. Nothing in the class checks that a SlotState holds one of these
/// values, so callers must assign only these constants.
/// </summary>
public class WingmanItem : EZData.Context
{
	public const int SLOT_STATE_READY = 1;
	public const int SLOT_STATE_EMPTY = 2;
	public const int SLOT_STATE_LOCKED = 3;

	private readonly EZData.Property<string> _privatePlaneSprite1Property = new EZData.Property<string>();
	public EZData.Property<string> PlaneSprite1Property
	{
		get { return this._privatePlaneSprite1Property; }
	}

	public string PlaneSprite1
	{
		get { return this.PlaneSprite1Property.GetValue(); }
		set { this.PlaneSprite1Property.SetValue(value); }
	}

	private readonly EZData.Property<string> _privatePlaneSprite2Property = new EZData.Property<string>();
	public EZData.Property<string> PlaneSprite2Property
	{
		get { return this._privatePlaneSprite2Property; }
	}

	public string PlaneSprite2
	{
		get { return this.PlaneSprite2Property.GetValue(); }
		set { this.PlaneSprite2Property.SetValue(value); }
	}

	private readonly EZData.Property<string> _privatePlaneSprite3Property = new EZData.Property<string>();
	public EZData.Property<string> PlaneSprite3Property
	{
		get { return this._privatePlaneSprite3Property; }
	}

	public string PlaneSprite3
	{
		get { return this.PlaneSprite3Property.GetValue(); }
		set { this.PlaneSprite3Property.SetValue(value); }
	}

	private readonly EZData.Property<int> _privateSlotState1Property = new EZData.Property<int>();
	public EZData.Property<int> SlotState1Property
	{
		get { return this._privateSlotState1Property; }
	}

	public int SlotState1
	{
		get { return this.SlotState1Property.GetValue(); }
		set { this.SlotState1Property.SetValue(value); }
	}

	private readonly EZData.Property<int> _privateSlotState2Property = new EZData.Property<int>();
	public EZData.Property<int> SlotState2Property
	{
		get { return this._privateSlotState2Property; }
	}

	public int SlotState2
	{
		get { return this.SlotState2Property.GetValue(); }
		set { this.SlotState2Property.SetValue(value); }
	}

	private readonly EZData.Property<int> _privateSlotState3Property = new EZData.Property<int>();
	public EZData.Property<int> SlotState3Property
	{
		get { return this._privateSlotState3Property; }
	}

	public int SlotState3
	{
		get { return this.SlotState3Property.GetValue(); }
		set { this.SlotState3Property.SetValue(value); }
	}
}
