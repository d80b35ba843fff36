/*
 * A pop-up page shown when the player lacks a resource. OnBringIn reads the missing resource id
 * and amount, success and fail callbacks and an analytics detail string from Param. Any id other
 * than "diamond", "darkCrystal" or "coinF" gets an offer to buy the shortfall with diamonds, while
 * those three get a shop view. Refresh fills the bound title, icon and text for the chosen case.
 * The use-diamond tap spends diamonds and runs the success callback, or switches to the shop view
 * if diamonds fall short. The shop and close taps run the fail callback at most once.
 */
using System;
using GA;
using UnityEngine;

namespace VelviVo
{
    using Dravinix;
    /// <summary>
    /// 资源不够激活页
    /// </summary>
    public class PopPage_NeedMoreMoney : AbstractPage
    {
        private readonly UIBinding.Property<string> _privateTitleProperty;

        public string Title
        {
            get
            {
                return _privateTitleProperty.GetValue();
            }
            set
            {
                _privateTitleProperty.SetValue(value);
            }
        }

        private readonly UIBinding.BoolProperty _privateUseDiamondProperty;

        public bool UseDiamond
        {
            get
            {
                return _privateUseDiamondProperty.GetValue();
            }
            set
            {
                _privateUseDiamondProperty.SetValue(value);
            }
        }

        private readonly UIBinding.IntProperty _privateNeedDiamondProperty;

        public int NeedDiamond
        {
            get
            {
                return _privateNeedDiamondProperty.GetValue();
            }
            set
            {
                _privateNeedDiamondProperty.SetValue(value);
            }
        }

        private readonly UIBinding.ColorProperty _privateNeedDiamondColorProperty;

        public Color NeedDiamondColor
        {
            get
            {
                return _privateNeedDiamondColorProperty.GetValue();
            }
            set
            {
                _privateNeedDiamondColorProperty.SetValue(value);
            }
        }

        private readonly UIBinding.Property<string> _privateWarnProperty;

        public string Warn
        {
            get
            {
                return _privateWarnProperty.GetValue();
            }
            set
            {
                _privateWarnProperty.SetValue(value);
            }
        }

        private readonly UIBinding.Property<string> _privateMissingCostIconProperty;

        public string MissingCostIcon
        {
            get
            {
                return _privateMissingCostIconProperty.GetValue();
            }
            set
            {
                _privateMissingCostIconProperty.SetValue(value);
            }
        }

        private readonly UIBinding.Property<string> _privateMoreTipProperty;

        public string MoreTip
        {
            get
            {
                return _privateMoreTipProperty.GetValue();
            }
            set
            {
                _privateMoreTipProperty.SetValue(value);
            }
        }

        private readonly UIBinding.Vector3Property _privateMissingIconScaleProperty;

