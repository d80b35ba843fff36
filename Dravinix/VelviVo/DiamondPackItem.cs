/*
 * Bindable row for one pack on the diamond page: display properties for icon, name, money text and
 * several visibility flags, plus a numeric mId that decides what a tap does. Click branches on mId
 * to open the free diamond popup, handle the monthly card, or start a diamond purchase. The
 * monthly card branch reads purchase and receive state from the IAP record profile, then either
 * claims the day's reward from the server, shows an already-received tip, or starts a purchase.
 */
using UIBinding;
using UnityEngine;
using GameFramework;
using GA;
using XLua;
using IAP;
using Dravinix;
using System.Threading.Tasks;

namespace VelviVo
{
    public class DiamondPackItem : ItemContext
    {

        #region PackIcon(商品图片)

        /// <summary>
        /// Every display property here follows one pattern: a readonly backing property object,
        /// read through GetValue and written through SetValue with false as the second argument.
        /// </summary>
        private readonly Property<string> _privatePackIconProperty = new Property<string>();

        /// <summary>
        /// PackIcon(商品图片)
        /// </summary>
        public string PackIcon
        {
            get { return _privatePackIconProperty.GetValue(); }
            set { _privatePackIconProperty.SetValue(value, false); }
        }

        #endregion

        #region PackName(商品名称)

        private readonly Property<string> _privatePackNameProperty = new Property<string>();

        /// <summary>
        /// PackName(商品名称)
        /// </summary>
        public string PackName
        {
            get { return _privatePackNameProperty.GetValue(); }
            set { _privatePackNameProperty.SetValue(value, false); }
        }

        #endregion

        #region DayInfo(天数信息)

        private readonly Property<string> _privateDayInfoProperty = new Property<string>();

        /// <summary>
        /// DayInfo(天数信息)
        /// </summary>
        public string DayInfo
        {
            get { return _privateDayInfoProperty.GetValue(); }
            set { _privateDayInfoProperty.SetValue(value, false); }
        }

        #endregion

        #region MonthlyCardRecived(是否领取月卡)

        /// <summary>
        /// MonthlyCardRecived and MonthlyCardCanRecieve are display state only; Click does not read
        /// them and asks ProfileMgr.IAPRecordProfile directly.
        /// </summary>
        private readonly BoolProperty _privateMonthlyCardRecivedProperty = new BoolProperty();

        /// <summary>
        /// MonthlyCardRecived(是否领取月卡)
        /// </summary>
        public bool MonthlyCardRecived
        {
            get { return _privateMonthlyCardRecivedProperty.GetValue(); }
            set { _privateMonthlyCardRecivedProperty.SetValue(value, false); }
        }

        #endregion

        #region RewardInfo(赠物信息)

        private readonly Property<string> _privateRewardInfoProperty = new Property<string>();

        /// <summary>
        /// RewardInfo(赠物信息)
        /// </summary>
        public string RewardInfo
        {
            get { return _privateRewardInfoProperty.GetValue(); }
            set { _privateRewardInfoProperty.SetValue(value, false); }
        }

        #endregion

        #region MoneyInfo(钱数)

        private readonly Property<string> _privateMoneyInfoProperty = new Property<string>();

        /// <summary>
        /// MoneyInfo(钱数)
        /// </summary>
        public string MoneyInfo
        {
            get { return _privateMoneyInfoProperty.GetValue(); }
            set { _privateMoneyInfoProperty.SetValue(value, false); }
        }

        #endregion

        #region FirstChargeText(首充多送多少钻石)

        private readonly Property<string> _privateFirstChargeTextProperty = new Property<string>();

        /// <summary>
        /// FirstChargeText(首充多送多少钻石)
        /// </summary>
        public string FirstChargeText
        {
            get { return _privateFirstChargeTextProperty.GetValue(); }
            set { _privateFirstChargeTextProperty.SetValue(value, false); }
        }

        #endregion

        #region DayInfoActive(是否显示领取月卡提示)

        private readonly BoolProperty _privateDayInfoActiveProperty = new BoolProperty();

        /// <summary>
        /// DayInfoActive(是否显示领取月卡提示)
        /// </summary>
        public bool DayInfoActive
        {
            get { return _privateDayInfoActiveProperty.GetValue(); }
            set { _privateDayInfoActiveProperty.SetValue(value, false); }
        }

        #endregion

        #region RewardInfoActive(是否显示赠送信息)

        private readonly BoolProperty _privateRewardInfoActiveProperty = new BoolProperty();

        /// <summary>
        /// RewardInfoActive(是否显示赠送信息)
        /// </summary>
        public bool RewardInfoActive
        {
            get { return _privateRewardInfoActiveProperty.GetValue(); }
            set { _privateRewardInfoActiveProperty.SetValue(value, false); }
        }

