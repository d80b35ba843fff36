/*
 * Shows a confirmation popup for exchanging one resource for another and runs the exchange when
 * confirmed. OnBringIn takes the HypermarketExchangeItem stored in Param under "ExchangePageItem",
 * copies its values into the bound properties, and caches the exchange id and amount.
 * OnConfirmClick pays through PurchaseWorkflow; the callback it passes sends the
 * "ResExchange_Store" request. On success it shows a tip and records gain and spend events whose
 * labels depend on the source and target resource ids. Param must hold the item before the page is
 * brought in, since both refresh and confirm read it from there.
 */
using LeanCloud;
using UnityEngine;
using System.Threading.Tasks;

namespace VelviVo
{
    using Dravinix;
    public class Hypermarket_Exchange_PopPage : AbstractPage
    {
        UIBinding.Property<string> _privateTitleProperty = new UIBinding.Property<string>();

        [UIBinding.Binding("纸片", PropertyName = "Title", Description = "兑换弹窗的页面标题（已废弃）", DefaultValue = "GiftPackage")]
        public string Title
        {
            get { return _privateTitleProperty.GetValue(); }
            set { _privateTitleProperty.SetValue(value); }
        }
    
        UIBinding.Property<string> _privateToResIconProperty = new UIBinding.Property<string>();

        [UIBinding.Binding("纸片", PropertyName = "ToResIcon", Description = "右侧资源的图标", DefaultValue = "")]
        public string ToResIcon
        {
            get { return _privateToResIconProperty.GetValue(); }
            set { _privateToResIconProperty.SetValue(value); }
        }

        UIBinding.Property<string> _privateToResNameProperty = new UIBinding.Property<string>();

        [UIBinding.Binding("纸片", PropertyName = "ToResName", Description = "右测资源的名称", DefaultValue = "")]
        public string ToResName
        {
            get { return _privateToResNameProperty.GetValue(); }
            set { _privateToResNameProperty.SetValue(value); }
        }

        UIBinding.IntProperty _privateToResAmountProperty = new UIBinding.IntProperty();

        [UIBinding.Binding("纸片", PropertyName = "ToResAmount", Description = "右侧资源的数量", DefaultValue = "")]
        public int ToResAmount
        {
            get { return _privateToResAmountProperty.GetValue(); }
            set { _privateToResAmountProperty.SetValue(value); }
        }
    
        UIBinding.Property<string> _privatePriceIconProperty = new UIBinding.Property<string>();

        [UIBinding.Binding("纸片", PropertyName = "PriceIcon", Description = "支付资源的图标", DefaultValue = "")]
        public string PriceIcon
        {
            get { return _privatePriceIconProperty.GetValue(); }
            set { _privatePriceIconProperty.SetValue(value); }
        }
    
        UIBinding.IntProperty _privatePriceProperty = new UIBinding.IntProperty();

        [UIBinding.Binding("纸片", PropertyName = "Price", Description = "支付资源的数量", DefaultValue = "")]
        public int Price
        {
            get { return _privatePriceProperty.GetValue(); }
            set { _privatePriceProperty.SetValue(value); }
        }

        UIBinding.BoolProperty _privateIsMoneyEnoughProperty = new UIBinding.BoolProperty();

        [UIBinding.Binding("纸片", PropertyName = "IsMoneyEnough", Description = "兑换货币是否足够", DefaultValue = "")]
        public bool IsMoneyEnough
        {
            get { return _privateIsMoneyEnoughProperty.GetValue(); }
            set { _privateIsMoneyEnoughProperty.SetValue(value); }
        }
    
        UIBinding.Vector3Property _privateScaleProperty = new UIBinding.Vector3Property();

        [UIBinding.Binding("纸片", PropertyName = "Scale", Description = "兑换物品的图标缩放", DefaultValue = "")]
        public Vector3 Scale
        {
            get { return _privateScaleProperty.GetValue(); }
            set { _privateScaleProperty.SetValue(value); }
        }


        /// <summary>
        /// Title is set once when the page is created, not on each bring-in.
        /// </summary>
        public override void OnCreate()
        {
            Title = LanguageManager.GetValue("Exchange");
        }

        public override void OnBringIn()
        {
            UpdateView();
        }
    
        void UpdateView()
        {
            // Precondition: Param holds a HypermarketExchangeItem under this key; with a missing
            // key or another type the `as` cast gives null and the next line throws.
            HypermarketExchangeItem _item = Param["ExchangePageItem"] as HypermarketExchangeItem;
            ToResIcon = _item.ExchangeIcon;
            // Gold targets show the item's Reward, every other target shows ExchangeAmount; e.g.
            // toResId "gold" shows Reward, "keyC" shows ExchangeAmount.
            ToResAmount = _item.toResId == "gold" ? _item.Reward : _item.ExchangeAmount;
            ToResName = LocalizeUtils.GetResNameByResId(_item.toResId);
            PriceIcon = _item.PriceIcon;
            Price = _item.Price;
            IsMoneyEnough = ResHelper.IsResEnough(_item.fromResId, _item.Price, false);
            // The scale follows the resource being paid (fromResId), not the one received.
            Scale = GetScale(_item.fromResId);
            // Cached here for OnConfirmClick, which reads these fields rather than the item.
            exchangeId = _item.exchangeId;
            exchangeAmount = _item.ExchangeAmount;
        }

