/*
 * Fills the diamond shop page's item list from IAP config and the player's purchase record, and
 * rebuilds it whenever a "UserProfileUpdated" message arrives. OnBringIn registers that listener,
 * builds the list once and scrolls to the top. InitPage passes one running slot index through
 * three builders in a fixed order: an optional free entry, then the monthly card, then every
 * diamond pack. Each builder writes into the list slot the index names and then moves the index
 * on. SetMonthly picks the monthly card's button text, day line and state flag from the purchased
 * and receivable checks.
 */
using UIBinding;
using UnityEngine.UI;

namespace VelviVo
{
    using Dravinix;
    public class DiamondPage : AbstractPage<DiamodPageModel>
    {
        public ScrollRect rect;
        
        public override void OnCreate()
        {
        }

        public override void OnBringIn()
        {
            // 将积分 更新UI
            Messenger.AddListener("UserProfileUpdated", InitPage);
            InitPage();

            if (rect != null)
            {
                rect.verticalNormalizedPosition = 1f; //使其滚动到顶部
            }
        }

        private void InitFreeItem(ref int itemIdx)
        {
            // When ads are disabled, no free entry is written and the index is not advanced. The
            // monthly card then takes slot 0 and every diamond pack moves up by one slot.
            if (!AdParams.GetParams().EnableAd)//广告开关没开，不显示，如果显示点击会报错
            {
                return;
            }
            var item = UIBindingHelper.GetItem<DiamondPackItem>(itemIdx, StandardModel.ItemList);
            item.MonthlyCardCanRecieve = false;
            item.mId = 1; //还是在monthly的位置放free的
            item.PackName = LocalizeUtils.GetDiamondPackName(item.mId);
            item.DayInfoActive = false;
            item.RewardInfoActive = false;
            item.FirstChargeActive = false;
            item.MoneyInfo = LanguageManager.GetValue("Free");
            item.PackIcon = UIDataUtils.GetDiamondIcon(item.mId);
            item.IconScale = UnityEngine.Vector3.one;
            itemIdx++;
        }

        private void InitMonthlyItem(ref int itemIdx)
        {
            // 初始化月卡item
            var item = UIBindingHelper.GetItem<DiamondPackItem>(itemIdx, StandardModel.ItemList);
            // Both flags are cleared here so SetMonthly only has to set the one that applies.
            // Without this, a true left over from an earlier refresh of this slot would persist.
            item.MonthlyCardCanRecieve = false;
            item.MonthlyCardRecived = false;
            //month这个list里只有一个数据
            var cfg = CfgDataCollection.GetIAPProductCfgData(true).Take(IAP.IAPType.MonthlyCard)[0] as IAP.IAPProduct_MonthlyCard;
            item.mId = int.Parse(cfg.primaryKey);
            item.PackName = LocalizeUtils.GetDiamondPackName(item.mId);
            item.DayInfoActive = true;
            SetMonthly(item);
            item.PackIcon = UIDataUtils.GetDiamondIcon(item.mId);
            item.RewardInfoActive = true;
            // The card's dayVal is inserted into the localized "MonthlyCardInfo" format string.
            item.RewardInfo = string.Format(LanguageManager.GetValue("MonthlyCardInfo"), cfg.dayVal);
            item.FirstChargeActive = false;
            item.IconScale = UnityEngine.Vector3.one;
            itemIdx++;
        }

        private void InitCommonDiamodItem(ref int itemIdx)
        {
            var list = CfgDataCollection.GetIAPProductCfgData(true).Take(IAP.IAPType.Diamond);
            for (int i=0;i<list.Count;i++)
            {
                // Slots continue from the running index. With ads on, free is slot 0, monthly is
                // slot 1, and pack i lands in slot i + 2. The index is not advanced afterwards
                // because nothing is built after the packs.
                var item = UIBindingHelper.GetItem<DiamondPackItem>(i + itemIdx, StandardModel.ItemList);
                var cfg = list[i] as IAP.IAPProduct_Diamond;
                // Entries that are not IAPProduct_Diamond leave their slot as GetItem returned it.
                if (cfg != null)
                {
                    item.mId = int.Parse(cfg.primaryKey);
                    item.PackName =LocalizeUtils.GetDiamondPackName(item.mId);
                    item.PackIcon = UIDataUtils.GetDiamondIcon(item.mId);
                    item.IconScale = UnityEngine.Vector3.one;
                    item.RewardInfoActive = true;
                    item.DayInfoActive = false;
                    // The reward text is the amount of the first resource followed by the
                    // localized diamond label, so ResList must not be empty.
                    item.RewardInfo = cfg.ResList[0].Amount + LanguageManager.GetAddSpaceValue("TapTipDiamondTitle", AppendPos.Front);
                    item.MoneyInfo = cfg.price ;
                    // The first-charge badge uses the purchase record, looked up by the pack id as
                    // a string.
                    item.FirstChargeActive = ProfileMgr.IAPRecordProfile.HasDiamondFirstPurchaseReward(item.mId.ToString());
                    item.FirstChargeText = string.Format(LanguageManager.GetValue("FirstChargeReward"), cfg.firstRwdAmt);
                    item.MonthlyCardCanRecieve = false;
                }
            }
            
        }

        private void InitPage()
        {
            int index = 0;
            InitFreeItem(ref index);
            InitMonthlyItem(ref index);
            InitCommonDiamodItem(ref index);
        }
        public void SetMonthly(DiamondPackItem pItem)
        {
            bool purchased = ProfileMgr.IAPRecordProfile.MonthlyCardPurchased() ;
            bool canRecive =  ProfileMgr.IAPRecordProfile.CanReceiveMonthlyCard() ;
            var cfg = CfgDataCollection.GetIAPProductCfgData(true).Take(IAP.IAPType.MonthlyCard)[0];
            //已购买，已领取,快到期显示领取,可领取
            if (purchased && canRecive)
            {
                pItem.MoneyInfo = LanguageManager.GetValue("Receive");
                pItem.DayInfo = LanguageManager.GetAddColonValue("LeftReceiveDays", AppendPos.Rear) + ProfileMgr.IAPRecordProfile.MonthlyCardRemain();
                pItem.MonthlyCardCanRecieve = true;
            }
                //已购买，已领取
            else if (purchased && !canRecive)
            {
                pItem.MoneyInfo = LanguageManager.GetValue("TodayReceived");
                pItem.DayInfo = LanguageManager.GetAddColonValue("LeftReceiveDays", AppendPos.Rear) + ProfileMgr.IAPRecordProfile.MonthlyCardRemain();
                pItem.MonthlyCardRecived = true;
            }
                //未购买
            else if (!purchased)
            {
                // An unpurchased card shows the price of the first MonthlyCard product and clears
                // the day line.
                pItem.MoneyInfo = cfg.price;
                pItem.DayInfo = string.Empty;

            }
        }
    }
}
