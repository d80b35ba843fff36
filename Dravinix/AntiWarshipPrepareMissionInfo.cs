/// <summary>
/// Holds the mission-side display values for the anti-warship prepare screen as observable string
/// properties: the mission name, ship level, warship texture, ship amount, and up to three enemy
/// plane counts and sprites. Each value lives in a private EZData.Property and is exposed two ways.
/// The Property object is for binding, and a plain string wrapper reads and writes through GetValue
/// and SetValue. AntiWarshipPreparePage builds one instance in Awake and fills it in SetMissioInfo
/// on every showing. Plane slots 2 and 3 are written only when that many distinct enemy plane types
/// exist; otherwise they keep earlier values.
/// </summary>
public class AntiWarshipPrepareMissionInfo : EZData.Context
{
	private readonly EZData.Property<string> _privateMissionNameProperty = new EZData.Property<string>();
	private readonly EZData.Property<string> _privateShipLevelProperty = new EZData.Property<string>();
	private readonly EZData.Property<string> _privateWarshipMissionTextureProperty = new EZData.Property<string>();
	private readonly EZData.Property<string> _privateShipAmountProperty = new EZData.Property<string>();
	private readonly EZData.Property<string> _privatePlaneCnt1Property = new EZData.Property<string>();
	private readonly EZData.Property<string> _privatePlaneCnt2Property = new EZData.Property<string>();
	private readonly EZData.Property<string> _privatePlaneCnt3Property = new EZData.Property<string>();
	private readonly EZData.Property<string> _privatePlaneSprite1Property = new EZData.Property<string>();
	private readonly EZData.Property<string> _privatePlaneSprite2Property = new EZData.Property<string>();
	private readonly EZData.Property<string> _privatePlaneSprite3Property = new EZData.Property<string>();
	public EZData.Property<string> MissionNameProperty
	{
		get
		{
			return _privateMissionNameProperty;
		}
	}
	public string MissionName
	{
		get
		{
			return MissionNameProperty.GetValue();
		}
		set
		{
			MissionNameProperty.SetValue(value);
		}
	}
	public EZData.Property<string> ShipLevelProperty
	{
		get
		{
			return _privateShipLevelProperty;
		}
	}
	public string ShipLevel
	{
		get
		{
			return ShipLevelProperty.GetValue();
		}
		set
		{
			ShipLevelProperty.SetValue(value);
		}
	}
	public EZData.Property<string> WarshipMissionTextureProperty
	{
		get
		{
			return _privateWarshipMissionTextureProperty;
		}
	}
	public string WarshipMissionTexture
	{
		get
		{
			return WarshipMissionTextureProperty.GetValue();
		}
		set
		{
			WarshipMissionTextureProperty.SetValue(value);
		}
	}
	public EZData.Property<string> ShipAmountProperty
	{
		get
		{
			return _privateShipAmountProperty;
		}
	}
	public string ShipAmount
	{
		get
		{
			return ShipAmountProperty.GetValue();
		}
		set
		{
			ShipAmountProperty.SetValue(value);
		}
	}
	public EZData.Property<string> PlaneCnt1Property
	{
		get
		{
			return _privatePlaneCnt1Property;
		}
	}
	public string PlaneCnt1
	{
		get
		{
			return PlaneCnt1Property.GetValue();
		}
		set
		{
			PlaneCnt1Property.SetValue(value);
		}
	}
	public EZData.Property<string> PlaneCnt2Property
	{
		get
		{
			return _privatePlaneCnt2Property;
		}
	}
	public string PlaneCnt2
	{
		get
		{
			return PlaneCnt2Property.GetValue();
		}
		set
		{
			PlaneCnt2Property.SetValue(value);
		}
	}
	public EZData.Property<string> PlaneCnt3Property
	{
		get
		{
			return _privatePlaneCnt3Property;
		}
	}
	public string PlaneCnt3
	{
		get
		{
			return PlaneCnt3Property.GetValue();
		}
		set
		{
			PlaneCnt3Property.SetValue(value);
		}
	}
	public EZData.Property<string> PlaneSprite1Property
	{
		get
		{
			return _privatePlaneSprite1Property;
		}
	}
	public string PlaneSprite1
	{
		get
		{
			return PlaneSprite1Property.GetValue();
		}
		set
		{
			PlaneSprite1Property.SetValue(value);
		}
	}
	public EZData.Property<string> PlaneSprite2Property
	{
		get
		{
			return _privatePlaneSprite2Property;
		}
	}
	public string PlaneSprite2
	{
		get
		{
			return PlaneSprite2Property.GetValue();
		}
		set
		{
			PlaneSprite2Property.SetValue(value);
		}
	}
	public EZData.Property<string> PlaneSprite3Property
	{
		get
		{
			return _privatePlaneSprite3Property;
		}
	}
	public string PlaneSprite3
	{
		get
		{
			return PlaneSprite3Property.GetValue();
		}
		set
		{
			PlaneSprite3Property.SetValue(value);
		}
	}
}
