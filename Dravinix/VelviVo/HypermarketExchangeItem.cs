/*
 * Holds one data-bound row of a resource exchange store: the resource paid, the resource received,
 * the chosen amount and the resulting price. Each public property reads and writes a binding
 * property object, so bound UI follows every change. Add and Reduce step ExchangeAmount by Reward
 * within MinAmt and MaxAmt. Once AddValueChangeListener has subscribed, each non-forced change of
 * ExchangeAmount runs OnExchangeAmountChanged, which re-clamps the amount, sets IsMin and IsMax,
 * recomputes Price from basePrice and asks ResHelper whether fromResId covers it. Click opens a
 * pop page that receives this item itself.
 */
using DG.Tweening;
using UIBinding;
using UnityEngine;
using UnityEngine.UI;
using Dravinix;
using XLua;

namespace VelviVo
{
    [CSharpCallLua]
    public class HypermarketExchangeItem : UIBinding.ItemContext
    {
        public int exchangeId; // 兑换表ID
        public string fromResId; // 付出的资源ID
        public string toResId;
        /// <summary>
        /// Set by the page: for powerFragment it is the cost of one Reward-sized bundle, otherwise
        /// the cost of a single unit, and OnExchangeAmountChanged multiplies it accordingly.
        /// </summary>
        public int basePrice; // 基础价格(fromRes/toRes)

        /// <summary>
        /// Guards the ExchangeAmount subscription so that repeated AddValueChangeListener calls,
        /// one per list refresh, attach the handler only once.
        /// </summary>
        bool isRegisted = false;

        #region uibinding_property
        readonly BoolProperty _privateTopIconActiveProperty = new BoolProperty();
        public bool TopIconActive
        {
            get { return _privateTopIconActiveProperty.GetValue(); }
            set { _privateTopIconActiveProperty.SetValue(value); }
        }
        readonly BoolProperty _privateTitleActiveProperty = new BoolProperty();
        public bool TitleActive
        {
            get { return _privateTitleActiveProperty.GetValue(); }
            set { _privateTitleActiveProperty.SetValue(value); }
        }
        readonly Property<string> _privateTitleProperty = new Property<string>();
        public string Title
        {
            get { return _privateTitleProperty.GetValue(); }
            set { _privateTitleProperty.SetValue(value); }
        }
        readonly Property<string> _privateRewardIconProperty = new Property<string>();
        public string RewardIcon
        {
            get { return _privateRewardIconProperty.GetValue(); }
            set { _privateRewardIconProperty.SetValue(value); }
        }
        /// <summary>
        /// Units received per bundle, also used as the step size of Add and Reduce and of the edge
        /// checks in OnExchangeAmountChanged.
        /// </summary>
        readonly IntProperty _privateRewardProperty = new IntProperty();
        public int Reward
        {
            get { return _privateRewardProperty.GetValue(); }
            set { _privateRewardProperty.SetValue(value); }
        }
        readonly Property<string> _privateExchangeIconProperty = new Property<string>();
        public string ExchangeIcon
        {
            get { return _privateExchangeIconProperty.GetValue(); }
            set { _privateExchangeIconProperty.SetValue(value); }
        }
        readonly Vector3Property _privateExchangeIconScaleProperty = new Vector3Property();
        public Vector3 ExchangeIconScale
        {
            get { return _privateExchangeIconScaleProperty.GetValue(); }
            set { _privateExchangeIconScaleProperty.SetValue(value); }
        }
        readonly IntProperty _privateExchangeAmountProperty = new IntProperty();
        public int ExchangeAmount
        {
            get { return _privateExchangeAmountProperty.GetValue(); }
            set { _privateExchangeAmountProperty.SetValue(value); }
        }
        readonly Property<string> _privatePriceIconProperty = new Property<string>();
        public string PriceIcon
        {
            get { return _privatePriceIconProperty.GetValue(); }
            set { _privatePriceIconProperty.SetValue(value); }
        }
        readonly IntProperty _privatePriceProperty = new IntProperty();
        public int Price
        {
            get { return _privatePriceProperty.GetValue(); }
            set { _privatePriceProperty.SetValue(value); }
        }
        readonly BoolProperty _privateHasDiscountProperty = new BoolProperty();
        public bool HasDiscount
        {
            get { return _privateHasDiscountProperty.GetValue(); }
            set { _privateHasDiscountProperty.SetValue(value); }
        }
        readonly BoolProperty _privateCanChangeNumProperty = new BoolProperty();
        public bool CanChangeNum
        {
            get { return _privateCanChangeNumProperty.GetValue(); }
            set { _privateCanChangeNumProperty.SetValue(value); }
        }
        readonly Vector3Property _privateRewardIconScaleProperty = new Vector3Property();
        public Vector3 RewardIconScale
        {
            get { return _privateRewardIconScaleProperty.GetValue(); }
            set { _privateRewardIconScaleProperty.SetValue(value); }
        }
        readonly Vector3Property _privatePriceIconScaleProperty = new Vector3Property();
        public Vector3 PriceIconScale
        {
            get { return _privatePriceIconScaleProperty.GetValue(); }
            set { _privatePriceIconScaleProperty.SetValue(value); }
        }
        readonly BoolProperty _privateMoneyEnoughProperty = new BoolProperty();
        public bool MoneyEnough
        {
            get { return _privateMoneyEnoughProperty.GetValue(); }
            set { _privateMoneyEnoughProperty.SetValue(value); }
        }
        readonly BoolProperty _privateIsMinProperty = new BoolProperty();
        public bool IsMin
        {
            get { return _privateIsMinProperty.GetValue(); }
            set { _privateIsMinProperty.SetValue(value); }
        }
        readonly BoolProperty _privateIsMaxProperty = new BoolProperty();
        public bool IsMax
        {
            get { return _privateIsMaxProperty.GetValue(); }
            set { _privateIsMaxProperty.SetValue(value); }
        }
        readonly IntProperty _privateMaxAmtProperty = new IntProperty();
        public int MaxAmt
        {
            get { return _privateMaxAmtProperty.GetValue(); }
            set { _privateMaxAmtProperty.SetValue(value); }
        }
        readonly IntProperty _privateMinAmtProperty = new IntProperty();
        public int MinAmt
        {
            get { return _privateMinAmtProperty.GetValue(); }
            set { _privateMinAmtProperty.SetValue(value); }
        }
        #endregion
        /// <summary>
        /// Raises ExchangeAmount by one Reward step, capped at MaxAmt; with amount 9995, Reward 10
        /// and MaxAmt 9999 the result is 9999. IsMin is cleared here, while IsMax is left for the
        /// change handler to set.
        /// </summary>
        public void Add()
        {
            if (this.IsMax)
                return;
            this.IsMin = false;
            this.ExchangeAmount = Mathf.Min(this.ExchangeAmount + this.Reward, this.MaxAmt);
        }

