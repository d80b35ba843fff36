/*
 * Drives a store page that lists promoted planes, with five category filter buttons above the
 * list. OnCreate builds the buttons once. OnBringIn and OnDismiss attach and detach the message,
 * selection and timer hooks. The first refresh, and any refresh after a profile update, rebuilds
 * the plane list in batches through a coroutine and sets inited. Later filter changes only toggle
 * Active on the existing items. A repeating per-second callback updates the countdown text and
 * asks for new promotions once the timer runs out.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using XLua;
using System.Collections.Generic;

namespace VelviVo
{
    using Dravinix;
    /// <summary>
    /// Page state is shared through inited, currentCat and lastSelectedBtnIndex, so the order of
    /// selection, refresh and timer calls matters.
    /// </summary>
    public class Hypermarket_PlanePage : AbstractPage
    {
        /// <summary>
        /// Set to true whenever a refresh finds no item matching the current filter, including when
        /// there are no planes at all.
        /// </summary>
        private readonly UIBinding.BoolProperty _privateIsEmptyProperty = new UIBinding.BoolProperty();

        public bool IsEmpty
        {
            get
            {
                return this._privateIsEmptyProperty.GetValue();
            }
            set
            {
                this._privateIsEmptyProperty.SetValue(value, false);
            }
        }

        private readonly UIBinding.Collection<HypermarketPlaneItem> _privatePlaneItemList =
            new UIBinding.Collection<HypermarketPlaneItem>();

        public UIBinding.Collection<HypermarketPlaneItem> PlaneItemList
        {
            get
            {
                return this._privatePlaneItemList;
            }
        }

        private readonly UIBinding.Collection<GiveFilterBtnContext> _privateBtnList =
            new UIBinding.Collection<GiveFilterBtnContext>();

        public UIBinding.Collection<GiveFilterBtnContext> BtnList
        {
            get
            {
                return this._privateBtnList;
            }
        }

        /// <summary>
        /// False until CreatePushItem_Coroutine has finished filling PlaneItemList; RefreshPage
        /// sets it back to false to force a full rebuild.
        /// </summary>
        bool inited;

        /// <summary>
        /// Zero means no filter, matching the "All" button at index 0.
        /// </summary>
        PlaneCategory currentCat = 0;

        public override void OnCreate()
        {
            InitBtnList();
        }

        /// <summary>
        /// Lets the next selection clear the highlight on the previously chosen button.
        /// </summary>
        int lastSelectedBtnIndex = 0;

        public override void OnBringIn()
        {
            Messenger.AddListener("UserProfileUpdated", RefreshPage);
            // The handler is called directly, before it is subscribed, so each time the page is
            // shown the filter goes back to "All" and the list refreshes.
            BtnList_OnItemSelect(BtnList.GetItem(0));
            BtnList.OnItemSelect += BtnList_OnItemSelect;
            // Only restart the timer when the list already exists; otherwise the coroutine started
            // by RefreshPlaneList starts it when it finishes.
            if (inited)
            {
                CancelInvoke("UpdatePerSec");
                InvokeRepeating("UpdatePerSec", 1.0F, 1.0F);
            }


            PlaneItemList.OnItemSelect += PlaneItemList_OnItemSelect;

            // Scrolls the list back to the top each time the page is shown.
            if (rect != null)
            {
                rect.verticalNormalizedPosition = 1.0F;
            }
        }

        public ScrollRect rect;

        public override void OnDismiss()
        {
            Messenger.RemoveListener("UserProfileUpdated", RefreshPage);
            BtnList.OnItemSelect -= BtnList_OnItemSelect;
            PlaneItemList.OnItemSelect -= PlaneItemList_OnItemSelect;
            // Stops the countdown so UpdatePerSec does not run while the page is hidden.
            CancelInvoke("UpdatePerSec");
            base.OnDismiss();
        }


        void InitBtnList()
        {
            // Button index maps straight to a PlaneCategory value, so index 0 is the unfiltered
            // "All" button and indexes 1 to 4 are categories.
            for (int index = 0; index < 5; index++)
            {
                var item = UIBinding.UIBindingHelper.GetItem<GiveFilterBtnContext>(index, BtnList);
                item.cat = (PlaneCategory) index;
                if (index == 0)
                {
                    item.CatIcon = "Type_Have";
                    item.CatLabel = LanguageManager.GetValue("All");
                }
                else
                {
                    item.CatIcon = Dravinix.UIDataUtils.GetPlaneCategoryIcon(item.cat, true);
                    item.CatLabel = Dravinix.LocalizeUtils.GetPlaneCategoryLabel(item.cat);
                }
            }
        }


        void BtnList_OnItemSelect(UIBinding.ItemContext itemContext)
        {
            var temp = itemContext as GiveFilterBtnContext;
            if (temp != null)
            {
                // Clears the old highlight before setting the new one, so only one button stays
                // selected.
                BtnList.GetItem(lastSelectedBtnIndex).Selected = false;
                temp.Selected = true;
                lastSelectedBtnIndex = temp.PositionIndex;

                currentCat = temp.cat;
                RefreshPlaneList();
            }
        }

        void PlaneItemList_OnItemSelect(UIBinding.ItemContext itemContext)
        {
            var temp = itemContext as HypermarketPlaneItem;
            // Opens the buy popup with the plane id and the price shown on the item, which is the
            // promotional price while the plane is on promotion.
            PageMgr.ShowPopPage("Hypermarket_Plane_BuyPage", PageParam.Hash("planeId", temp.planeId, "price",
                temp.Price, "fromBasePage", "HypermarketPage"));
            // Clears the selection so the list holds no selected item after the popup opens.
            PlaneItemList.SelectedItem = null;
        }

        void RefreshPlaneList()
        {
            // With no built list, the full rebuild runs as a coroutine; once built, the else
            // branch below only refilters the existing items.
            if (!inited)
            {
                StopCoroutine("CreatePushItem_Coroutine");
                StartCoroutine(CreatePushItem_Coroutine());
            }
            else
            {
                int count = 0;
                for (int index = 0, length = PlaneItemList.Count; index < length; index++)
                {
                    var item = PlaneItemList.GetItem(index);
                    if (currentCat == 0)
                    {
                        item.Active = true;
                        count++;
                    }

                    else
                    {
                        var temp =
                            CfgDataCollection.GetPlaneEtcInfoCfgData(true).GetPlaneCategory(item.planeId);
                        item.Active = temp == currentCat;
                        count += item.Active ? 1 : 0;
                    }

                    // Affordability is checked again on every refilter because the player's
                    // resources may have changed since the list was built.
                    item.MoneyEnough = Dravinix.ResHelper.IsResEnough(item.costId, item.Price, false);
                }

                IsEmpty = count <= 0;
            }
        }

        private System.Collections.IEnumerator CreatePushItem_Coroutine()
        {
            {
                // Starts from the planes on promotion now, then adds earlier promoted planes that
                // are not owned and not already listed.
                var salePushPlane = Dravinix.ProfileMgr.PushPlaneProfile.GetCurrentPushPlanes();
                var everPushPlane = Dravinix.ProfileMgr.PushPlaneProfile.GetEverPushPlanes();
                for (int index = 0, length = everPushPlane.Count; index < length; index++)
                {
                    int planeId = everPushPlane[index];
                    var state = Dravinix.ProfileMgr.PlaneProfile.GetPlaneState(planeId);
                    if (state != PlaneState.Owner && !salePushPlane.Contains(planeId))
                    {
                        salePushPlane.Add(planeId);
                    }
                }

                var salePushPlane2 = Dravinix.ProfileMgr.PushPlaneProfile.GetCurrentPushPlanes();

                // 当前推送的有先显示
                int count = 0;
                if (salePushPlane.Count > 0)
                {
                    // Sort order: planes on promotion now come first, then lower category values,
                    // then higher plane ids. Example: promoted now {5}, list {3, 5, 8}, category
                    // of 8 is 1 and of 3 is 2, giving 5, 8, 3.
                    salePushPlane.Sort((x, y) =>
                    {
                        if (salePushPlane2.Contains(x) && (!salePushPlane2.Contains(y)))
                        {
                            return -1;
                        }

                        if (salePushPlane2.Contains(y) && (!salePushPlane2.Contains(x)))
                        {
                            return 1;
                        }

                        int ax = (int) Dravinix.CfgDataCollection.GetPlaneEtcInfoCfgData(true).GetPlaneCategory(x);
                        int ay = (int) Dravinix.CfgDataCollection.GetPlaneEtcInfoCfgData(true).GetPlaneCategory(y);
                        if (ax != ay)
                        {
                            return ax - ay;
                        }

                        return y - x;
                    });
                    var timeToNextRefresh = Dravinix.ProfileMgr.PushPlaneProfile.TimeToNextRefresh();

                    for (int index = 0, length = salePushPlane.Count; index < length; index++)
                    {
                        // Reuses the item at this index if one exists, so a rebuild overwrites
                        // earlier entries instead of always adding new ones.
                        var item = UIBinding.UIBindingHelper.GetItem<HypermarketPlaneItem>(index, PlaneItemList);
                        var planeId = salePushPlane[index];
                        var etcInfo = Dravinix.CfgDataCollection.GetPlaneEtcInfoCfgData(true).GetPlaneEtcInfo(planeId);
                        var status = Dravinix.ProfileMgr.PushPlaneProfile.GetPlanePushStatus(planeId);
                        item.planeId = planeId;
                        // Appending string.Empty turns the cost type into the string id used for
                        // icon, scale and affordability lookups.
                        item.costId = etcInfo.Price.CostType + string.Empty;
                        item.PriceIcon = Dravinix.UIDataUtils.GetResIcon(item.costId);
                        item.PlaneName = Dravinix.LocalizeUtils.GetPlaneName(planeId);
                        item.PlaneIcon =
                            Dravinix.UIDataUtils.GetPlaneTexture(Dravinix.CfgDataCollection.GetCoatCfgData(true)
                                .GetDefaultCoat(planeId));
                        item.CatIcon = Dravinix.UIDataUtils.GetPlaneCategoryIcon(etcInfo.Category, true);
                        item.PriceIconScale = Dravinix.UIDataUtils.GetIconScale(item.costId);

                        // A plane on promotion shows the discount, the promotional price and the
                        // time left; any other plane shows its normal cost and no timer.
                        if (status == (int) PushState.IsPushing)
                        {
                            item.HasDiscount = true;
                            item.TimeActive = true;
                            item.Discount = LocalizeUtils.GetDiscount(etcInfo.Scale);
                            item.Price = etcInfo.PshPri;
                            item.Time = LanguageManager.GetAddColonValue("Expire", AppendPos.Rear) +
                                        "<color=#93BFF4FF>" +
                                        Dravinix.TimeFormatter.FormatTime(timeToNextRefresh,
                                            TimeFormatter.TimeUnitType.t3) +
                                        "</color>";
                        }
                        else
                        {
                            item.HasDiscount = false;
                            item.TimeActive = false;
                            item.Price = etcInfo.Price.CostValue;
                        }

                        item.MoneyEnough = Dravinix.ResHelper.IsResEnough(item.costId, item.Price, false);

                        if (currentCat == 0)
                        {
                            item.Active = true;
                            count++;
                        }
                        else
                        {
                            var temp =
                                CfgDataCollection.GetPlaneEtcInfoCfgData(true).GetPlaneCategory(item.planeId);
                            item.Active = temp == currentCat;
                            count += item.Active ? 1 : 0;
                        }


                        //分批执行，每帧执行一次
                        if ((index + 1) % 6 == 0)
                        {
                            yield return Yielders.EndOfFrame;
                        }
                    }
                }

                // Called with the new list length, after all items are filled, so extra entries
                // left from a longer earlier list can be removed.
                PageHepler.RemoveMoreoutItem(salePushPlane.Count, PlaneItemList);
                inited = true;
                IsEmpty = count <= 0;
                // Cancelling first keeps only one repeating timer running when the list is rebuilt
                // while the page is open.
                CancelInvoke("UpdatePerSec");
                InvokeRepeating("UpdatePerSec", 1.0F, 1.0F);
            }
        }

        void UpdatePerSec()
        {
            var timeToNextRefresh = Dravinix.ProfileMgr.PushPlaneProfile.TimeToNextRefresh();
            for (int index = 0; index < PlaneItemList.Count; index++)
            {
                var item = PlaneItemList.GetItem(index);
                // Only promoted items show a countdown, and all of them share the same time until
                // the next refresh.
                if (item.TimeActive)
                {
                    item.Time = LanguageManager.GetAddColonValue("Expire", AppendPos.Rear) + "<color=#93BFF4FF>" +
                                Dravinix.TimeFormatter.FormatTime(timeToNextRefresh, TimeFormatter.TimeUnitType.t3) +
                                "</color>";
                }
            }

            // The flag makes the refresh request go out once, not every second while the remaining
            // time stays at or below zero.
            if (!isRequestRefreshPushPlane && timeToNextRefresh <= 0)
            {
                isRequestRefreshPushPlane = true;
                Dravinix.ProfileMgr.PushPlaneProfile.RefreshPushPlane();
            }
        }

        bool isRequestRefreshPushPlane;

        /// <summary>
        /// Runs on "UserProfileUpdated"; clearing inited makes RefreshPlaneList rebuild the whole
        /// list from profile data instead of only refiltering it.
        /// </summary>
        void RefreshPage()
        {
            inited = false;
            RefreshPlaneList();
        }
    }
}
