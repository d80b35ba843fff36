/*
 * Holds the display state of one resource entry in a UI item: an icon, an amount, an icon scale
 * and an active flag, each in a UIBinding property, all driven by the resType key string. Init
 * must run first, because it sets resType, which Refresh, OnTapMore and CallBubble all read.
 * Refresh then pulls the current amount. OnTapMore opens the hypermarket page at the tab chosen by
 * resType, and CallBubble shows a localized tip bubble. Every member first checks a static
 * DelegateBridge, and when that bridge is non-null it forwards the call and skips the C# body.
 */
using System;
using System.Collections.Generic;
using XLua;
using UIBinding;

namespace VelviVo
{
    using Dravinix;
    /// <summary>
    /// Marked for xLua so that Lua code can create and use these contexts.
    /// </summary>
    [LuaCallCSharp]
    public class ResContext : ItemContext
    {
        /// <summary>
        /// Field initializers run before base(), so the property stores exist even when the bridge
        /// returns early.
        /// </summary>
        public ResContext() : base()
        {
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp70(this);
                return;
            }
        }
        /// <summary>
        /// resType is the key that every method below switches on. fromBasePage and inHypermarket
        /// only affect how OnTapMore navigates.
        /// </summary>
        public string resType;
        public string fromBasePage;
        public bool inHypermarket;
        /// <summary>
        /// Readonly stores behind the four bindable properties; only the values inside them change.
        /// </summary>
        private readonly Property<string> _privateResIconProperty = new Property<string>();
        private readonly IntProperty _privateResValProperty = new IntProperty();
        private readonly Vector3Property _privateIconScaleProperty = new Vector3Property();
        private readonly BoolProperty _privateActiveProperty = new BoolProperty();
        public string ResIcon
        {
            get
            {
                if (__Hotfix0_get_ResIcon != null)
                {
                    return __Hotfix0_get_ResIcon.__Gen_Delegate_Imp59(this);
                }
                else
                    return this._privateResIconProperty.GetValue();
            }
            set
            {
                if (__Hotfix0_set_ResIcon != null)
                {
                    __Hotfix0_set_ResIcon.__Gen_Delegate_Imp60(this, value);
                    return;
                }
                this._privateResIconProperty.SetValue(value, false);
            }
        }
        public int ResVal
        {
            get
            {
                if (__Hotfix0_get_ResVal != null)
                {
                    return __Hotfix0_get_ResVal.__Gen_Delegate_Imp57(this);
                }
                else
                    return this._privateResValProperty.GetValue();
            }
            set
            {
                if (__Hotfix0_set_ResVal != null)
                {
                    __Hotfix0_set_ResVal.__Gen_Delegate_Imp58(this, value);
                    return;
                }
                this._privateResValProperty.SetValue(value, false);
            }
        }
        public UnityEngine.Vector3 IconScale
        {
            get
            {
                if (__Hotfix0_get_IconScale != null)
                {
                    // The bridge's Vector3 result is returned instead of the stored scale.
                    return __Hotfix0_get_IconScale.__Gen_Delegate_Imp118(this);
                }
                else
                    return this._privateIconScaleProperty.GetValue();
            }
            set
            {
                if (__Hotfix0_set_IconScale != null)
                {
                    __Hotfix0_set_IconScale.__Gen_Delegate_Imp185(this, value);
                    return;
                }
                // Init writes this setter, so the default scale goes through any bridge set here.
                this._privateIconScaleProperty.SetValue(value, false);
            }
        }
        public bool Active
        {
            get
            {
                if (__Hotfix0_get_Active != null)
                {
                    return __Hotfix0_get_Active.__Gen_Delegate_Imp67(this);
                }
                else
                    return this._privateActiveProperty.GetValue();
            }
            set
            {
                if (__Hotfix0_set_Active != null)
                {
                    __Hotfix0_set_Active.__Gen_Delegate_Imp76(this, value);
                    return;
                }
                this._privateActiveProperty.SetValue(value, false);
            }
        }
        /// <summary>
        /// Moves to the hypermarket's tab for this resource. For coinF it then also triggers the
        /// page's give button with argument 3, if the page is up.
        /// </summary>
        public void OnTapMore()
        {
            if (__Hotfix0_OnTapMore != null)
            {
                __Hotfix0_OnTapMore.__Gen_Delegate_Imp70(this);
                return;
            }
            // Tab index by resType: diamond gives 0, coinF gives 7, and any other value gives 6,
            // including gold and a null resType.
            int page = 0;
            if (resType == "diamond")
            {
                page = 0;
            }
            else if (resType == "coinF")
            {
                page = 7;
            }
            else
            {
                page = 6;
            }
            // Inside the hypermarket, the target is the page number 1012 plus the tab, so coinF
            // gives 1019 and gold gives 1018. Outside it, the redirect passes the tab as the Index
            // parameter instead.
            if (inHypermarket)
            {
                PageHepler.RedircetToPage(1012 + page);
            }
            else
            {
                // An empty or null fromBasePage becomes "MainPage". The result is written back to
                // the field, so later calls reuse it.
                fromBasePage = string.IsNullOrEmpty(fromBasePage) ? "MainPage" : fromBasePage;
                PageHepler.RedircetToBasePage("HypermarketPage", fromBasePage, null, null, null, PageParam.Hash("Index", page));
            }

            // This runs after the redirect. OnTapGiveBtn is called only when GetPage returns a
            // HypermarketPage whose Shown is true at this point, and otherwise nothing more
            // happens.
            if (resType == "coinF")
            {
                var hypermarket = PageMgr.GetPage("HypermarketPage", null, false, null) as HypermarketPage;
                if (hypermarket != null && hypermarket.Shown)
                {
                    hypermarket.StandardModel.OnTapGiveBtn(3);
                }
            }
        }
        /// <summary>
        /// Maps resType to a pair of localization keys and shows a GeneralBubble below the item.
        /// </summary>
        public void CallBubble()
        {
            if (__Hotfix0_CallBubble != null)
            {
                __Hotfix0_CallBubble.__Gen_Delegate_Imp70(this);
                return;
            }
            string titleId = string.Empty;
            string msgId = string.Empty;
            // Every type uses the (0, -15) body offset except diamond, which shifts to (-150,
            // -15).
            UnityEngine.Vector2 offset = new UnityEngine.Vector2(0, -15);
            // Only the eight listed types set keys. Any other value, or a null resType, leaves
            // titleId empty.
            switch (resType)
            {
                case "gold":
                    titleId = "TapTipGoldTitle";
                    msgId = "TapTipGold";
                    break;
                case "diamond":
                    titleId = "TapTipDiamondTitle";
                    msgId = "TapTipDiamond";
                    offset = new UnityEngine.Vector2(-150, -15);
                    break;
                case "keyC":
                    titleId = "keyC";
                    msgId = "TapTipKeyC";
                    break;
                case "powerShard":
                    titleId = "EnergyShard";
                    msgId = "TapTipEnegryShard";
                    break;
                case "powerFragment":
                    titleId = "EnergyFragment";
                    msgId = "TapTipEnegryFragment";
                    break;
                case "powerCrystal":
                    titleId = "EnergyCrystal";
                    msgId = "TapTipEnergyCrystal";
                    break;
                case "darkCrystal":
                    titleId = "DarkEnergyCrystal";
                    msgId = "TapTipDarkEnergyCrystal";
                    break;
                case "coinF":
                    titleId = "TapTipCoinFTitle";
                    msgId = "TapTipCoinF";
                    break;
            }
            // An empty titleId means no bubble is shown, so unknown resource types are silently
            // ignored.
            if (!string.IsNullOrEmpty(titleId))
            {
                BubbleManager.Inst.Show("GeneralBubble", BubbleDirection.Bottom, PageParam.Hash(new object[]{
                    "title", LanguageManager.GetValue(titleId), "msg", LanguageManager.GetValue(msgId),
                    "bodyOffset", offset
                }));
            }
        }
        
