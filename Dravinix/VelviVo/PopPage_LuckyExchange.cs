/*
 * Pop-up page for spending lucky coins: its list holds one LuckyExchangeContext per lucky-coin
 * exchange config entry, built by a coroutine on the first bring-in and only refreshed afterwards.
 * While shown it listens for "UserProfileUpdated" to refresh the coin balance and each entry's
 * affordability and ownership flags; on dismiss it stops listening and hides the last bubble.
 */
namespace VelviVo
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UIBinding;
    using UnityEngine;
    using Dravinix;

    public class PopPage_LuckyExchange : AbstractPage
    {
        private readonly Property<string> _privateTitleProperty;
        private readonly IntProperty _privateCoinLProperty;
        private readonly Collection<LuckyExchangeContext> _privateExchangeList;
        /// <summary>
        /// Set only at the end of InitList, after every config entry has become a list item.
        /// </summary>
        private bool inited;

        public PopPage_LuckyExchange()
        {
            this._privateTitleProperty = new Property<string>();
            this._privateCoinLProperty = new IntProperty();
            this._privateExchangeList = new Collection<LuckyExchangeContext>();
        }

        private IEnumerator InitList()
        {
            // A null data list skips the loop but still marks the page as initialised, leaving the
            // list empty.
            List<ResExchangeItem> items = CfgDataCollection.GetResExchangeCfgData_LuckyCoin(true).DataList;
            if (items != null)
            {
                int i = 0;
                int icount = items.Count;
                while (i < icount)
                {
                    ResExchangeItem item = items[i];
                    LuckyExchangeContext lbtn = UIBindingHelper.GetItem<LuckyExchangeContext>(i, this.ExchangeList);
                    string toRes = item.toRes;
                    // Fresh per item: GetRewardIcon may change them through ref, while plane
                    // entries keep zero rotation and unit scale.
                    Vector3 euler = Vector3.zero;
                    Vector3 scale = Vector3.one;
                    lbtn.id = item.id;
                    lbtn.CostVal = item.fromAmount;
                    lbtn.MoneyEnough = ResHelper.IsResEnough(item.fromRes, item.fromAmount, false);
                    lbtn.CanExchange = true;
                    // Plane rewards look like "FJ_12": the id after the underscore picks the small
                    // sprite and category icon, the amount is fixed at 1, and CanExchange becomes
                    // false if plane 12 is already owned.
                    if (toRes.StartsWith("FJ_"))
                    {
                        int planeId = int.Parse(toRes.Split(new char[] { '_' })[1]);
                        lbtn.Target.resId = "FJ_" + planeId;
                        lbtn.Target.Amt = 1;
                        lbtn.Target.IsPlane = true;
                        lbtn.Target.Icon = Dravinix.UIDataUtils.GetPlaneSamllSprite(planeId);
                        PlaneCategory planeCategory = CfgDataCollection.GetPlaneEtcInfoCfgData(true).GetPlaneCategory(planeId);
                        lbtn.Target.CatIcon = Dravinix.UIDataUtils.GetPlaneCategoryIcon(planeCategory, true);
                        lbtn.Target.IconEuler = euler;
                        lbtn.Target.IconScale = scale;
                        lbtn.CanExchange = !ProfileMgr.PlaneProfile.ContainsPlane(planeId);
                        lbtn.BgIcon = "Item_Box_2";
                    }
                    else
                    {
                        // Any other reward keeps its raw resId and config amount, and CanExchange
                        // stays true.
                        lbtn.Target.resId = toRes;
                        lbtn.Target.Amt = item.toAmount;
                        lbtn.Target.IsPlane = false;
                        lbtn.Target.Icon = Dravinix.UIDataUtils.GetRewardIcon(toRes, ref euler, ref scale, 0, true);
                        lbtn.Target.IconEuler = euler;
                        lbtn.Target.IconScale = scale;
                        lbtn.BgIcon = "Item_Box";
                    }
                    // Yields one frame after every tenth item (i = 9, 19, ...), spreading a long
                    // list over several frames.
                    if (((i + 1) % 10) == 0)
                    {
                        yield return null;
                    }
                    i++;
                }
            }
            this.inited = true;
        }

        public void OnTapClose()
        {
            base.Hide();
        }

        public override void OnBringIn()
        {
            // The first bring-in builds the list; later ones only re-check the items already
            // built.
            if (!this.inited)
            {
                base.StartCoroutine(this.InitList());
            }
            else
            {
                this.RefreshList();
            }
            this.CoinL = ResHelper.GetResAmount("coinL");
            // Paired with the RemoveListener in OnDismiss, so the callback runs while the page is
            // up.
            Messenger.AddListener("UserProfileUpdated", new Messegers.Callback(this.OnUserProfileUpdate));
        }

        public override void OnCreate()
        {
            // The title is set once at creation rather than on each bring-in.
            this.Title = LanguageManager.GetValue("LuckyCoinExchange");
        }

        public override void OnDismiss()
        {
            Messenger.RemoveListener("UserProfileUpdated", new Messegers.Callback(this.OnUserProfileUpdate));
            if (MonoSingletonAC<BubbleManager>.Exist())
            {
                // Closes a bubble still open, such as one from an item's long press, but only if a
                // BubbleManager instance exists.
                MonoSingletonAC<BubbleManager>.Inst.HideLastBubble();
            }
            base.OnDismiss();
        }

        private void OnUserProfileUpdate()
        {
            this.CoinL = ResHelper.GetResAmount("coinL");
            this.RefreshList();
        }

        private void RefreshList()
        {
            int index = 0;
            int count = this.ExchangeList.Count;
            // For plane items the id is parsed again from resId, e.g. "FJ_12" gives 12, to recheck
            // ownership; every item's MoneyEnough is recomputed from the current coinL amount and
            // its CostVal.
            while (index < count)
            {
                int num4;
                LuckyExchangeContext item = this.ExchangeList.GetItem(index);
                if (item.Target.IsPlane)
                {
                    num4 = int.Parse(item.Target.resId.Split(new char[] { '_' })[1]);
                    item.CanExchange = !ProfileMgr.PlaneProfile.ContainsPlane(num4);
                }
                item.MoneyEnough = ResHelper.IsResEnough("coinL", item.CostVal, false);
                index++;
            }
        }

        public int CoinL
        {
            get
            {
                return this._privateCoinLProperty.GetValue();
            }
            set
            {
                this._privateCoinLProperty.SetValue(value, false);
            }
        }

        public Collection<LuckyExchangeContext> ExchangeList
        {
            get
            {
                return this._privateExchangeList;
            }
        }

        public string Title
        {
            get
            {
                return this._privateTitleProperty.GetValue();
            }
            set
            {
                this._privateTitleProperty.SetValue(value, false);
            }
        }
    }
}
