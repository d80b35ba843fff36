/*
 * Holds the display data for one bonus entry: icon sprite name, amount text, type text, and the
 * icon's scale and angle. Each value lives in an EZData Property that is exposed twice. The
 * Property accessor hands out the backing object itself, and the plain wrapper reads and writes
 * through GetValue and SetValue on that same object. Code that sets BonusAmount and a binding that
 * holds BonusAmountProperty therefore share one value.
 */
using EZData;
using UnityEngine;
using UnityEngine.UI;

public class BonusPageItem : Context
{
	/// <summary>
	/// The backing fields are readonly, so each Property accessor returns the same instance for the
	/// whole life of the object.
	/// </summary>
	private readonly global::EZData.Property<string> _privateBonusIconProperty = new global::EZData.Property<string>();

	private readonly global::EZData.Property<string> _privateBonusAmountProperty = new global::EZData.Property<string>();

	private readonly global::EZData.Property<string> _privateBonusTypeProperty = new global::EZData.Property<string>();

	private readonly EZData.Property<Vector3> _privateIconScaleProperty = new EZData.Property<Vector3>();

	private readonly EZData.Property<Vector3> _privateIconAngleProperty = new EZData.Property<Vector3>();

	public global::EZData.Property<string> BonusIconProperty
	{
		get { return _privateBonusIconProperty; }
	}

	public string BonusIcon
	{
		get { return BonusIconProperty.GetValue(); }
		set { BonusIconProperty.SetValue(value); }
	}

	public global::EZData.Property<string> BonusAmountProperty
	{
		get { return _privateBonusAmountProperty; }
	}

	public string BonusAmount
	{
		get { return BonusAmountProperty.GetValue(); }
		set { BonusAmountProperty.SetValue(value); }
	}

	public global::EZData.Property<string> BonusTypeProperty
	{
		get { return _privateBonusTypeProperty; }
	}

	public string BonusType
	{
		get { return BonusTypeProperty.GetValue(); }
		set { BonusTypeProperty.SetValue(value); }
	}

	public Property<Vector3> IconScaleProperty
	{
		get {return _privateIconScaleProperty; }
	}

	public Vector3 IconScale
	{
		get { return IconScaleProperty.GetValue(); }
		set { IconScaleProperty.SetValue(value); }
	}

    public Property<Vector3> IconAngleProperty
    {
        get { return _privateIconAngleProperty; }
    }

    public Vector3 IconAngle
    {
        get { return IconAngleProperty.GetValue(); }
        set { IconAngleProperty.SetValue(value); }
    }
}
