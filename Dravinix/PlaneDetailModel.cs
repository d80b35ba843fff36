/*
 * EZData binding context for an aircraft detail page: the icon name, the intro text, the tech and
 * equipment bonus texts, and two lists of attribute rows. ClickClose hides the page that owns the
 * model.
 */
using UnityEngine;
using EZData;

public class PlaneDetailModel : CommonModel
{

	private readonly Property<string> _privatePlaneIconProperty = new Property<string> ();

	//icon
	public Property<string> PlaneIconProperty { get { return _privatePlaneIconProperty; } }

	public string PlaneIcon {
		get { return PlaneIconProperty.GetValue (); }
		set { PlaneIconProperty.SetValue (value); }
	}

	private readonly Property<string> _privateIntroProperty = new Property<string> ();

	//飞机简介
	public Property<string> IntroProperty { get { return _privateIntroProperty; } }

	public string Intro {
		get { return IntroProperty.GetValue (); }
		set { IntroProperty.SetValue (value); }
	}

	private readonly Property<string> _privateTechBonusProperty = new Property<string> ();

	public Property<string> TechBonusProperty { get { return _privateTechBonusProperty; } }

	public string TechBonus {
		get { return TechBonusProperty.GetValue (); }
		set { TechBonusProperty.SetValue (value); }
	}

	private readonly Property<string> _privateEquipmentBonusProperty = new Property<string> ();

	public Property<string> EquipmentBonusProperty { get { return _privateEquipmentBonusProperty; } }

	public string EquipmentBonus {
		get { return EquipmentBonusProperty.GetValue (); }
		set { EquipmentBonusProperty.SetValue (value); }
	}

	//装备属性 - 机身、发动机、机翼

	private readonly Collection<PlaneAttrItemModel> _privateAttrCollect1 = new Collection<PlaneAttrItemModel> (false);

	/// <summary>
	/// Rows are PlaneAttrItemModel contexts, one per attribute, and each list holds its own group
	/// of equipment parts.
	/// </summary>
	public Collection<PlaneAttrItemModel> AttrCollect1 { get { return _privateAttrCollect1; } }

	//装备属性- 螺旋桨、起落架、油箱

	private readonly Collection<PlaneAttrItemModel> _privateAttrCollect2 = new Collection<PlaneAttrItemModel> (false);

	public Collection<PlaneAttrItemModel> AttrCollect2 { get { return _privateAttrCollect2; } }

	/// <summary>
	/// The owning page must assign this; while it is null, ClickClose does nothing.
	/// </summary>
	public BasePage basePage;

    /// <summary>
    /// Invoked from the bound close button and hides the page with Hide's default arguments.
    /// </summary>
    public void ClickClose()
    {
        if (basePage != null)
        {
            basePage.Hide();
        }
    }
}
