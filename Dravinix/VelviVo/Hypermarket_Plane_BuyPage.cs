/*
 * Confirmation page for buying a single plane. OnBringIn picks the plane id and source page from
 * Param, falling back to the values saved at the last dismiss, and then either fills the view or
 * hides the page. UpdateView reads the plane's config to set the bound currency, price, discount
 * label, image, name, affordability flag and a list of four or five attribute rows. BuyPlane
 * checks ownership, takes either the push-plane or the normal-plane route, and hands the charge to
 * PurchaseWorkflow together with callbacks that record the purchase and hide the page. ShowPlane
 * redirects to a close-up page based on the source page. OnFinishDismiss saves the current ids,
 * clears Param and notifies MainPage.
 */
using System;
using UIBinding;
using XLua;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace VelviVo
{
    using Dravinix;
    public class Hypermarket_Plane_BuyPage : AbstractPage
    {
        /// <summary>
        /// Backing bound values for the public properties below; each property getter and setter
        /// reads or writes exactly one of these.
        /// </summary>
        private readonly UIBinding.Property<string> _privateTitleProperty = new UIBinding.Property<string>();

        private readonly UIBinding.Property<string> _privatePlaneIconProperty = new UIBinding.Property<string>();

        private readonly UIBinding.Property<string> _privatePlaneNameProperty = new UIBinding.Property<string>();

        private readonly UIBinding.Property<string> _privatePriceIconProperty = new UIBinding.Property<string>();

        private readonly UIBinding.Property<string> _privateDiscountProperty = new UIBinding.Property<string>();

        private readonly UIBinding.IntProperty _privatePriceProperty = new UIBinding.IntProperty();

        private readonly UIBinding.BoolProperty _privateIsEnoughProperty = new UIBinding.BoolProperty();

        /// <summary>
        /// Attribute rows: four fixed stats plus at most one extra stat, trimmed to the used count
        /// at the end of UpdateView.
        /// </summary>
        private readonly UIBinding.Collection<VelviVo.PlaneAttributeItem> _privatePlaneAttributeItemList = new UIBinding.Collection<VelviVo.PlaneAttributeItem>();

        /// <summary>
        /// Plane being offered; a value of zero or below makes OnBringIn hide the page instead of
        /// showing it.
        /// </summary>
        private int planeId = 0;

        /// <summary>
        /// Saved in OnFinishDismiss. Param is cleared on dismiss, so this lets a later OnBringIn
        /// without a "planeId" key show the same plane again; it starts at 0, so a first open
        /// without the key hides the page.
        /// </summary>
        private int lastPlaneId = 0;

        /// <summary>
        /// Saved in OnFinishDismiss, and restored by OnBringIn when Param has no "fromBasePage"
        /// key.
        /// </summary>
        private string lastFromBasePage = null;

        /// <summary>
        /// Currency key chosen in UpdateView and reused by BuyPlane, so the charge uses the same
        /// currency the page displayed.
        /// </summary>
        private string costId = null;

        /// <summary>
        /// Source page name; ShowPlane redirects only for "HypermarketPage" and "MainPage".
        /// </summary>
        private string fromBasePage = null;

        /// <summary>
        /// Static XLua hotfix bridges; when one is set, the matching member forwards to it and
        /// skips its C# body.
        /// </summary>
        private static XLua.DelegateBridge _c__Hotfix0_ctor;

        private static XLua.DelegateBridge __Hotfix0_get_Title;

        private static XLua.DelegateBridge __Hotfix0_set_Title;

        private static XLua.DelegateBridge __Hotfix0_get_PlaneIcon;

        private static XLua.DelegateBridge __Hotfix0_set_PlaneIcon;

        private static XLua.DelegateBridge __Hotfix0_get_PlaneName;

        private static XLua.DelegateBridge __Hotfix0_set_PlaneName;

        private static XLua.DelegateBridge __Hotfix0_get_PriceIcon;

        private static XLua.DelegateBridge __Hotfix0_set_PriceIcon;

        private static XLua.DelegateBridge __Hotfix0_get_Discount;

        private static XLua.DelegateBridge __Hotfix0_set_Discount;

        private static XLua.DelegateBridge __Hotfix0_get_Price;

        private static XLua.DelegateBridge __Hotfix0_set_Price;

        private static XLua.DelegateBridge __Hotfix0_get_IsEnough;

        private static XLua.DelegateBridge __Hotfix0_set_IsEnough;

        private static XLua.DelegateBridge __Hotfix0_get_PlaneAttributeItemList;

        private static XLua.DelegateBridge __Hotfix0_OnCreate;

        private static XLua.DelegateBridge __Hotfix0_OnBringIn;

        private static XLua.DelegateBridge __Hotfix0_OnFinishDismiss;

        private static XLua.DelegateBridge __Hotfix0_UpdateView;

        private static XLua.DelegateBridge __Hotfix0_OnTapClose;

        private static XLua.DelegateBridge __Hotfix0_ShowPlane;

        private static XLua.DelegateBridge __Hotfix0_BuyPlane;

        public Hypermarket_Plane_BuyPage()
        {
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp70(this);
            }
        }

        public string Title
        {
            get
            {
                if (__Hotfix0_get_Title != null)
                {
                    return __Hotfix0_get_Title.__Gen_Delegate_Imp59(this);
                }
                return this._privateTitleProperty.GetValue();
            }

            set
            {
                if (__Hotfix0_set_Title != null)
                {
                    __Hotfix0_set_Title.__Gen_Delegate_Imp60(this, value);
                    return;
                }
                this._privateTitleProperty.SetValue(value, false);
            }
        }

        public string PlaneIcon
        {
            get
            {
                if (__Hotfix0_get_PlaneIcon != null)
                {
                    return __Hotfix0_get_PlaneIcon.__Gen_Delegate_Imp59(this);
                }
                return this._privatePlaneIconProperty.GetValue();
            }

            set
            {
                if (__Hotfix0_set_PlaneIcon != null)
                {
                    __Hotfix0_set_PlaneIcon.__Gen_Delegate_Imp60(this, value);
                    return;
                }
                this._privatePlaneIconProperty.SetValue(value, false);
            }
        }

        public string PlaneName
        {
            get
            {
                if (__Hotfix0_get_PlaneName != null)
                {
                    return __Hotfix0_get_PlaneName.__Gen_Delegate_Imp59(this);
                }
                return this._privatePlaneNameProperty.GetValue();
            }

            set
            {
                if (__Hotfix0_set_PlaneName != null)
                {
                    __Hotfix0_set_PlaneName.__Gen_Delegate_Imp60(this, value);
                    return;
                }
                this._privatePlaneNameProperty.SetValue(value, false);
            }
        }

        public string PriceIcon
        {
            get
            {
                if (__Hotfix0_get_PriceIcon != null)
                {
                    return __Hotfix0_get_PriceIcon.__Gen_Delegate_Imp59(this);
                }
                return this._privatePriceIconProperty.GetValue();
            }

            set
            {
                if (__Hotfix0_set_PriceIcon != null)
                {
                    __Hotfix0_set_PriceIcon.__Gen_Delegate_Imp60(this, value);
                    return;
                }
                this._privatePriceIconProperty.SetValue(value, false);
            }
        }

        public string Discount
        {
            get
            {
                if (__Hotfix0_get_Discount != null)
                {
                    return __Hotfix0_get_Discount.__Gen_Delegate_Imp59(this);
                }
                return this._privateDiscountProperty.GetValue();
            }

            set
            {
                if (__Hotfix0_set_Discount != null)
                {
                    __Hotfix0_set_Discount.__Gen_Delegate_Imp60(this, value);
                    return;
                }
                this._privateDiscountProperty.SetValue(value, false);
            }
        }

        /// <summary>
        /// Amount actually charged; a "price" entry in Param overrides the configured cost.
        /// </summary>
        public int Price
        {
            get
            {
                if (__Hotfix0_get_Price != null)
                {
                    return __Hotfix0_get_Price.__Gen_Delegate_Imp57(this);
                }
                return this._privatePriceProperty.GetValue();
            }

            set
            {
                if (__Hotfix0_set_Price != null)
                {
                    __Hotfix0_set_Price.__Gen_Delegate_Imp58(this, value);
                    return;
                }
                this._privatePriceProperty.SetValue(value, false);
            }
        }

        /// <summary>
        /// Whether the player holds enough of costId to pay Price; it is only recomputed when
        /// UpdateView runs.
        /// </summary>
        public bool IsEnough
        {
            get
            {
                if (__Hotfix0_get_IsEnough != null)
                {
                    return __Hotfix0_get_IsEnough.__Gen_Delegate_Imp67(this);
                }
                return this._privateIsEnoughProperty.GetValue();
            }

            set
            {
                if (__Hotfix0_set_IsEnough != null)
                {
                    __Hotfix0_set_IsEnough.__Gen_Delegate_Imp76(this, value);
                    return;
                }
                this._privateIsEnoughProperty.SetValue(value, false);
            }
        }

        public UIBinding.Collection<VelviVo.PlaneAttributeItem> PlaneAttributeItemList
        {
            get
            {
                if (__Hotfix0_get_PlaneAttributeItemList != null)
                {
                    return __Hotfix0_get_PlaneAttributeItemList.__Gen_Delegate_Imp280(this);
                }
                return this._privatePlaneAttributeItemList;
            }
        }

        public RectTransform buyBtn = null;

        public override void OnCreate()
        {
            if (__Hotfix0_OnCreate != null)
            {
                __Hotfix0_OnCreate.__Gen_Delegate_Imp70(this);
                return;
            }
            this.Title = LanguageManager.GetValue("BuyPlane");
        }

        public override void OnBringIn()
        {
            if (__Hotfix0_OnBringIn != null)
            {
                __Hotfix0_OnBringIn.__Gen_Delegate_Imp70(this);
                return;
            }
            // Values are cast directly, so a key that is present with a value of the wrong type
            // throws InvalidCastException.
            this.fromBasePage = this.Param.ContainsKey("fromBasePage") ? (string)this.Param["fromBasePage"] : this.lastFromBasePage;
            this.planeId = this.Param.ContainsKey("planeId") ? (int)this.Param["planeId"] : this.lastPlaneId;
            // Covers both a missing id with no saved id (0) and any non-positive id passed in.
            if (this.planeId > 0)
            {
                this.UpdateView();
            }
            else
            {
                this.Hide();
            }
        }

        public override void OnFinishDismiss()
        {
            if (__Hotfix0_OnFinishDismiss != null)
            {
                __Hotfix0_OnFinishDismiss.__Gen_Delegate_Imp70(this);
                return;
            }
            // Saves the ids before Param is cleared below, so that the next bring-in can restore
            // them.
            this.lastPlaneId = this.planeId;
            this.lastFromBasePage = this.fromBasePage;
            this.Param.Clear();
            if (PageMgr.IsPageActice("MainPage"))
            {
                VelviVo.MainPage mainPage = PageMgr.GetPage("MainPage") as VelviVo.MainPage;
                mainPage.WelcomeNewPlane();
            }
            base.OnFinishDismiss();
        }

        private void UpdateView()
        {
            if (__Hotfix0_UpdateView != null)
            {
                __Hotfix0_UpdateView.__Gen_Delegate_Imp70(this);
                return;
            }
            // Config row for the plane; its Price, Scale and cost type drive everything below.
            Dravinix.PlaneEtcInfo planeEtcInfo = Dravinix.CfgDataCollection.GetPlaneEtcInfoCfgData().GetPlaneEtcInfo(this.planeId);
            // A "costId" in Param overrides the configured currency; concatenating string.Empty
            // turns the configured CostType into a string, and a null one into an empty string.
            this.costId = this.Param.ContainsKey("costId") ? (string)this.Param["costId"] : planeEtcInfo.Price.CostType + string.Empty;
            this.PriceIcon = UIDataUtils.GetResIcon(this.costId);
            // oriPrice starts as the configured cost in the configured currency, and is used only
            // as a reference to detect a discount.
            int oriPrice = planeEtcInfo.Price.CostValue;
            this.Price = this.Param.ContainsKey("price") ? (int)this.Param["price"] : oriPrice;
            // When the config prices the plane in gold but the page charges diamond, the gold
            // amount is converted to its diamond cost so both sides of the comparison use one
            // currency. Example: config 1000 gold, costId "diamond": oriPrice becomes the diamond
            // cost of 1000 gold.
            oriPrice = planeEtcInfo.Price.CostType == Dravinix.CostType.gold.ToString() && this.costId == "diamond" ? Dravinix.ResHelper.CalcBuyResNeedDiamond("gold", oriPrice) : oriPrice;
            // The label is shown only when the charged Price is strictly below the reference; an
            // equal or higher price gives an empty string.
            this.Discount = this.Price < oriPrice ? Dravinix.LocalizeUtils.GetDiscount(planeEtcInfo.Scale) : string.Empty;
            // The plane image uses the default coat's texture for this plane.
            this.PlaneIcon = UIDataUtils.GetPlaneTexture(Dravinix.CfgDataCollection.GetCoatCfgData().GetDefaultCoat(this.planeId));
            this.PlaneName = Dravinix.LocalizeUtils.GetPlaneName(this.planeId);
            this.IsEnough = Dravinix.ResHelper.IsResEnough(this.costId, this.Price, false);
            PlaneParameter planeParameter = Dravinix.CfgDataCollection.GetPlaneParameterCfgData().GetPlaneParameter(this.planeId);
            Dravinix.PlaneCommonAttrCfgData planeCommonAttrCfgData = Dravinix.CfgDataCollection.GetPlaneCommonAttrCfgData();
            // i is shared by both loops below: it is 4 after the fixed rows, becomes 5 if an extra
            // row is added, and finally acts as the row count for trimming.
            int i = 0;
            // The fixed rows, in display order.
            List<Dravinix.ParameterType> paraTypeList = new List<Dravinix.ParameterType>{Dravinix.ParameterType.agility, Dravinix.ParameterType.armor, Dravinix.ParameterType.missileDamage, Dravinix.ParameterType.cannonDamage};
            int length1 = paraTypeList.Count;
            while (i< length1)
            {
                PlaneAttributeItem planeAttributeItem = UIBinding.UIBindingHelper.GetItem<VelviVo.PlaneAttributeItem>(i, this.PlaneAttributeItemList);
                Dravinix.ParameterType paraType = paraTypeList[i];
                planeAttributeItem.AttrName = Dravinix.LocalizeUtils.GetPlanePara(paraType);
                // Only agility is shifted down by AGILITY_DISPLAY_OFFSET before display; every
                // other stat uses an offset of 0.
                float offset = paraType == Dravinix.ParameterType.agility ? UIDataUtils.AGILITY_DISPLAY_OFFSET : 0f;
                float value = planeParameter.GetCombineAttr(paraType, planeCommonAttrCfgData) - offset;
                // Cannon damage is formatted with FormatFloat_D2, and the other three stats with
                // FormatFloat_D1.
                planeAttributeItem.AttrValue = paraType == ParameterType.cannonDamage ? Dravinix.UIDataUtils.FormatFloat_D2(value) : Dravinix.UIDataUtils.FormatFloat_D1(value);
                i++;
            }
            // Candidates in priority order: the first one whose offset is not roughly zero becomes
            // the single extra row, and every later candidate is ignored.
            Dravinix.ParameterType[] possibleParaList = new Dravinix.ParameterType[11]{Dravinix.ParameterType.missileLockSpeed, Dravinix.ParameterType.missileLockRange, Dravinix.ParameterType.reducedDamage, Dravinix.ParameterType.missileTraceAngle, Dravinix.ParameterType.reloadMissileTime, Dravinix.ParameterType.criticalStrike, Dravinix.ParameterType.cannonOverheatThreshold, Dravinix.ParameterType.energyRegeneration, Dravinix.ParameterType.planeSpeed, Dravinix.ParameterType.cannonCoolingTime, Dravinix.ParameterType.cannonPrecision};
            Dravinix.ParameterType shownParaType = Dravinix.ParameterType.none;
            Dravinix.ParameterType[] arr_possibleParaList = possibleParaList;
            int length2 = arr_possibleParaList.Length;
            int j = 0;
            while(j<length2)
            {
                Dravinix.ParameterType possibleParaType = arr_possibleParaList[j];
                float offsetValue = planeParameter.GetOffsetAttrOrDefault(possibleParaType);
                // Mathf.Approximately treats tiny float noise as zero, so such a stat does not
                // count as having an offset.
                if (!Mathf.Approximately(offsetValue, 0f))
                {
                    shownParaType = possibleParaType;
                    break;
                }
                j++;
            }
            // When no candidate has an offset, no fifth row is added and i stays 4.
            if (shownParaType != Dravinix.ParameterType.none)
            {
                // The post-increment fills row 4, then raises i to 5 so the trim below keeps that
                // row.
                VelviVo.PlaneAttributeItem planeAttributeItem = UIBindingHelper.GetItem<VelviVo.PlaneAttributeItem>(i++, this.PlaneAttributeItemList);
                planeAttributeItem.AttrName = Dravinix.LocalizeUtils.GetPlanePara(shownParaType);
                float value = planeParameter.GetOffsetAttrOrDefault(shownParaType);
                // The cooling-time offset has its sign flipped before formatting; for example, an
                // offset of -0.5 is passed on as 0.5.
                if (shownParaType == Dravinix.ParameterType.cannonCoolingTime)
                {
                    value = -value;
                }

                planeAttributeItem.AttrValue = Dravinix.CfgDataCollection.GetPlaneBasePropertyCfgData().FormatNormalAddStr(shownParaType, value);
            }
            // Passes the final row count, 4 or 5, so that rows beyond it, such as a fifth row left
            // over from a previously shown plane, are removed.
            PageHepler.RemoveMoreoutItem(i, this.PlaneAttributeItemList);
        }

        public void OnTapClose()
        {
            if (__Hotfix0_OnTapClose != null)
            {
                __Hotfix0_OnTapClose.__Gen_Delegate_Imp70(this);
                return;
            }
            this.Hide();
        }

        public void ShowPlane()
        {
            if (__Hotfix0_ShowPlane != null)
            {
                __Hotfix0_ShowPlane.__Gen_Delegate_Imp70(this);
                return;
            }
            // Any other source page value skips the redirect and only hides the page.
            if (this.fromBasePage == "HypermarketPage")
            {
                // Passes this page's name and the plane id to the close-up page.
                PageHepler.RedircetToBasePage("CloseUpPage", "HypermarketPage", null, "Hypermarket_PlanePage", base.PageName, PageParam.Hash("planeId", this.planeId));
            }
            else if (this.fromBasePage == "MainPage")
            {
                PageHepler.RedircetToBasePage("CloseUpPage", "MainPage", null, null, base.PageName, PageParam.Hash("planeId", this.planeId));
            }
            this.Hide();
        }

        public void BuyPlane()
        {
            if (__Hotfix0_BuyPlane != null)
            {
                __Hotfix0_BuyPlane.__Gen_Delegate_Imp70(this);
                return;
            }
            // A plane that is already owned shows a warning tip and never reaches a purchase.
            if (Dravinix.ProfileMgr.PlaneProfile.ContainsPlane(this.planeId))
            {
                MonoSingleton<TipsMar>.Inst.Create("AlreadyOwnedPlane", TipsType.Warning);
                return;
            }
            if (Dravinix.CfgDataCollection.GetPlaneEtcInfoCfgData().IsPushPlane(this.planeId))
            {
                // Push status is refreshed first so that the status read on the next line is
                // current.
                Dravinix.ProfileMgr.PushPlaneProfile.RefreshPushPlane();

                int pushStatus = Dravinix.ProfileMgr.PushPlaneProfile.GetPlanePushStatus(this.planeId);

                // Status 3 proceeds unless the plane state is already Owner; status 1 proceeds
                // directly.
                if (pushStatus == 3)
                {
                    var state = Dravinix.ProfileMgr.PlaneProfile.GetPlaneState(planeId);
                    if (state == PlaneState.Owner)
                    {
                        Dravinix.Debugger.Log("该飞机已拥有");
                        return;
                    }
                }
                else if (pushStatus != 1 && pushStatus != 3)
                {
                    // Any status other than 1 or 3 stops here with only a debug log and no tip for
                    // the player.
                    Dravinix.Debugger.Log("该飞机已在本轮推送购买，或不在推送列表");
                    return;
                }
                // Charges costId and Price as set by the last UpdateView; the first callback
                // records the push-plane purchase and the second hides the page.
                Singleton<PurchaseWorkflow>.Inst.StartPurchase(this.costId, this.Price, "购买飞机", () =>
                {
                    // planeId is a field read through this, so the callback uses its value at the
                    // time it runs, not at the time of the tap.
                    Dravinix.ProfileMgr.PushPlaneProfile.PurchasePushPlane(planeId);
                }, () =>
                {
                    this.Hide();
                });
            }
            else
            {
                // While the tutorial is running, the hangar guider is told about the click before
                // the purchase starts.
                if (MonoSingletonAC<Dravinix.TutorialMgr>.Inst.IsWork)
                {
                    MonoSingletonAC<Dravinix.HangarGuider>.Inst.OnActiveUIObjClick();
                }
                Singleton<PurchaseWorkflow>.Inst.StartPurchase(costId, Price, "购买飞机", new System.Action(() =>
                {
                    // The normal route records the purchase through PurchaseNormalPlane instead of
                    // the push-plane profile.
                    Dravinix.ProfileMgr.PlaneProfile.PurchaseNormalPlane(planeId);
                }), new System.Action(() =>
                {
                    this.Hide();
                }));
            }

        }
    }
}
