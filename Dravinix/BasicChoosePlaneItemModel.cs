/*
 * Holds the bindable display state of one row in a plane-choosing list and fills it from a plane
 * identifier. Each displayed value is an EZData Property that is exposed twice: once as the
 * Property object and once as a plain get/set wrapper over GetValue and SetValue, so both read and
 * write the same stored value. SetPlaneData derives the name, texture and category display from
 * the identifier through LocalizeUtils, UIDataUtils and PlaneEtcInfoMgr. GetSelectIdxSprite lets
 * subclasses map a slot index to its marker sprite.
 */
using EZData;

public abstract class BasicChoosePlaneItemModel : CommonItemModel
{
    private readonly Property<string> _privatePlaneSpriteProperty = new Property<string>();
    public Property<string> PlaneSpriteProperty
    {
        get
        {
            return _privatePlaneSpriteProperty;
        }
    }
    public string PlaneSprite
    {
        get
        {
            return this.PlaneSpriteProperty.GetValue();
        }

        set
        {
            this.PlaneSpriteProperty.SetValue(value);
        }
    }

    private readonly Property<string> _privatePlaneNameProperty = new Property<string>();
    public Property<string> PlaneNameProperty
    {
        get
        {
            return _privatePlaneNameProperty;
        }
    }
    public string PlaneName
    {
        get
        {
            return this.PlaneNameProperty.GetValue();
        }

        set
        {
            this.PlaneNameProperty.SetValue(value);
        }
    }

    private readonly Property<bool> _privateIsSelectedProperty = new Property<bool>();
    public Property<bool> IsSelectedProperty
    {
        get
        {
            return _privateIsSelectedProperty;
        }
    }
    public bool IsSelected
    {
        get
        {
            return this.IsSelectedProperty.GetValue();
        }

        set
        {
            this.IsSelectedProperty.SetValue(value);
        }
    }

    private readonly Property<string> _privateSelectIdxSpriteProperty = new Property<string>();
    public Property<string> SelectIdxSpriteProperty
    {
        get
        {
            return _privateSelectIdxSpriteProperty;
        }
    }
    public string SelectIdxSprite
    {
        get
        {
            return this.SelectIdxSpriteProperty.GetValue();
        }

        set
        {
            this.SelectIdxSpriteProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Raw plane identifier kept as a plain auto-property rather than a Property, so it is not
    /// bound to the view. Subclasses compare it against the stored plane choices. SetPlaneData sets
    /// it to an empty string, never null, for an empty row.
    /// </summary>
    public string planeCode
    {
        get;

        set;
    }


    private readonly Property<string> _privatePlaneCategoryProperty = new Property<string>();
    public Property<string> PlaneCategoryProperty
    {
        get
        {
            return _privatePlaneCategoryProperty;
        }
    }
    public string PlaneCategory
    {
        get
        {
            return this.PlaneCategoryProperty.GetValue();
        }

        set
        {
            this.PlaneCategoryProperty.SetValue(value);
        }
    }


    private readonly Property<bool> _privateIsSpecialCategoryProperty = new Property<bool>();
    public Property<bool> IsSpecialCategoryProperty
    {
        get
        {
            return _privateIsSpecialCategoryProperty;
        }
    }
    public bool IsSpecialCategory
    {
        get
        {
            return this.IsSpecialCategoryProperty.GetValue();
        }

        set
        {
            this.IsSpecialCategoryProperty.SetValue(value);
        }
    }

    private readonly Property<string> _privateSpecialCategoryIconProperty = new Property<string>();
    public Property<string> SpecialCategoryIconProperty
    {
        get
        {
            return _privateSpecialCategoryIconProperty;
        }
    }
    public string SpecialCategoryIcon
    {
        get
        {
            return this.SpecialCategoryIconProperty.GetValue();
        }

        set
        {
            this.SpecialCategoryIconProperty.SetValue(value);
        }
    }
    /// <summary>
    /// A null or empty identifier blanks the code, name, sprite and category text but leaves
    /// IsSpecialCategory and SpecialCategoryIcon at their previous values.
    /// </summary>
    public void SetPlaneData(string planeName)
    {
        if (string.IsNullOrEmpty(planeName))
        {
            planeCode = string.Empty;
            PlaneName = string.Empty;
            PlaneSprite = string.Empty;
            PlaneCategory = string.Empty;
        }
        else
        {
            planeCode = planeName;
            PlaneName = LocalizeUtils.GetPlaneName(planeName);
            PlaneSprite = UIDataUtils.GetPlaneTexture(planeName);

            var category = DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPlaneCategory(planeName);

            // Air, Army and Navy are the special categories: each gets its own icon sprite and an
            // empty category label. Any other category clears the flag, sets the icon to "None"
            // and shows the category enum's name. For example, a Navy plane ends with
            // IsSpecialCategory true and PlaneCategory empty.
            bool isSpecial = true;
            switch (category)
            {
                case global::PlaneCategory.Air:
                    SpecialCategoryIcon = "Main_kong_active";
                    break;
                case global::PlaneCategory.Army:
                    SpecialCategoryIcon = "Main_lu_active";
                    break;
                case global::PlaneCategory.Navy:
                    SpecialCategoryIcon = "Main_hai_active";
                    break;
                default:
                    {
                        isSpecial = false;
                        SpecialCategoryIcon = "None";
                    }
                    break;
            }

            IsSpecialCategory = isSpecial;


            // Reads IsSpecialCategory back from the Property just set, so the label and the flag
            // always agree.
            PlaneCategory = IsSpecialCategory ? string.Empty : category.ToString();
        }
    }

    /// <summary>
    /// Maps slot indices 0, 1 and 2 to the three marker sprite names in order; any index outside
    /// that range, such as -1 or 3, yields null.
    /// </summary>
    protected string GetSelectIdxSprite(int planeIdx)
    {
        string[] arr = new string[]{
            "Icon_Aircraft_Select_1",
            "Icon_Aircraft_Select_2",
            "Icon_Aircraft_Select_3"
        };

        if (planeIdx < 0 || planeIdx >= arr.Length)
        {
            return null;
        }
        else
        {
            return arr[planeIdx];
        }
    }
}
