/*
 * Fills a scrollable store page with one HypermarketExchangeItem per row of the store exchange
 * config and keeps those rows current. On bring-in it subscribes RefreshExchangeList to money and
 * profile update messages, fills the list and scrolls to the top; on dismiss it unsubscribes, and
 * on destroy it detaches each item's amount listener. Each refresh takes items by index, rewrites
 * all their fields from config and then trims the list to the config count.
 */
using System.Collections.Generic;
using UIBinding;
using UnityEngine;
using UnityEngine.UI;
using XLua;

namespace VelviVo
{
    using Dravinix;
    [CSharpCallLua]
    public class Hypermarket_ExchangePage : AbstractPage
    {
        readonly Collection<HypermarketExchangeItem> _privateExchangeItemList = new Collection<HypermarketExchangeItem>();
        public Collection<HypermarketExchangeItem> ExchangeItemList { get { return _privateExchangeItemList; } }

        public ScrollRect rect;

        public override void OnCreate()
        {
        }

        public override void OnBringIn()
        {
            // Paired with the removals in OnDismiss, so refreshes from these messages happen only
            // between bring-in and dismiss.
            Messenger.AddListener("MoneyUpdate", RefreshExchangeList);
            Messenger.AddListener("UserProfileUpdated", RefreshExchangeList);
            RefreshExchangeList();
            if (rect != null)
            {
                // A normalized position of 1 is the top of a Unity ScrollRect, so each bring-in
                // starts at the first row.
                rect.verticalNormalizedPosition = 1f;
            }
        }

        public override void OnDismiss()
        {
            Messenger.RemoveListener("MoneyUpdate", RefreshExchangeList);
            Messenger.RemoveListener("UserProfileUpdated", RefreshExchangeList);
        }

        /// <summary>
        /// Detaches the ExchangeAmount handler from every item still in the list before the base
        /// teardown.
        /// </summary>
        public override void OnDestroy()
        {
            int num = 0;
            int count = ExchangeItemList.Count;
            while (num < count)
            {
                HypermarketExchangeItem item = ExchangeItemList.GetItem(num);
                item.RemoveValueChangeListener();
                num++;
            }
            base.OnDestroy();
        }

        private void RefreshExchangeList()
        {
            List<ResExchangeItem> dataList = CfgDataCollection.GetResExchangeCfgData_Store().DataList;
            int count = dataList.Count;
            for (int i = 0; i < count; i++)
            {
                HypermarketExchangeItem item = UIBindingHelper.GetItem<HypermarketExchangeItem>(i, ExchangeItemList);
                ResExchangeItem exchangeItem = dataList[i];
                // Subscribed before the fields below are filled, and the item's guard keeps it to
                // one subscription; Reward, MinAmt, MaxAmt, basePrice and TitleActive are all set
                // before ExchangeAmount so the handler sees current values.
                item.AddValueChangeListener();
                item.exchangeId = exchangeItem.id;
                item.fromResId = exchangeItem.fromRes;
                item.toResId = exchangeItem.toRes;
                // powerFragment keeps the whole bundle cost; other resources use integer cost per
                // unit, so fromAmount 15 for toAmount 10 gives 1, and a toAmount of 0 throws
                // DivideByZeroException.
                item.basePrice = exchangeItem.toRes == "powerFragment" ? exchangeItem.fromAmount : (exchangeItem.fromAmount / exchangeItem.toAmount);
                item.MaxAmt = CfgDataCollection.GetMiscCfgData().Get<int>("MaxStoreExchangeAmt", 9999);
                item.MinAmt = 1;
                item.Reward = exchangeItem.toAmount;
                if (exchangeItem.displayOrd < 4)//除了钻石/金币这种有大图的其它的立绘资源都不需要前面的文字显示
                {
                    item.TopIconActive = true;
                    item.TitleActive = false;
                    item.RewardIcon = UIDataUtils.GetResIcon(exchangeItem.toRes);
                    item.RewardIconScale = GetScale(exchangeItem.toRes);
                    item.CanChangeNum = false;
                }
                else
                {
                    // Rows with displayOrd 4 or above are adjustable; setting TitleActive true is
                    // what lets the item's change handler clamp and reprice them.
                    item.CanChangeNum = true;
                    item.TopIconActive = false;
                    item.TitleActive = true;
                    item.Title = LocalizeUtils.GetStoreResExchangeTitle(exchangeItem.toRes);
                }
                //兑换所需
                item.PriceIcon = UIDataUtils.GetResIcon(exchangeItem.fromRes);
                item.PriceIconScale = GetScale(exchangeItem.fromRes);
                // Starting price is one bundle; for adjustable rows the handler may replace it
                // when ExchangeAmount is assigned below.
                item.Price = exchangeItem.fromAmount;
                //兑换物
                Vector3 rewardDetail = Vector3.zero;
                Vector3 rewardScale = Vector3.one;
                item.ExchangeIcon = UIDataUtils.GetRewardIcon(exchangeItem.toRes, ref rewardDetail, ref rewardScale, 0, true);
                item.ExchangeIconScale = GetExchangeIconScale(exchangeItem.toRes);
                // For adjustable rows this assignment can run the item's handler, which re-clamps
                // the amount and recomputes Price.
                item.ExchangeAmount = exchangeItem.toAmount;
                item.HasDiscount = exchangeItem.discount != 0;
                // Computed after ExchangeAmount, so it uses the Price left by the handler, or
                // fromAmount for fixed rows.
                item.MoneyEnough = ResHelper.IsResEnough(item.fromResId, item.Price, false);
            }
            // Called with the config count so that items left from a longer earlier list are
            // trimmed.
            PageHepler.RemoveMoreoutItem(count, ExchangeItemList);
        }

        /// <summary>
        /// Icon scale by resource id for reward and price icons; ids not listed keep scale 1.
        /// </summary>
        private Vector3 GetScale(string resId)
        {
            switch (resId)
            {
                case "gold":
                case "diamond":
                    return new Vector3(0.8f, 0.8f, 0.8f);
                case "darkCrystal":
                case "powerCrystal":
                case "powerShard":
                case "powerFragment":
                    return new Vector3(0.3f, 0.3f, 0.3f);
                default:
                    return new Vector3(1, 1, 1);
            }
        }

        /// <summary>
        /// Scale for the exchange icon: keyC gets 0.9, every other id 0.8.
        /// </summary>
        private Vector3 GetExchangeIconScale(string resId)
        {
            switch (resId)
            {
                case "keyC":
                    return new Vector3(0.9f, 0.9f, 0.9f);
                default:
                    return new Vector3(0.8f, 0.8f, 0.8f);
            }
        }
    }
}
