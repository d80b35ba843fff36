/*
 * Backs one entry of the lucky-coin exchange list; PopPage_LuckyExchange fills Target with the
 * reward and sets id, CostVal, MoneyEnough, CanExchange and BgIcon. Tapping the exchange button
 * checks connectivity, then ownership, then funds before sending the request. Tapping a plane or
 * "TZ_" reward redirects to a close-up view, while a long press on any other reward shows or hides
 * a detail bubble.
 */
namespace VelviVo
{
    using System;
    using UIBinding;
    using UnityEngine;
    using Dravinix;

    public class LuckyExchangeContext : ItemContext
    {
        public int id;
        /// <summary>
        /// Never null after construction; the list page writes resId, Amt, IsPlane and the icons
        /// straight into it.
        /// </summary>
        public LuckyRewardContext Target = new LuckyRewardContext();
        private readonly IntProperty _privateCostValProperty = new IntProperty();
        private readonly BoolProperty _privateMoneyEnoughProperty = new BoolProperty();
        private readonly BoolProperty _privateCanExchangeProperty = new BoolProperty();
        private readonly Property<string> _privateBgIconProperty = new Property<string>();

        public void OnLongPress(object[] param)
        {
            // Plane and "TZ_" rewards get no bubble, and an empty param array is ignored; param[0]
            // must be a boxed int or the cast throws.
            if ((!this.Target.IsPlane && !this.Target.resId.StartsWith("TZ_")) && (param.Length > 0))
            {
                int num = (int) param[0];
                // A value of 1 shows the bubble keyed by this reward's resId; any other value
                // hides it.
                if (num == 1)
                {
                    MonoSingletonAC<BubbleManager>.Inst.Show("LuckyRewardBubble", BubbleDirection.Auto, PageParam.Hash(new object[] { "rewardId", this.Target.resId }));
                }
                else
                {
                    MonoSingletonAC<BubbleManager>.Inst.Hide("LuckyRewardBubble");
                }
            }
        }

        public void OnTapExchange()
        {
            // The first failing check only shows a message: no network, then CanExchange false
            // (set by the list page only for an owned plane), then too few coins.
            if (!Common.Utility.InternetReachabe)
            {
                PageHepler.ShowDisconnectPage();
            }
            else if (!this.CanExchange)
            {
                MonoSingleton<TipsMar>.Inst.Create("AlreadyOwnPlane", TipsType.Warning);
            }
            else if (!this.MoneyEnough)
            {
                MonoSingleton<TipsMar>.Inst.Create("ExchangeFailed", TipsType.Warning);
            }
            else
            {
                // Requests the exchange of this entry's config id with a count of 1.
                ProfileUtils.RequestResExchange_LuckyCoin(this.id, 1);
            }
        }

        public void OnTapRes()
        {
            if (this.Target.IsPlane || this.Target.resId.StartsWith("TZ_"))
            {
                // Parses the number after the first underscore, e.g. "FJ_12" gives 12; for "TZ_7"
                // it gives coat id 7, and the plane id is then read from that coat's config.
                int num = int.Parse(this.Target.resId.Split(new char[] { '_' })[1]);
                int coatId = 0;
                if (this.Target.resId.StartsWith("TZ_"))
                {
                    coatId = num;
                    CoatEtcInfo coatEtcInfo = CfgDataCollection.GetCoatCfgData(true).GetCoatEtcInfo(num);
                    num = coatEtcInfo.plane;
                }
                // Leaves the lucky chest first if active, then passes the chest page's ActiveIndex
                // (0 if the page is not found) with planeId and coatId, which stays 0 for plain
                // planes.
                if (MonoSingleton<LuckyChestManager>.Inst.IsInLucky)
                {
                    MonoSingleton<LuckyChestManager>.Inst.ExitLuckyChestPage();
                }
                LuckyChestPage page = PageMgr.GetPage("LuckyChestPage", null, false, null) as LuckyChestPage;
                int index = (page == null) ? 0 : page.ActiveIndex;
                PageHepler.RedircetToBasePage("CloseUpPage", "LuckyChestPage", null, null, "PopPage_LuckyExchange", PageParam.Hash(new object[] { "index", index, "planeId", num, "coatId", coatId }));
            }
        }

        public bool CanExchange
        {
            get
            {
                return this._privateCanExchangeProperty.GetValue();
            }
            set
            {
                this._privateCanExchangeProperty.SetValue(value, false);
            }
        }

        public int CostVal
        {
            get
            {
                return this._privateCostValProperty.GetValue();
            }
            set
            {
                this._privateCostValProperty.SetValue(value, false);
            }
        }

        public Property<string> BgIconProperty
        {
            get
            {
                return this._privateBgIconProperty;
            }
        }

        public string BgIcon
        {
            get
            {
                return this.BgIconProperty.GetValue();
            }
            set
            {
                this.BgIconProperty.SetValue(value, false);
            }
        }

        public bool MoneyEnough
        {
            get
            {
                return this._privateMoneyEnoughProperty.GetValue();
            }
            set
            {
                this._privateMoneyEnoughProperty.SetValue(value, false);
            }
        }
    }
}