        /// <summary>
        /// Takes the amount from ResHelper for the current resType. It must follow Init, or resType
        /// is still unset.
        /// </summary>
        public void Refresh()
        {
            if (__Hotfix0_Refresh != null)
            {
                __Hotfix0_Refresh.__Gen_Delegate_Imp70(this);
                return;
            }
            ResVal = ResHelper.GetResAmount(resType);
        }
        /// <summary>
        /// Sets the type and its icon, and optionally the default icon scale. Init does not load
        /// the amount; call Refresh for that.
        /// </summary>
        public void Init(string t, bool useDefaultScale = true)
        {
            if (__Hotfix0_Init != null)
            {
                __Hotfix0_Init.__Gen_Delegate_Imp107(this, t, useDefaultScale);
                return;
            }
            resType = t;
            ResIcon = UIDataUtils.GetResIcon(resType);
            // gold, diamond and coinF get scale 1, keyC gets 0.4, and every other type gets 0.35.
            // With useDefaultScale false, IconScale keeps whatever it already held.
            if (useDefaultScale)
            {
                if (t == "gold" || t == "diamond" || t == "coinF")
                {
                    IconScale = UnityEngine.Vector3.one;
                }
                else if (t == "keyC")
                {
                    IconScale = new UnityEngine.Vector3(0.4f, 0.4f, 0.4f);
                }
                else
                {
                    IconScale = new UnityEngine.Vector3(0.35f, 0.35f, 0.35f);
                }
            }
        }
        private static Dictionary<string, int> fgl =null;
		/// <summary>
		/// Static bridges shared by all instances. None is assigned in this class, and while a
		/// bridge is null its member runs the C# body.
		/// </summary>
		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_get_ResIcon;
		private static DelegateBridge __Hotfix0_set_ResIcon;
		private static DelegateBridge __Hotfix0_get_ResVal;
		private static DelegateBridge __Hotfix0_set_ResVal;
		private static DelegateBridge __Hotfix0_get_IconScale;
		private static DelegateBridge __Hotfix0_set_IconScale;
		private static DelegateBridge __Hotfix0_get_Active;
		private static DelegateBridge __Hotfix0_set_Active;
		private static DelegateBridge __Hotfix0_OnTapMore;
		private static DelegateBridge __Hotfix0_CallBubble;
		private static DelegateBridge __Hotfix0_Refresh;
		private static DelegateBridge __Hotfix0_Init;
    }
}
