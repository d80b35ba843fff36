/*
 * Drives the gift-offer popup. On bring-in it reads Id, Type and Name from Param, then fills the
 * model from the matching IAP product config. InitPage picks a per-type setter, which stores the
 * product key and price and either lists rewards through DisplayRwds or fills the team-offer
 * fields. OnBringIn then computes the seconds left for time-limited offers into mTotalTime.
 * SetTimeInfo decrements that value once per second until OnDismiss cancels the repeat.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UIBinding;
using ObscuredTypes;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace VelviVo
{
    using Dravinix;
    public class PopPage_GiftRwdPage : AbstractPage<PopPage_GiftRwdModel>
    {
        public override void OnCreate()
        {		
		}
        /// <summary>
        /// Seconds left. Only holiday, novice and weekend offers recompute it; the other types keep
        /// the old value, but with LimiteActive false it is never shown.
        /// </summary>
        double mTotalTime;
        string mId;
        IAP.IAPType mType;
        /// <summary>
        /// The reward items shown for the current offer, rebuilt on each DisplayRwds call.
        /// </summary>
        List<PopPageBoxItem> mList = new List<PopPageBoxItem>();
		
        public override void OnBringIn()
        {
            // Param must supply "Id", "Type" and "Name" before the page is shown.
            mId = (string)Param["Id"];
            mType = (IAP.IAPType)Param["Type"];
            StandardModel.Title = (string)Param["Name"];
            InitPage();
            // Runs after InitPage, so it overrides the LimiteActive values the setters assign. It
            // gives the same result for each type.
            StandardModel.LimiteActive = mType == IAP.IAPType.HolidayOffer || mType == IAP.IAPType.NoviceOffer || mType == IAP.IAPType.WeekendOffer;
            switch(mType)
            {
                case IAP.IAPType.HolidayOffer:
                    // Seconds from the trusted client time to the active festival gift's end time.
                    mTotalTime = (CfgDataCollection.GetIAPFestivalGiftCfgData(true).GetActiveFestivalGift().EndTime - MonoSingleton<TimeManager>.Inst.ClientTrustyNowTime).TotalSeconds;
                    break;
                case IAP.IAPType.NoviceOffer:
                    // The novice expiry timestamp minus the server timestamp.
                    mTotalTime = ProfileMgr.IAPRecordProfile.GetNoviceExpireTime() - MonoSingleton<TimeManager>.Inst.ServerTimestamp;
                    break;
                case IAP.IAPType.WeekendOffer:
                    // Seconds until the date GetSundayDate returns for the current trusted client
                    // time.
                    mTotalTime = (TimeManager.GetSundayDate(MonoSingleton<TimeManager>.Inst.ClientTrustyNowTime) - MonoSingleton<TimeManager>.Inst.ClientTrustyNowTime).TotalSeconds;
                    break;
                default:
                    break;
            }
            // Cancelling before restarting keeps a re-shown page from running two timers and
            // counting down twice per second.
            CancelInvoke("SetTimeInfo");
            // The first tick fires at once, so 3600 seconds first shows as 3599. Non-positive time
            // shows "Expired" with no timer.
            if (StandardModel.LimiteActive && mTotalTime > 0)
                InvokeRepeating("SetTimeInfo", 0, 1);
            else
                StandardModel.Time = LanguageManager.GetValue("Expired");
        }

        /// <summary>
        /// Stops the countdown. Exist is checked first, so Inst is only used when a BubbleManager
        /// is present.
        /// </summary>
        public override void OnDismiss()
        {
            CancelInvoke("SetTimeInfo");
            if (MonoSingletonAC<BubbleManager>.Exist())
            {
                MonoSingletonAC<BubbleManager>.Inst.HideLastBubble();
            }
        }

        void InitPage()
        {
            // The horizontal reward row is hidden only for team offers.
            StandardModel.HorizontalActive = !(mType == IAP.IAPType.TeamOffer);
            StandardModel.mType = mType;
            switch (mType)
            {
                case IAP.IAPType.DailyOffer:
                    DailyOfferSet();
                    break;
                case IAP.IAPType.HolidayOffer:
                    HolidayOfferSet();
                    break;
                case IAP.IAPType.NoviceOffer:
                    NoviceOfferSet();
                    break;
                case IAP.IAPType.WeekendOffer:
                    WeekendOfferSet();
                    break;
                case IAP.IAPType.TeamOffer:
                    TeamOfferSet();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The holiday, novice and weekend setters follow the same pattern: take the typed product
        /// config by mId, store its primary key and price on the model, and list its rewards.
        /// </summary>
        void DailyOfferSet()
        {
            var tProduct_DailyOffer = CfgDataCollection.GetIAPProductCfgData(true).Take<IAP.IAPProduct_DailyOffer>(mId);
            StandardModel.mId = tProduct_DailyOffer.primaryKey;
            DisplayRwds(tProduct_DailyOffer.GetIAPResList());
            // Daily offers have no countdown.
            StandardModel.LimiteActive = false;
            StandardModel.MoneyNum = tProduct_DailyOffer.price;
        }

        void HolidayOfferSet()
        {
            var tProduct_HolidayOffer = CfgDataCollection.GetIAPProductCfgData(true).Take<IAP.IAPProduct_HolidayOffer>(mId);
            StandardModel.mId = tProduct_HolidayOffer.primaryKey;
            DisplayRwds(tProduct_HolidayOffer.GetIAPResList());
            StandardModel.LimiteActive = true;
            StandardModel.MoneyNum = tProduct_HolidayOffer.price;
        }

        void NoviceOfferSet()
        {
            var tProduct_NoviceOffer = CfgDataCollection.GetIAPProductCfgData(true).Take<IAP.IAPProduct_NoviceOffer>(mId);
            StandardModel.mId = tProduct_NoviceOffer.primaryKey;
            DisplayRwds(tProduct_NoviceOffer.GetIAPResList());
            StandardModel.LimiteActive = true;
            StandardModel.MoneyNum = tProduct_NoviceOffer.price;
        }

        void WeekendOfferSet()
        {
            var tProduct_WeekendOffer = CfgDataCollection.GetIAPProductCfgData(true).Take<IAP.IAPProduct_WeekendOffer>(mId);
            StandardModel.mId = tProduct_WeekendOffer.primaryKey;
            DisplayRwds(tProduct_WeekendOffer.GetIAPResList());
            StandardModel.LimiteActive = true;
            StandardModel.MoneyNum = tProduct_WeekendOffer.price;
        }

        void TeamOfferSet()
        {
            var tProduct_TeamOffer = CfgDataCollection.GetIAPProductCfgData(true).Take<IAP.IAPProduct_TeamOffer>(mId);
            StandardModel.mId = tProduct_TeamOffer.primaryKey;

            // Uses the first reward entry's amount, so Amount 500 shows "x500". An empty reward
            // list throws here.
            StandardModel.DiamondNum = "x" + tProduct_TeamOffer.GetIAPResList()[0].Amount;
            // The icon name is "IAP_" followed by the product's primary key.
            StandardModel.TeamRwdIcon = "IAP_" + tProduct_TeamOffer.primaryKey;
            StandardModel.RwdCount = tProduct_TeamOffer.redPackAmt;
            // Fills the localized "TeamOfferTip" template with redPackVal as argument 0 and
            // redPackAmt as argument 1.
            StandardModel.RewardInfo = string.Format(LanguageManager.GetValue("TeamOfferTip"), tProduct_TeamOffer.redPackVal, tProduct_TeamOffer.redPackAmt);
            StandardModel.LimiteActive = false;
            StandardModel.MoneyNum = tProduct_TeamOffer.price;
        }

        /// <summary>
        /// Fills binding slots 0..n-1 with the rewards and hides any extra slots left over from an
        /// earlier, longer offer.
        /// </summary>
        void DisplayRwds(List<IAP.IAPRes>pList)
        {
            mList.Clear();
            int i = 0;
            for (; i < pList.Count; i++)
            {
                var item = UIBindingHelper.GetItem<PopPageBoxItem>(i, StandardModel.ItemList);
                var res = pList[i];
                UnityEngine.Vector3 tItemRotation = UnityEngine.Vector3.zero;
                UnityEngine.Vector3 tItemScale = UnityEngine.Vector3.one;
                // GetRewardIcon fills tItemRotation and tItemScale through ref, so both start at
                // identity values and are copied onto the item below.
                item.ItemIcon = UIDataUtils.GetRewardIcon (res.Id , ref tItemRotation , ref tItemScale , 1, true );
                item.ItemNum = res.Amount.ToString();
                item.mId = res.Id;
                item.IsItemOut = true;
                // The part before the first underscore is the reward type, so "FJ_3" gives "FJ"
                // and the item is flagged as a plane.
                string tType = res.Id.Split('_')[0];
                item.ItemScale = tItemScale;
                item.ItemRotation = tItemRotation;
                item.mIndex = i;
                item.IsPlane = tType == "FJ";
                mList.Add(item);
            }
            // Continues from the first unused index, so three rewards in five slots hide slots 3
            // and 4.
            for (; i < StandardModel.ItemList.Count; i++)
            {
                var item = UIBindingHelper.GetItem<PopPageBoxItem>(i, StandardModel.ItemList);
                item.IsItemOut = false;
            }
        }

        void SetTimeInfo()
        {
            // Counts down one second per call, then formats the remaining seconds with the t3 unit
            // style.
            mTotalTime--;
            StandardModel.Time = TimeFormatter.FormatTimeForPvpBounds(mTotalTime, TimeFormatter.TimeUnitType.t3);
        }
    }
}
