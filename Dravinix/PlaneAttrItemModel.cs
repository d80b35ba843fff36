/*
 * EZData binding context for one row of aircraft attributes: the name, the base value, the tech
 * and equipment additions, and a color for each of the two additions. Each plain property reads
 * and writes a Property object that the view binds to.
 */
using EZData;
using UnityEngine;

public class PlaneAttrItemModel : Context
{
    private readonly Property<string> _privateAttrNameProperty = new Property<string> ();

    public Property<string> AttrNameProperty { get { return _privateAttrNameProperty; } }

    public string AttrName {
        get { return AttrNameProperty.GetValue (); }
        set { AttrNameProperty.SetValue (value); }
    }

    private readonly Property<string> _privateAttrBasicValProperty = new Property<string> ();

    public Property<string> AttrBasicValProperty { get { return _privateAttrBasicValProperty; } }

    /// <summary>
    /// Values are held as already formatted strings, so whoever fills the model does any number
    /// formatting.
    /// </summary>
    public string AttrBasicVal {
        get { return AttrBasicValProperty.GetValue (); }
        set { AttrBasicValProperty.SetValue (value); }
    }

    private readonly Property<string> _privateAttrTechAddValProperty = new Property<string> ();

    public Property<string> AttrTechAddValProperty { get { return _privateAttrTechAddValProperty; } }

    /// <summary>
    /// Shown with TechColor, which is set separately.
    /// </summary>
    public string AttrTechAddVal {
        get { return AttrTechAddValProperty.GetValue (); }
        set { AttrTechAddValProperty.SetValue (value); }
    }

    private readonly Property<string> _privateAttrEquipmentAddValProperty = new Property<string> ();

    public Property<string> AttrEquipmentAddValProperty { get { return _privateAttrEquipmentAddValProperty; } }

    /// <summary>
    /// Shown with EquipColor.
    /// </summary>
    public string AttrEquipmentAddVal {
        get { return AttrEquipmentAddValProperty.GetValue (); }
        set { AttrEquipmentAddValProperty.SetValue (value); }
    }

    private readonly Property<Color> _privateTechColorProperty = new Property<Color> ();

    /// <summary>
    /// Exposed so the bound label can take its color from the model.
    /// </summary>
    public Property<Color> TechColorProperty { get { return _privateTechColorProperty; } }

    public Color TechColor {
        get { return TechColorProperty.GetValue (); }
        set { TechColorProperty.SetValue (value); }
    }

    private readonly Property<Color> _privateEquipColorProperty = new Property<Color> ();

    public Property<Color> EquipColorProperty { get { return _privateEquipColorProperty; } }

    public Color EquipColor {
        get { return EquipColorProperty.GetValue (); }
        set { EquipColorProperty.SetValue (value); }
    }

}