        #endregion

        #region FirstChargeActive(是否显示今日首充)

        private readonly BoolProperty _privateFirstChargeActiveProperty = new BoolProperty();

        /// <summary>
        /// FirstChargeActive(是否显示今日首充)
        /// </summary>
        public bool FirstChargeActive
        {
            get { return _privateFirstChargeActiveProperty.GetValue(); }
            set { _privateFirstChargeActiveProperty.SetValue(value, false); }
        }

        #endregion

        #region IconScale(图片拉伸)

        private readonly Vector3Property _privateIconScaleProperty = new Vector3Property();

        /// <summary>
        /// IconScale(图片拉伸)
        /// </summary>
        public Vector3 IconScale
        {
            get { return _privateIconScaleProperty.GetValue(); }
            set { _privateIconScaleProperty.SetValue(value, false); }
        }

        #endregion

        #region MonthlyCardCanRecieve(月卡是否可以领取)

        private readonly BoolProperty _privateMonthlyCardCanRecieveProperty = new BoolProperty();

        /// <summary>
        /// MonthlyCardCanRecieve(月卡是否可以领取)
        /// </summary>
        public bool MonthlyCardCanRecieve
        {
            get { return _privateMonthlyCardCanRecieveProperty.GetValue(); }
            set { _privateMonthlyCardCanRecieveProperty.SetValue(value, false); }
        }

        #endregion

        /// <summary>
        /// Chooses Click's branch: 1 opens the free diamond popup, 200 is the monthly card, any
        /// other positive value is a diamond pack key, and zero or a negative value makes Click do
        /// nothing.
        /// </summary>
        public int mId;
        public override void Click()
        {
            if (mId == 1)
            {
                PageMgr.ShowPopPage("PopPage_FreeDiamond", null);
            }
            else if (mId == 200)
            {
                // Both flags come from the IAP record profile, and their combination picks one of
                // the three outcomes below.
                bool ioned = ProfileMgr.IAPRecordProfile.MonthlyCardPurchased();
                bool canR = ProfileMgr.IAPRecordProfile.CanReceiveMonthlyCard();
                // The first configured MonthlyCard product is cast with as, so product is null
                // when it is not an IAPProduct_MonthlyCard, and the tap then does nothing.
                var product = CfgDataCollection.GetIAPProductCfgData(true).Take(IAP.IAPType.MonthlyCard)[0] as IAPProduct_MonthlyCard;
                if (product != null)
                {
                    if (ioned && canR)
                    {
                        // Bought and receivable: the claim goes to the server, and the
                        // continuation runs on the synchronization context captured here, so the
                        // tip is created on the calling thread and not on a thread pool thread.
                        Client.Request("ReceiveMonthlyReward").ContinueWith(t =>
                        {
                            // Only a successful reply logs product.dayVal diamonds to analytics
                            // and shows a tip with that amount; a failed reply shows nothing.
                            if (t.Result.Success)
                            {
                                int dayVal = product.dayVal;
                                GameAnalysis.GiveData("diamond", dayVal, "钻石月卡领取");
                                MonoSingleton<TipsMar>.Inst.Create(LanguageManager.GetValue("ReceiveDiamond", dayVal), TipsType.IAP);
                            }

                        }, TaskScheduler.FromCurrentSynchronizationContext());
                    }
                    else if (ioned && !canR)
                    {
                        // 本日已领取
                        MonoSingleton<TipsMar>.Inst.Create("TodayReceived", TipsType.Common);
                    }
                    else
                    {
                        // Reached whenever the card has not been bought, whatever canR says.
                        Singleton<IAPManager>.Inst.PurchaseProduct(product.productId, 1);
                    }
                }
            }
            else if(mId > 0)
            {
                // For any other positive mId, the id as a string keys the first purchase check,
                // the record call and the product id lookup; for mId 5 all three use "5".
                bool firstPur = ProfileMgr.IAPRecordProfile.HasDiamondFirstPurchaseReward(mId.ToString());
                // The first purchase state is recorded as 1 when a first purchase reward is
                // available and -1 otherwise, before the next line starts the purchase.
                ProfileMgr.IAPRecordProfile.PreOperaDiamondIsFirstPurchase(mId.ToString(), firstPur ? 1 : -1);
                // Quantity is always 1; the product id comes from the product id config through
                // FindProductID.
                Singleton<IAPManager>.Inst.PurchaseProduct(CfgDataCollection.GetProductIdCfgData(true).FindProductID(mId.ToString()), 1);
            }
            
        }
    }
}