        /// <summary>
        /// Mirror of Add: lowers the amount by one Reward step, never below MinAmt, and clears
        /// IsMax.
        /// </summary>
        public void Reduce()
        {
            if (this.IsMin)
                return;
            this.IsMax = false;
            this.ExchangeAmount = Mathf.Max(this.ExchangeAmount - this.Reward, this.MinAmt);
        }

        public override void Click()
        {
            base.Click();
            // The pop page gets this very item under the key ExchangePageItem, so it reads and
            // changes the same bound values.
            PageMgr.ShowPopPage("Hypermarket_Exchange_PopPage", PageParam.Hash("ExchangePageItem", this));
        }

        public void AddValueChangeListener()
        {
            if (!isRegisted)
            {
                this._privateExchangeAmountProperty.OnChange += OnExchangeAmountChanged;
                isRegisted = true;
            }
        }

        /// <summary>
        /// isRegisted is cleared here, so a later AddValueChangeListener on the same item will
        /// subscribe again.
        /// </summary>
        public void RemoveValueChangeListener()
        {
            if (isRegisted)
            {
                this._privateExchangeAmountProperty.OnChange -= OnExchangeAmountChanged;
                isRegisted = false;
            }
        }

        /// <summary>
        /// When the argument is true nothing is re-clamped or repriced.
        /// </summary>
        private void OnExchangeAmountChanged(bool forceChange)
        {
            if (forceChange)
                return;
            // TitleActive is set true only for rows the page made adjustable, so fixed offers keep
            // the amount and Price the page assigned.
            if (!TitleActive)
                return;
            // An amount within one Reward step of MinAmt snaps to MinAmt: with MinAmt 1 and Reward
            // 10, an amount of 8 becomes 1 (8 - 10 is below 1), while 25 stays.
            if (ExchangeAmount <= MinAmt || (ExchangeAmount - Reward) < MinAmt)
            {
                ExchangeAmount = MinAmt;
                IsMin = true;
                IsMax = false;
            }
            else
            {
                IsMin = false;
            }
            // Checked after the minimum, so when both edges apply the maximum wins; with MaxAmt
            // 9999 and Reward 10, 9995 becomes 9999 and IsMax is set.
            if (ExchangeAmount >= MaxAmt || (ExchangeAmount + Reward) > MaxAmt)
            {
                ExchangeAmount = MaxAmt;
                IsMin = false;
                IsMax = true;
            }
            else
            {
                IsMax = false;
            }
            if (toResId == "powerFragment")
            {
                // Priced per started bundle: amount 25, Reward 10 and basePrice 30 give ceil(2.5)
                // = 3 bundles, so Price is 90.
                Price = Mathf.CeilToInt((float)ExchangeAmount / (float)Reward) * basePrice;
            }
            else
            {
                // Priced per unit: basePrice 5 and amount 25 give 125.
                Price = basePrice * ExchangeAmount;
            }
            // Runs after Price is final so the affordability flag matches the price shown.
            MoneyEnough = ResHelper.IsResEnough(fromResId, Price, false);
        }
    }
}
