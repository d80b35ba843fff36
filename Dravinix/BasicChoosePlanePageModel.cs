/*
 * Holds the bindable state of a page that shows three plane slots and can be closed. Each slot has
 * a name, a texture sprite and a Nat sprite Property, and a shared CurrentChoosePlaneIndex records
 * which slot is being edited. RefreshPlanes fills the slot properties in order from an array of
 * plane identifiers, looking each one up through LocalizeUtils, UIDataUtils and PlaneParameterMgr.
 * Closing goes through the basePage reference, which the owning page must assign for ClickClose to
 * have any effect.
 */
using EZData;
using UnityEngine;

public abstract class BasicChoosePlanePageModel : CommonModel
{
    /// <summary>
    /// Page that ClickClose hides; while it is null, closing does nothing.
    /// </summary>
    public BasePage basePage;

    private readonly Property<string> _privatePlaneName1Property = new Property<string>();
    public Property<string> PlaneName1Property
    {
        get
        {
            return _privatePlaneName1Property;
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

    private readonly Property<string> _privatePlaneSprite1Property = new Property<string>();
    public Property<string> PlaneSprite1Property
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
            return this.PlaneSprite1Property.GetValue();
        }

        set
        {
            this.PlaneSprite1Property.SetValue(value);
        }
    }

    private readonly Property<string> _privatePlaneName2Property = new Property<string>();
    public Property<string> PlaneName2Property
    {
        get
        {
            return _privatePlaneName2Property;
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

    private readonly Property<string> _privatePlaneSprite2Property = new Property<string>();
    public Property<string> PlaneSprite2Property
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
            return this.PlaneSprite2Property.GetValue();
        }

        set
        {
            this.PlaneSprite2Property.SetValue(value);
        }
    }

    private readonly Property<string> _privatePlaneName3Property = new Property<string>();
    public Property<string> PlaneName3Property
    {
        get
        {
            return _privatePlaneName3Property;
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

    private readonly Property<string> _privatePlaneSprite3Property = new Property<string>();
    public Property<string> PlaneSprite3Property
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
            return this.PlaneSprite3Property.GetValue();
        }

        set
        {
            this.PlaneSprite3Property.SetValue(value);
        }
    }

    /// <summary>
    /// Zero-based slot being edited: 0, 1 or 2 for the first, second or third slot. Nothing in this
    /// class checks that range; subclasses set and read the value.
    /// </summary>
    private readonly Property<int> _privateCurrentChoosePlaneIndexProperty = new Property<int>();
    public Property<int> CurrentChoosePlaneIndexProperty
    {
        get
        {
            return _privateCurrentChoosePlaneIndexProperty;
        }
    }
    public int CurrentChoosePlaneIndex
    {
        get
        {
            return this.CurrentChoosePlaneIndexProperty.GetValue();
        }

        set
        {
            this.CurrentChoosePlaneIndexProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Receives the icon from UIDataUtils.GetPlaneNatureIcon for slot 1's plane, or "None" when
    /// that plane has no parameter entry. Slots 2 and 3 below work the same way.
    /// </summary>
    private readonly Property<string> _privatePlaneNat1Property = new Property<string>();
    public Property<string> PlaneNat1Property
    {
        get
        {
            return _privatePlaneNat1Property;
        }
    }
    public string PlaneNat1
    {
        get
        {
            return this.PlaneNat1Property.GetValue();
        }

        set
        {
            this.PlaneNat1Property.SetValue(value);
        }
    }

    private readonly Property<string> _privatePlaneNat2Property = new Property<string>();
    public Property<string> PlaneNat2Property
    {
        get
        {
            return _privatePlaneNat2Property;
        }
    }
    public string PlaneNat2
    {
        get
        {
            return this.PlaneNat2Property.GetValue();
        }

        set
        {
            this.PlaneNat2Property.SetValue(value);
        }
    }

    private readonly Property<string> _privatePlaneNat3Property = new Property<string>();
    public Property<string> PlaneNat3Property
    {
        get
        {
            return _privatePlaneNat3Property;
        }
    }
    public string PlaneNat3
    {
        get
        {
            return this.PlaneNat3Property.GetValue();
        }

        set
        {
            this.PlaneNat3Property.SetValue(value);
        }
    }

    public void ClickClose()
    {
        ExitPage();
    }

    /// <summary>
    /// Hides through basePage only when it has been set, so calling this before the page links
    /// itself does nothing.
    /// </summary>
    void ExitPage()
    {
        if (basePage != null)
        {
            basePage.Hide();
        }
    }

    /// <summary>
    /// Fills slot i+1 from planes[i], so indices 0 to 2 map onto slots 1 to 3. Entries past the
    /// third are skipped by the bounds checks. Slots beyond planes.Length keep their earlier
    /// values, so a two-entry array leaves slot 3 unchanged.
    /// </summary>
    public void RefreshPlanes(string[] planes)
    {
        Property<string>[] propertiesName = new Property<string>[]{
            PlaneName1Property,
            PlaneName2Property,
            PlaneName3Property
        };

        Property<string>[] propertiesSprite = new Property<string>[]{
            PlaneSprite1Property,
            PlaneSprite2Property,
            PlaneSprite3Property
        };

        Property<string>[] propertiesNat = new Property<string>[]{
            PlaneNat1Property,
            PlaneNat2Property,
            PlaneNat3Property
        };


        for (int i = 0; i < planes.Length; i++)
        {
            var planeName = planes[i];

            if (i < propertiesSprite.Length)
            {
                propertiesName[i].SetValue(LocalizeUtils.GetPlaneName(planeName));
            }

            if (i < propertiesSprite.Length)
            {
                propertiesSprite[i].SetValue(UIDataUtils.GetPlaneTexture(planeName));
            }

            if (i < propertiesNat.Length)
            {
                // A plane missing from PlaneParameterMgr gets the "None" sprite instead of a
                // nature icon, so a null parameter is never dereferenced.
                var param = DataMgrSingleton<PlaneParameterMgr>.Inst.GetPlaneParameter(planeName);
                propertiesNat[i].SetValue(param == null?"None": UIDataUtils.GetPlaneNatureIcon(param.Nature));
            }
        }
    }
}
