/*
 * Holds the bindable state of a gift-offer purchase popup and sends the purchase when the player
 * confirms. Each property wraps a UIBinding property, so setting it updates the bound UI. The page
 * fills ItemList with reward slots and writes mId and mType while setting up, and SureClick later
 * reads them to look up the store product id. After a purchase request, or after the daily-offer
 * refusal tip, the popup closes. A holiday offer that contains a plane the player already owns
 * shows a tip and returns without closing.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UIBinding;
using ObscuredTypes;
using Dravinix;
using UnityEngine.SceneManagement;
namespace VelviVo
{
    public class PopPage_GiftRwdModel : AbstractMode
    {
        /// <summary>
        /// The owning page goes to the base model, which this class relies on for OnTapClose.
        /// </summary>
        public PopPage_GiftRwdModel(PopPage_GiftRwdPage pPopPage_GiftRwdPage) : base(pPopPage_GiftRwdPage) { }
        
        private readonly UIBinding.Property<string> _privateTitleProperty = new UIBinding.Property<string>();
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
        /// <summary>
        /// Exposed without a setter, so bindings always see this one instance; the page reuses its
        /// slots by index instead of replacing the collection.
        /// </summary>
        private readonly UIBinding.Collection<PopPageBoxItem> _privateItemList = new UIBinding.Collection<PopPageBoxItem>();
        public UIBinding.Collection<PopPageBoxItem> ItemList
        {
            get
            {
                return _privateItemList;
            }
        }
        /// <summary>
        /// The page sets this to true only for holiday, novice and weekend offers, and it decides
        /// whether the countdown runs.
        /// </summary>
        private readonly UIBinding.BoolProperty _privateLimiteActiveProperty = new UIBinding.BoolProperty();
        public bool LimiteActive
        {
            get
            {
                return _privateLimiteActiveProperty.GetValue();
            }
			set
            {
                _privateLimiteActiveProperty.SetValue(value);
            }
        }
        /// <summary>
        /// The page sets this to false only for team offers, which show DiamondNum, TeamRwdIcon and
        /// RewardInfo instead of the reward row.
        /// </summary>
        private readonly UIBinding.BoolProperty _privateHorizontalActiveProperty = new UIBinding.BoolProperty();
        public bool HorizontalActive
        {
            get
            {
                return _privateHorizontalActiveProperty.GetValue();
            }
			set
            {
                _privateHorizontalActiveProperty.SetValue(value);
            }
        }
        private readonly UIBinding.Property<string> _privateDiamondNumProperty = new UIBinding.Property<string>();
        public string DiamondNum
        {
            get
            {
                return _privateDiamondNumProperty.GetValue();
            }
			set
            {
                _privateDiamondNumProperty.SetValue(value);
            }
        }
        private readonly UIBinding.Property<string> _privateRewardInfoProperty = new UIBinding.Property<string>();
        public string RewardInfo
        {
            get
            {
                return _privateRewardInfoProperty.GetValue();
            }
			set
            {
                _privateRewardInfoProperty.SetValue(value);
            }
        }
        /// <summary>
        /// Filled from the team offer's redPackAmt.
        /// </summary>
        private readonly UIBinding.IntProperty _privateRwdCountProperty = new UIBinding.IntProperty();
        public int RwdCount
        {
            get
            {
                return _privateRwdCountProperty.GetValue();
            }
			set
            {
                _privateRwdCountProperty.SetValue(value);
            }
        }
        /// <summary>
        /// Holds either the countdown text, refreshed every second, or the localized "Expired"
        /// text.
        /// </summary>
        private readonly UIBinding.Property<string> _privateTimeProperty = new UIBinding.Property<string>();
        public string Time
        {
            get
            {
                return _privateTimeProperty.GetValue();
            }
			set
            {
                _privateTimeProperty.SetValue(value);
            }
        }
        private readonly UIBinding.Property<string> _privateMoneyNumProperty = new UIBinding.Property<string>();
        public string MoneyNum
        {
            get
            {
                return _privateMoneyNumProperty.GetValue();
            }
			set
            {
                _privateMoneyNumProperty.SetValue(value);
            }
        }
        private readonly UIBinding.Property<string> _privateTeamRwdIconProperty = new UIBinding.Property<string>();
        public string TeamRwdIcon
        {
            get
            {
                return _privateTeamRwdIconProperty.GetValue();
            }
			set
            {
                _privateTeamRwdIconProperty.SetValue(value);
            }
        }
		
        /// <summary>
        /// Holds the product config's primary key; SureClick maps it through FindProductID to the
        /// id that IAPManager purchases.
        /// </summary>
        public string mId;
        public IAP.IAPType mType;
        
        /// <summary>
        /// Daily offers are gated by the profile's daily allowance. Holiday offers are checked for
        /// duplicate planes. Every other type goes straight to purchase.
        /// </summary>
        public void SureClick()
        {
            if (mType == IAP.IAPType.DailyOffer)
            {
                // If today's daily offer was already bought, only the "TodayPurchased" tip
                // appears, and the popup still closes below.
                if (ProfileMgr.IAPRecordProfile.CanReceiveDailyOffer())
                    Singleton<IAPManager>.Inst.PurchaseProduct(CfgDataCollection.GetProductIdCfgData(true).FindProductID(mId), 1);
                else
                    MonoSingleton<TipsMar>.Inst.Create("TodayPurchased", TipsType.Common);
            }
            else
            {
                if (mType == IAP.IAPType.HolidayOffer)
                {
                    // Uses the mapped product id, not mId itself, as the key for the holiday
                    // product config.
                    var tProduct_HolidayOffer = CfgDataCollection.GetIAPProductCfgData(true).Take<IAP.IAPProduct_HolidayOffer>(
                            CfgDataCollection.GetProductIdCfgData(true).FindProductID(mId));
                    for (int i = 0; i < tProduct_HolidayOffer.ResList.Count; i++)
                    {
                        // A reward id such as "FJ_12" yields plane id 12. If that plane is already
                        // owned, the purchase is blocked. A non-numeric part after the underscore
                        // makes int.Parse throw FormatException.
                        if (tProduct_HolidayOffer.ResList[i].Id.StartsWith("FJ_") && ProfileMgr.PlaneProfile.OwnerPlanes.Contains(int.Parse(tProduct_HolidayOffer.ResList[i].Id.Split('_')[1])))
                        {
                            MonoSingleton<TipsMar>.Inst.Create("AlreadyOwnedPlane", TipsType.Common);
                            return;
                        }
                    }
                }
                Singleton<IAPManager>.Inst.PurchaseProduct(CfgDataCollection.GetProductIdCfgData(true).FindProductID(mId), 1);
            }
            // Reached on every path except the owned-plane early return.
            OnTapClose();
        }
    }
}
