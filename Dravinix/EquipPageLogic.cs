/*
 * Drives the equipment list page. It keeps an EquipModel as the view context and fills three item
 * lists (engine, airfoil, armor) from EquipmentAttrMgr data. Each item's text, icons and state are
 * set from EquipmentRecordMgr ownership and purchase checks. The lists are refreshed when the page
 * is brought in and whenever an "EquipmentUpdate" message arrives; the page subscribes to that
 * message in Awake and unsubscribes in OnDestroy. After the bring-in finishes, the tab name stored
 * under "InitEquipTab" decides which list is scrolled into view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using UnityEngine;

public class EquipPageLogic : BasePage
{
    private EquipModel root;

    public UIScrollView scrollView;

    public Transform engineFocusChild;

    public Transform airfoilFocusChild;

    public Transform armorFocusChild;

    /// <summary>
    /// Lists the equipment types that have already had their first scroll-to-focus. It lasts as
    /// long as this component, so later bring-ins of the same tab only re-clamp the scroll view.
    /// </summary>
    private List<EquipmentType> firstFocused = new List<EquipmentType>();

    private void Awake()
    {
        // The model is created once per component, so its item tables persist between bring-ins
        // and RefeshPage updates them in place.
        root = new EquipModel(UserProfile.inst);
        View.SetContext(root);
        AddListener();
    }

    private void OnDestroy()
    {
        RemoveListener();
    }

    public override void OnCreate(Hashtable param)
    {
        
    }

    public override void OnBringIn(Hashtable param)
    {
        base.OnBringIn(param);
        // Every bring-in refreshes all three lists, so ownership changes made while the page was
        // hidden are shown.
        RefeshPage();
    }

    public override void OnFinishBringIn(Hashtable param)
    {
        object initTabName = TempData.inst.Get("InitEquipTab");
        // Defaults to the engine tab when no name was stored. A name other than the three known
        // ones starts no focus coroutine.
        string tabName = "EngineTab";
        object tabTemp = TempData.inst.Get("InitEquipTab");
        if (tabTemp != null)
        {
            tabName = tabTemp.ToString();
        }
        if (tabName == "EngineTab")
            StartCoroutine(FirstFocusItem(EquipmentType.engine));
        else if (tabName == "AirfoilTab")
            StartCoroutine(FirstFocusItem(EquipmentType.airfoil));
        else if (tabName == "ArmorTab")
            StartCoroutine(FirstFocusItem(EquipmentType.armor));
    }

    private void RefeshPage()
    {
        RefreshEngine();
        RefreshAirfoil();
        RefreshArmor();
    }

    private void RefreshEngine()
    {
        List<EquipmentAttr> attrList = DataMgrSingleton<EquipmentAttrMgr>.Inst.GetEquipmentList(EquipmentType.engine);
        for (int i = 0; i < attrList.Count; ++i)
        {
            EquipItemModel model;
            // Existing item models are reused by index, and new ones are appended only when the
            // data list is longer than the table. For example, with 3 rows and 5 attrs, rows 0 to
            // 2 are updated and two rows are added.
            if (root.Table.Count >= i + 1)
            {
                model = (EquipItemModel)root.Table.GetItem(i);
            }
            else
            {
                model = new EquipItemModel();
                root.Table.Add(model);
            }
            EquipmentAttr attr = attrList[i];
            RefreshItem(model, attr);
        }
    }

    private void RefreshAirfoil()
    {
        List<EquipmentAttr> attrList = DataMgrSingleton<EquipmentAttrMgr>.Inst.GetEquipmentList(EquipmentType.airfoil);
        for (int i = 0; i < attrList.Count; ++i)
        {
            EquipItemModel model;
            // Uses the same reuse-or-append rule as RefreshEngine, applied to Table2.
            if (root.Table2.Count >= i + 1)
            {
                model = (EquipItemModel)root.Table2.GetItem(i);
            }
            else
            {
                model = new EquipItemModel();
                root.Table2.Add(model);
            }
            EquipmentAttr attr = attrList[i];
            RefreshItem(model, attr);
        }
    }

    private void RefreshArmor()
    {
        List<EquipmentAttr> attrList = DataMgrSingleton<EquipmentAttrMgr>.Inst.GetEquipmentList(EquipmentType.armor);
        for (int i = 0; i < attrList.Count; ++i)
        {
            EquipItemModel model;
            // Uses the same reuse-or-append rule, applied to Table3.
            if (root.Table3.Count >= i + 1)
            {
                model = (EquipItemModel)root.Table3.GetItem(i);
            }
            else
            {
                model = new EquipItemModel();
                root.Table3.Add(model);
            }
            EquipmentAttr attr = attrList[i];
            RefreshItem(model, attr);
        }
    }

    private void RefreshItem(EquipItemModel item, EquipmentAttr attr)
    {
        item.BindEquipmentAttr(attr);
        item.ItemName = LocalizeUtils.GetEquipName(attr.Code);
        item.Price = attr.Cost.CostValue;
        item.ItemSpriteName = UIDataUtils.GetEquipSprite(attr.EType, attr.Id);
        item.PriceType = UIDataUtils.GetCostSprite(attr.Cost.CostType);
        item.IconAngle = UIDataUtils.GetEquipSpriteAngle(attr.EType);
        string cacheString = string.Empty;
        foreach (var paraIter in attr.Attr)
        {
            // Values within 0.0001 of zero count as no effect and produce no line.
            if (paraIter.Value < 0.0001f && paraIter.Value > -0.0001f) continue;
            cacheString += LocalizeUtils.GetPlanePara(paraIter.Key);
            string valueString = string.Empty;
            switch (paraIter.Key)
            {
                // These four types are shown as percentages, so 0.15 becomes "15%". All other
                // types print their raw value.
                case ParameterType.armor:
                    valueString = (paraIter.Value * 100.0f) + "%";
                    break;
                case ParameterType.planeSpeed:
                    valueString = (paraIter.Value * 100.0f) + "%";
                    break;
                case ParameterType.energyRegeneration:
                    valueString = (paraIter.Value * 100.0f) + "%";
                    break;
                case ParameterType.reducedDamage:
                    valueString = (paraIter.Value * 100.0f) + "%";
                    break;
                default:
                    valueString = paraIter.Value.ToString();
                    break;
            }
            // Each line reads name:+value, with the value wrapped in [00ff00]...[-] colour markup,
            // and ends in a newline.
            cacheString += ":[00ff00]+" + valueString + "[-]\n";
        }
        // Trimming removes the newline after the last line. An item whose attributes are all near
        // zero gets an empty string.
        item.EffectAttr = cacheString.Trim(new char[] { '\n' });
        bool owned = EquipmentRecordMgr.Inst.IsOwnedEquipment(attr.Code);
        bool isHighLight = false;
        item.IsOwned = owned;
        // Keeps the shine state from the previous refresh so that a change can be detected at the
        // end of this method.
        bool previousShine = item.Shine;
        if (owned)
        {
            bool isActive = EquipmentRecordMgr.Inst.IsActive(attr.Code);
            if (isActive)
            {
                item.ItemState = LanguageManager.inst.GetValue("Equiped");
                item.ButtonSprite = "Bottom_TAB_Inside2";
                isHighLight = true;
            }
            else if (attr.EType == EquipmentType.airfoil)
            {
                // 翼装上限只有一个,所以在激活状态下不做处理
                item.ItemState = LanguageManager.inst.GetValue("Equiped");
                item.ButtonSprite = "Bottom_TAB_Inside2";
                isHighLight = true;
            }
            else
            {
                // An owned, inactive engine or armor item is labelled "Passed" and is not
                // highlighted.
                item.ItemState = LanguageManager.inst.GetValue("Passed");
                item.ButtonSprite = "Bottom_TAB_Inside2";
            }
            // Owned items, whichever branch set their label, cannot be created and are not locked.
            item.CanCreate = false;
            item.IsLocked = false;
        }
        else
        {
            item.ItemState = string.Empty;
            // Unowned items show no state text. The purchase check chooses between a locked item
            // with no button sprite and a creatable item with the green button.
            bool canPurchase = EquipmentRecordMgr.Inst.IsCanPurchase(attr.Code);
            if (!canPurchase)
            {
                item.IsLocked = true;
                item.CanCreate = false;
                item.ButtonSprite = "None";
            }
            else
            {
                item.IsLocked = false;
                item.CanCreate = true;
                item.ButtonSprite = "H_BTN_Green";
            }
        }
        item.Shine = isHighLight;
        // TweenMsg goes up by one only when an item changes from not shining to shining, so
        // refreshing an item that is already highlighted does not raise it again.
        if (isHighLight && previousShine != isHighLight)
        {
            item.TweenMsg += 1;
        }
    }

    /// <summary>
    /// The first call for a type waits 0.2 seconds and then scrolls that type's focus child into
    /// view. Later calls for the same type skip the wait and only call RestrictWithinBounds.
    /// </summary>
    private IEnumerator FirstFocusItem(EquipmentType eType)
    {
        if (this.firstFocused.Contains(eType) == false)
        {
            // The type is recorded before the wait, so a second call that arrives during those 0.2
            // seconds takes the else branch.
            this.firstFocused.Add(eType);
            yield return new UnityEngine.WaitForSeconds(0.2f);
            if (eType == EquipmentType.engine)
            {
                NguiUtilsExtend.RestrictWithinView_Scroll(this.scrollView, this.engineFocusChild);
            }
            else if (eType == EquipmentType.airfoil)
            {
                NguiUtilsExtend.RestrictWithinView_Scroll(this.scrollView, this.airfoilFocusChild);
            }
            else if (eType == EquipmentType.armor)
            {
                NguiUtilsExtend.RestrictWithinView_Scroll(this.scrollView, this.armorFocusChild);
            }
        }
        else
        {
            this.scrollView.RestrictWithinBounds(false, true, false);
        }
    }

    private void AddListener()
    {
        // Paired with RemoveListener in OnDestroy, so a destroyed page no longer receives
        // "EquipmentUpdate".
        Messenger.AddListener("EquipmentUpdate", OnEquipmentUpdate);
    }

    private void RemoveListener()
    {
        Messenger.RemoveListener("EquipmentUpdate", OnEquipmentUpdate);
    }

    private void OnEquipmentUpdate()
    {
        RefeshPage();
    }
}