        public Vector3 MissingIconScale
        {
            get
            {
                return _privateMissingIconScaleProperty.GetValue();
            }
            set
            {
                _privateMissingIconScaleProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Run after diamonds pay for the shortfall; it is cleared after every use-diamond tap,
        /// paid or not.
        /// </summary>
        private Action onPurchaseSuccess;
        /// <summary>
        /// Run at most once, by the shop or close tap, and then cleared.
        /// </summary>
        private Action onTryDiamondFail;
        private string missingResId;
        private int missingResAmt;
        private string detail;

        public PopPage_NeedMoreMoney() : base()
        {
            this._privateTitleProperty = new UIBinding.Property<string>();
            this._privateUseDiamondProperty = new UIBinding.BoolProperty();
            this._privateNeedDiamondProperty = new UIBinding.IntProperty();
            this._privateNeedDiamondColorProperty = new UIBinding.ColorProperty();
            this._privateWarnProperty = new UIBinding.Property<string>();
            this._privateMissingCostIconProperty = new UIBinding.Property<string>();
            this._privateMoreTipProperty = new UIBinding.Property<string>();
            this._privateMissingIconScaleProperty = new UIBinding.Vector3Property();
        }

        public override void OnCreate()
        {
            
        }

        public override void OnBringIn()
        {
            onPurchaseSuccess = Param.ContainsKey("handle") ? (Action)Param["handle"] : null;
            onTryDiamondFail = Param.ContainsKey("failHandle") ? (Action)Param["failHandle"] : null;
            detail = Param.ContainsKey("detail") ? (string)Param["detail"] : string.Empty;
            // Adding string.Empty turns whatever object is stored into a string; an absent key
            // leaves null.
            missingResId = Param.ContainsKey("missingResId") ? Param["missingResId"] + string.Empty : null;
            missingResAmt = Param.ContainsKey("missingResAmt") ? (int)Param["missingResAmt"] : 0;
            
            // An absent or empty id logs an error and hides the page without calling Refresh.
            if (!string.IsNullOrEmpty(missingResId))
            {
                // These three ids get the shop view; any other id, such as "gold", gets the
                // diamond exchange view.
                if (missingResId == "diamond" || missingResId == "darkCrystal"|| missingResId == "coinF")
                {
                    UseDiamond = false;
                }
                else
                {
                    UseDiamond = true;
                }
                
                Refresh();
            }
            else
            {
                Debug.LogError("缺失资源为空，请检查");
                Hide();
            }
        }

        void Refresh()
        {
            if (UseDiamond)
            {
                Title = LanguageManager.GetValue("NotEnoughResource");
                // The shortfall comes from ResHelper given the required amount; the warning text
                // and diamond price use it rather than missingResAmt itself.
                var missAmount = ResHelper.GetMissingAmount(missingResId, missingResAmt);
                Warn = LanguageManager.GetValue("BuyMiss", missAmount, LocalizeUtils.GetResNameByResId(missingResId));
                NeedDiamond = ResHelper.CalcBuyResNeedDiamond(missingResId, missAmount);
                // The price shows red only when the diamonds held are below NeedDiamond; an equal
                // amount stays white.
                NeedDiamondColor = ResHelper.GetResAmount("diamond") >= NeedDiamond
                    ? Color.white
                    : UIDataUtils.RED_TXT_COLOR;
                // Gold uses a fixed pile icon drawn at 0.8 scale; other resources take their
                // normal icon at full size.
                if (missingResId == "gold")
                {
                    MissingCostIcon = "Gold_pile";
                    MissingIconScale = new Vector3(0.8f, 0.8f, 0.8f);
                }
                else
                {
                    MissingCostIcon = UIDataUtils.GetResIcon(missingResId);
                    MissingIconScale = Vector3.one;
                }
            
            }
            else if (missingResId == "darkCrystal")
            {
                Title = LanguageManager.GetValue("NotEnoughResource");
                MissingCostIcon = UIDataUtils.GetResIcon("darkCrystal");
                MissingIconScale = Vector3.one;
                MoreTip = LanguageManager.GetValue("MoreResource", LocalizeUtils.GetRewardName(missingResId));
            }
            else if (missingResId == "coinF")
            {
                Title = LanguageManager.GetValue("NotEnoughCoinF");
                MissingCostIcon = "IAP_700";
                MissingIconScale = Vector3.one;
                MoreTip = LanguageManager.GetValue("MoreResource", LocalizeUtils.GetRewardName("coinF"));
            }
            else
            {
                // Covers "diamond" and any other id whose diamond purchase fell short; for example
                // "gold" with too few diamonds ends here with the NotEnoughDiamond title and the
                // IAP_100 icon.
                Title = LanguageManager.GetValue("NotEnoughDiamond");
                MissingCostIcon = "IAP_100";
                MissingIconScale = Vector3.one;
                MoreTip = LanguageManager.GetValue("MoreResource", LocalizeUtils.GetRewardName("diamond"));
            }
        }
        
        public override void OnFinishDismiss()
        {
            // Clearing Param before the base call means the next OnBringIn sees absent keys and
            // falls back to null, empty or zero rather than stale callbacks.
            Param.Clear();
            base.OnFinishDismiss();
        }

        /// <summary>
        /// The fail callback runs before the redirect; the target page depends on the missing id,
        /// with 1012 for every id other than darkCrystal and coinF.
        /// </summary>
        void OnTapShop()
        {
            if (onTryDiamondFail != null)
            {
                onTryDiamondFail();
                onTryDiamondFail = null;
            }

            if (missingResId == "darkCrystal")
            {
                PageHepler.RedircetToPage(1018);
            }
            else if (missingResId == "coinF")
            {
                PageHepler.RedircetToPage(1019);
                // If the hypermarket page is shown after the redirect, its give button handler is
                // called with 3.
                var shopPage = PageMgr.GetPage(nameof(HypermarketPage)) as HypermarketPage;
                if (shopPage != null && shopPage.Shown)
                {
                    shopPage.StandardModel.OnTapGiveBtn(new object[]{3});
                }
            }
            else
            {
                PageHepler.RedircetToPage(1012);
            }
        }

        void OnTapUseDiamond()
        {
            if (ResHelper.IsResEnough("diamond", NeedDiamond))
            {
                ResHelper.SubResAmount("diamond", NeedDiamond);
                // Analytics are recorded only when a success callback exists.
                if (onPurchaseSuccess != null)
                {
                    onPurchaseSuccess();
                    GameAnalysis.NeedMoreMoneyRecord(detail+ "-兑换不足"+GAHelper.GetItemNamebyResId(missingResId));
                }
                Hide();
            }
            else
            {
                // On a shortage the page stays open and switches to the shop view for the same
                // resource.
                UseDiamond = false;
                Refresh();
            }
            onPurchaseSuccess = null;
        }

        public void OnTapClose()
        {
            if (onTryDiamondFail != null)
            {
                onTryDiamondFail();
                onTryDiamondFail = null;
            }
            Hide();
        }
    }
}
