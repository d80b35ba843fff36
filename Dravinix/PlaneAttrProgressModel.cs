/*
 * Holds one progress row for PlaneAttrProgress as EZData Properties that UI bindings can observe.
 * It stores three bar lengths, the attribute's localized name, its value label and whether the row
 * is present. Each value has a Property getter for binding and a plain accessor that reads or
 * writes that same Property.
 */
using EZData;

public class PlaneAttrProgressModel : Context
{
    /// <summary>
    /// PlaneAttrProgress sets the bar lengths to values divided by the attribute's reference value.
    /// Nothing here limits them to the range 0 to 1.
    /// </summary>
    private readonly Property<float> _privateMaxProgressProperty = new Property<float>();
    private readonly Property<float> _privateOwnedProgressProperty = new Property<float>();
    private readonly Property<float> _privateBasicProgressProperty = new Property<float>();
    private readonly Property<string> _privateAttrNameProperty = new Property<string>();
    private readonly Property<string> _privateAttrValProperty = new Property<string>();
    private readonly Property<bool> _privateExistProperty = new Property<bool>();

    public PlaneAttrProgressModel()
    {
    }

    public Property<float> MaxProgressProperty
    {
        get { return this._privateMaxProgressProperty; }
    }

    public float MaxProgress
    {
        get { return this.MaxProgressProperty.GetValue(); }
        set { this.MaxProgressProperty.SetValue(value); }
    }

    public Property<float> OwnedProgressProperty
    {
        get { return this._privateOwnedProgressProperty; }
    }

    public float OwnedProgress
    {
        get { return this.OwnedProgressProperty.GetValue(); }
        set { this.OwnedProgressProperty.SetValue(value); }
    }

    public Property<float> BasicProgressProperty
    {
        get { return this._privateBasicProgressProperty; }
    }

    public float BasicProgress
    {
        get { return this.BasicProgressProperty.GetValue(); }
        set { this.BasicProgressProperty.SetValue(value); }
    }

    public Property<string> AttrNameProperty
    {
        get { return this._privateAttrNameProperty; }
    }

    public string AttrName
    {
        get { return this.AttrNameProperty.GetValue(); }
        set { this.AttrNameProperty.SetValue(value); }
    }

    public Property<string> AttrValProperty
    {
        get { return this._privateAttrValProperty; }
    }

    public string AttrVal
    {
        get { return this.AttrValProperty.GetValue(); }
        set { this.AttrValProperty.SetValue(value); }
    }

    /// <summary>
    /// PlaneAttrProgress sets this false only for the fifth row, when the plane has no offset
    /// attribute. Rows 0 to 3 always set it true.
    /// </summary>
    public Property<bool> ExistProperty
    {
        get { return this._privateExistProperty; }
    }

    public bool Exist
    {
        get { return this.ExistProperty.GetValue(); }
        set { this.ExistProperty.SetValue(value); }
    }
}
