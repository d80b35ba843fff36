/*
 * Holds a fixed set of boolean flags, each an EZData Property<bool> exposed both as the bindable
 * object and as a plain bool that reads and writes through it. The class only stores these flags
 * and never sets, reads or combines them itself; callers assign them, and anything bound to the
 * Property objects sees the new values.
 */
using UnityEngine;
using EZData;
using UnityEngine.UI;

public class NewPlaneFlag
{
    /// <summary>
    /// Every backing Property is readonly and created with the instance, so a binding taken from
    /// BProperty stays on the same object for the instance's lifetime and only its held value
    /// changes.
    /// </summary>
    private readonly Property<bool> _privateBProperty = new Property<bool>();
    public Property<bool> BProperty
    {
        get { return _privateBProperty; }
    }
    
    /// <summary>
    /// B and BProperty share one store: a value set through either is what the other returns.
    /// </summary>
    public bool B
    {
        get { return BProperty.GetValue(); }
        set { BProperty.SetValue(value); }
    }
    
      private readonly Property<bool> _privateAProperty = new Property<bool>();
    public Property<bool> AProperty
    {
        get { return _privateAProperty; }
    }
    
    public bool A
    {
        get { return AProperty.GetValue(); }
        set { AProperty.SetValue(value); }
    }

      private readonly Property<bool> _privateSProperty = new Property<bool>();
    public Property<bool> SProperty
    {
        get { return _privateSProperty; }
    }
    
    public bool S
    {
        get { return SProperty.GetValue(); }
        set { SProperty.SetValue(value); }
    }
    
      private readonly Property<bool> _privateXProperty = new Property<bool>();
    public Property<bool> XProperty
    {
        get { return _privateXProperty; }
    }
    
    public bool X
    {
        get { return XProperty.GetValue(); }
        set { XProperty.SetValue(value); }
    }

      private readonly Property<bool> _privateX2Property = new Property<bool>();
    public Property<bool> X2Property
    {
        get { return _privateX2Property; }
    }
    
    public bool X2
    {
        get { return X2Property.GetValue(); }
        set { X2Property.SetValue(value); }
    }
    
          private readonly Property<bool> _privateX3Property = new Property<bool>();
    public Property<bool> X3Property
    {
        get { return _privateX3Property; }
    }
    
    public bool X3
    {
        get { return X3Property.GetValue(); }
        set { X3Property.SetValue(value); }
    }
    
      private readonly Property<bool> _privateX4Property = new Property<bool>();
    public Property<bool> X4Property
    {
        get { return _privateX4Property; }
    }
    
    public bool X4
    {
        get { return X4Property.GetValue(); }
        set { X4Property.SetValue(value); }
    }

    /// <summary>
    /// Air, Army and Navy follow the same pattern with expanded getter and setter bodies, and
    /// behave the same way as the flags above.
    /// </summary>
    private readonly Property<bool> _privateAirProperty = new Property<bool>();

    public Property<bool> AirProperty
    {
        get { return _privateAirProperty; }
    }

    /// <summary>
    /// Reading Air returns the last value set through Air or AirProperty, because both reach the
    /// same Property instance.
    /// </summary>
    public bool Air
    {
        get
        {
            return AirProperty.GetValue();
        }
        set
        {
            AirProperty.SetValue(value);
        }
    }


    private readonly Property<bool> _privateArmyProperty = new Property<bool>();

    public Property<bool> ArmyProperty
    {
        get { return _privateArmyProperty; }
    }

    public bool Army
    {
        get
        {
            return ArmyProperty.GetValue();
        }
        set
        {
            ArmyProperty.SetValue(value);
        }
    }

    private readonly Property<bool> _privateNavyProperty = new Property<bool>();

    public Property<bool> NavyProperty
    {
        get { return _privateNavyProperty; }
    }

    /// <summary>
    /// Navy follows the same rule, so code setting it can use either the wrapper or
    /// NavyProperty.SetValue with the same result.
    /// </summary>
    public bool Navy
    {
        get
        {
            return NavyProperty.GetValue();
        }
        set
        {
            NavyProperty.SetValue(value);
        }
    }
}
