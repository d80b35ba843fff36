/*
 * Keeps the bindable state of a page model: three item collections and five scalar values, each
 * value held in its own binding property object built in the constructor, which also hands the
 * page to the base class. The getters and setters only forward to those objects. ChargeBtn hides
 * one page before opening the hypermarket base page with an index parameter.
 */
using Common;
using System;
using UIBinding;

namespace VelviVo
{
    public class NewbieActiveModel : AbstractMode
    {
        /// <summary>
        /// The collections have getters only and readonly fields, so callers change their contents
        /// in place rather than swapping in new collections.
        /// </summary>
        private readonly Collection<GrowUpItem> _privateGrowUpItemList;
        private readonly Collection<PlaneCardItem> _privatePlaneCardList;
        private readonly Collection<DailyActiveBtn> _privateLeftBtnList;
        /// <summary>
        /// Each scalar value lives in its property object, not in the model, so a setter writes
        /// through SetValue and a getter reads back whatever that object holds.
        /// </summary>
        private readonly Property<string> _privateActivityTimeProperty;
        private readonly Property<string> _privateActivityInfoProperty;
        private readonly BoolProperty _privateIsGrowUpShowProperty;
        private readonly Property<string> _privateChargeMoneyProperty;
        private readonly BoolProperty _privateIsGrowFoundProperty;

        /// <summary>
        /// Every backing object is created here, so no property getter dereferences a null field,
        /// even before any value is set.
        /// </summary>
        public NewbieActiveModel(NewbieActivePage pNewbieActivePage) : base(pNewbieActivePage)
        {
            _privateGrowUpItemList = new Collection<GrowUpItem>();
            _privatePlaneCardList = new Collection<PlaneCardItem>();
            _privateLeftBtnList = new Collection<DailyActiveBtn>();
            _privateActivityTimeProperty = new Property<string>();
            _privateActivityInfoProperty = new Property<string>();
            _privateIsGrowUpShowProperty = new BoolProperty();
            _privateChargeMoneyProperty = new Property<string>();
            _privateIsGrowFoundProperty = new BoolProperty();
        }

        public Collection<GrowUpItem> GrowUpItemList
        {
            get
            {
                return _privateGrowUpItemList;
            }
        }

        public Collection<PlaneCardItem> PlaneCardList
        {
            get
            {
                return _privatePlaneCardList;
            }
        }

        public Collection<DailyActiveBtn> LeftBtnList
        {
            get
            {
                return _privateLeftBtnList;
            }
        }

        public string ActivityTime
        {
            get
            {
                return _privateActivityTimeProperty.GetValue();
            }
            set
            {
                _privateActivityTimeProperty.SetValue(value, false);
            }
        }

        public string ActivityInfo
        {
            get
            {
                return _privateActivityInfoProperty.GetValue();
            }
            set
            {
                _privateActivityInfoProperty.SetValue(value, false);
            }
        }

        public bool IsGrowUpShow
        {
            get
            {
                return _privateIsGrowUpShowProperty.GetValue();
            }
            set
            {
                _privateIsGrowUpShowProperty.SetValue(value, false);
            }
        }

        public string ChargeMoney
        {
            get
            {
                return _privateChargeMoneyProperty.GetValue();
            }
            set
            {
                _privateChargeMoneyProperty.SetValue(value, false);
            }
        }

        public bool IsGrowFound
        {
            get
            {
                return _privateIsGrowFoundProperty.GetValue();
            }
            set
            {
                _privateIsGrowFoundProperty.SetValue(value, false);
            }
        }


        /// <summary>
        /// Hides DailyFilexiblePage first, then opens HypermarketPage, passing PageParam.Hash an
        /// array holding "Index" followed by 0; the two nulls fill the remaining ShowBasePage
        /// arguments.
        /// </summary>
        public void ChargeBtn()
        {
            PageMgr.Hide("DailyFilexiblePage");
            PageMgr.ShowBasePage("HypermarketPage", PageParam.Hash(new object[]
            {
                "Index",
                0
            }), null, null);
        }
    }
}
