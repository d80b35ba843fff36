/*
 * Bindable data row for the anti-warship prepare screen. It carries a name, avatar and numeric
 * VsPoint, and sprite names for missile, greyed missile and cannon. It also holds three plane
 * slots, each with a sprite and a name, and a Readying flag. It has no logic of its own; whoever
 * owns the row sets the values and the bound view redraws.
 */
using EZData;


public class AntiWarshipPrepareItem : Context
{
	
	/// <summary>
	/// Each XProperty returns the backing Property the view binds to, and the plain property beside
	/// it reads and writes through that same object.
	/// </summary>
	public Property<string> NameProperty
	{
		get
		{
			return this._privateNameProperty;
		}
	}
	
	public string Name
	{
		get
		{
			return this.NameProperty.GetValue();
		}
		set
		{
			this.NameProperty.SetValue(value);
		}
	}
	
	public Property<string> AvatarProperty
	{
		get
		{
			return this._privateAvatarProperty;
		}
	}
	
	public string Avatar
	{
		get
		{
			return this.AvatarProperty.GetValue();
		}
		set
		{
			this.AvatarProperty.SetValue(value);
		}
	}
	
	/// <summary>
	/// The only integer value on the row; it starts at 0 until set.
	/// </summary>
	public Property<int> VsPointProperty
	{
		get
		{
			return this._privateVsPointProperty;
		}
	}
	
	public int VsPoint
	{
		get
		{
			return this.VsPointProperty.GetValue();
		}
		set
		{
			this.VsPointProperty.SetValue(value);
		}
	}
	
	public Property<string> MissileSpriteProperty
	{
		get
		{
			return this._privateMissileSpriteProperty;
		}
	}
	
	public string MissileSprite
	{
		get
		{
			return this.MissileSpriteProperty.GetValue();
		}
		set
		{
			this.MissileSpriteProperty.SetValue(value);
		}
	}
	
	/// <summary>
	/// Kept separate from MissileSprite so the view can bind each sprite name on its own.
	/// </summary>
	public Property<string> MissileGrSpriteProperty
	{
		get
		{
			return this._privateMissileGrSpriteProperty;
		}
	}
	
	public string MissileGrSprite
	{
		get
		{
			return this.MissileGrSpriteProperty.GetValue();
		}
		set
		{
			this.MissileGrSpriteProperty.SetValue(value);
		}
	}
	
	public Property<string> CannonSpriteProperty
	{
		get
		{
			return this._privateCannonSpriteProperty;
		}
	}
	
	public string CannonSprite
	{
		get
		{
			return this.CannonSpriteProperty.GetValue();
		}
		set
		{
			this.CannonSpriteProperty.SetValue(value);
		}
	}
	
	/// <summary>
	/// Plane slots are numbered 1 to 3, and each PlaneSpriteN pairs with the PlaneNameN below it.
	/// </summary>
	public Property<string> PlaneSprite1Property
	{
		get
		{
			return this._privatePlaneSprite1Property;
		}
	}
	
	public string PlaneSprite1
	{
		get
		{
			return this.PlaneSprite1Property.GetValue();
		}
		set
		{
			this.PlaneSprite1Property.SetValue(value);
		}
	}
	
	public Property<string> PlaneSprite2Property
	{
		get
		{
			return this._privatePlaneSprite2Property;
		}
	}
	
	public string PlaneSprite2
	{
		get
		{
			return this.PlaneSprite2Property.GetValue();
		}
		set
		{
			this.PlaneSprite2Property.SetValue(value);
		}
	}
	
	public Property<string> PlaneSprite3Property
	{
		get
		{
			return this._privatePlaneSprite3Property;
		}
	}
	
	public string PlaneSprite3
	{
		get
		{
			return this.PlaneSprite3Property.GetValue();
		}
		set
		{
			this.PlaneSprite3Property.SetValue(value);
		}
	}
	
	public Property<string> PlaneName1Property
	{
		get
		{
			return this._privatePlaneName1Property;
		}
	}
	
	public string PlaneName1
	{
		get
		{
			return this.PlaneName1Property.GetValue();
		}
		set
		{
			this.PlaneName1Property.SetValue(value);
		}
	}
	
	public Property<string> PlaneName2Property
	{
		get
		{
			return this._privatePlaneName2Property;
		}
	}
	
	public string PlaneName2
	{
		get
		{
			return this.PlaneName2Property.GetValue();
		}
		set
		{
			this.PlaneName2Property.SetValue(value);
		}
	}
	
	public Property<string> PlaneName3Property
	{
		get
		{
			return this._privatePlaneName3Property;
		}
	}
	
	public string PlaneName3
	{
		get
		{
			return this.PlaneName3Property.GetValue();
		}
		set
		{
			this.PlaneName3Property.SetValue(value);
		}
	}
	
	/// <summary>
	/// Starts false until the owner sets it.
	/// </summary>
	public Property<bool> ReadyingProperty
	{
		get
		{
			return this._privateReadyingProperty;
		}
	}
	
	public bool Readying
	{
		get
		{
			return this.ReadyingProperty.GetValue();
		}
		set
		{
			this.ReadyingProperty.SetValue(value);
		}
	}
	
	/// <summary>
	/// Backing stores start at the type default: null for strings, 0 for VsPoint and false for
	/// Readying.
	/// </summary>
	private readonly Property<string> _privateNameProperty = new Property<string>(default(string));
	private readonly Property<string> _privateAvatarProperty = new Property<string>(default(string));
	private readonly Property<int> _privateVsPointProperty = new Property<int>(default(int));
	private readonly Property<string> _privateMissileSpriteProperty = new Property<string>(default(string));
	private readonly Property<string> _privateMissileGrSpriteProperty = new Property<string>(default(string));
	private readonly Property<string> _privateCannonSpriteProperty = new Property<string>(default(string));
	private readonly Property<string> _privatePlaneSprite1Property = new Property<string>(default(string));
	private readonly Property<string> _privatePlaneSprite2Property = new Property<string>(default(string));
	private readonly Property<string> _privatePlaneSprite3Property = new Property<string>(default(string));
	private readonly Property<string> _privatePlaneName1Property = new Property<string>(default(string));
	private readonly Property<string> _privatePlaneName2Property = new Property<string>(default(string));
	private readonly Property<string> _privatePlaneName3Property = new Property<string>(default(string));
	private readonly Property<bool> _privateReadyingProperty = new Property<bool>(default(bool));
}