        public void OnCancelClick()
        {
            Hide();
        }

        /// <summary>
        /// Written only by UpdateView, so they hold values from the last bring-in.
        /// </summary>
        int exchangeId;
        int exchangeAmount;
        public void OnConfirmClick()
        {
            HypermarketExchangeItem _item = Param["ExchangePageItem"] as HypermarketExchangeItem;
            
            // Requested quantity: 1 when the item's TopIconActive is set, else the cached
            // exchangeAmount; e.g. TopIconActive false with amount 50 sends 50.
            var chunk = _item.TopIconActive ? 1 : exchangeAmount;

            // The lambda is handed to StartPurchase as its callback, along with the paying
            // resource, the price and a label; the server request is sent only from inside it.
            Singleton<PurchaseWorkflow>.Inst.StartPurchase(_item.fromResId,_item.Price,"商店兑换",()=> {
                // The continuation is scheduled on the synchronization context current when the
                // request is made, so the tip and analytics run there rather than on a pool
                // thread.
                Client.Request("ResExchange_Store", exchangeId, chunk).ContinueWith(t => {
                    var result = t.Result;
                    // A failed result falls through with no tip and no analytics.
                    if (result.Success)
                    {
                        // The tip reads ToResAmount and ToResName from the page properties, which
                        // still hold the values from the last UpdateView.
                        MonoSingleton<TipsMar>.Inst.Create(LanguageManager.GetValue("YouGotThe", ToResAmount, ToResName), TipsType.CommonBuy);
                        // Stays empty for diamond exchanges to any target not listed below, which
                        // skips both analytics calls.
                        string key = string.Empty;

                        if (_item.fromResId == "diamond")
                        {
                            switch (_item.toResId)
                            {
                                case "gold":
                                    key = "兑换金币";
                                    break;
                                case "darkCrystal":
                                    key = "兑换黑暗能量水晶";
                                    break;
                                case "keyC":
                                    key = "兑换幸运钥匙";
                                    break;
                                case "powerFragment":
                                    key = "兑换能量颗粒";
                                    break;
                                default:
                                    break;
                            }
                            if (!string.IsNullOrEmpty(key))
                            {
                    
                                // Gain is logged with the shown ToResAmount, while spend is logged
                                // with the item's ExchangeAmount.
                                GA.GameAnalysis.GiveData(_item.toResId, ToResAmount, "来自钻石兑换");
                                GA.GameAnalysis.GiveConsumData(CostType.diamond.ToString(), _item.ExchangeAmount, key);
                            }
                        }
                        else
                        {
                            // These target checks are independent ifs; a target id matching none
                            // of them logs nothing.
                            if (_item.toResId == "powerShard")
                            {                   
                                GA.GameAnalysis.GiveData("powerShard", ToResAmount, "来自能量颗粒兑换");
                                GA.GameAnalysis.GiveConsumData(CostType.powerFragment.ToString(), _item.ExchangeAmount, "兑换能量水晶碎片");
                            }
                            if (_item.toResId == "powerCrystal")
                            {
                                GA.GameAnalysis.GiveData("powerCrystal", ToResAmount, "来自能量碎片兑换");
                                GA.GameAnalysis.GiveConsumData(CostType.powerShard.ToString(), _item.ExchangeAmount, "兑换能量水晶");
                            }
                            if (_item.toResId == "darkCrystal")
                            {
                                // Dark crystal paid with powerCrystal gets its own labels; any
                                // other non-diamond source is logged as a gold exchange.
                                if (_item.fromResId == "powerCrystal")
                                {
                                    GA.GameAnalysis.GiveData("darkCrystal", ToResAmount, "来自能量水晶兑换");
                                    GA.GameAnalysis.GiveConsumData(CostType.powerCrystal.ToString(), _item.ExchangeAmount,  "能量水晶兑换黑暗水晶");
                                }
                                else
                                {
                                    GA.GameAnalysis.GiveData("darkCrystal", ToResAmount, "来自金币兑换");
                                    GA.GameAnalysis.GiveConsumData(CostType.gold.ToString(), _item.ExchangeAmount, "金币兑换兑换黑暗水晶");
                                }
                                
                            }
                        }                       
                    }
                }, TaskScheduler.FromCurrentSynchronizationContext());
            },null);
            // Runs right after StartPurchase returns, so the popup closes without waiting for the
            // request, whose continuation still reads this page's properties.
            Hide();
        }

        /// <summary>
        /// The four crystal, shard and fragment ids get a uniform 0.4 scale; any other id, e.g.
        /// "gold" or "diamond", gets (1, 1, 1).
        /// </summary>
        private Vector3 GetScale(string resId)
        {
            switch (resId)
            {
                case "darkCrystal":
                case "powerCrystal":
                case "powerShard":
                case "powerFragment":
                    return new Vector3(0.4f,0.4f,0.4f);
                default:
                    return new Vector3(1f, 1f, 1f);
            }
        }

        /// <summary>
        /// Same effect as OnCancelClick: the page hides and no exchange is made.
        /// </summary>
        public void OnTapClose()
        {
            Hide();
        }
    }
}
