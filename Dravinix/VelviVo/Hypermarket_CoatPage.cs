/*
 * Shows a shop list of plane coats the player does not own yet, filtered by plane category through
 * a row of filter buttons. OnCreate builds one button per category. OnBringIn selects the first
 * button, which fills the list, and subscribes to button, item and "UserProfileUpdated" events;
 * OnDismiss removes them again. The coat list is built only while inited is false; later category
 * changes only toggle each item's Active flag and recompute IsEmpty. A profile update clears
 * inited so the list is rebuilt, and tapping a coat opens the buy popup for its id.
 */
using DG.Tweening;
using Messegers;
using System.Collections.Generic;
using UIBinding;
using UnityEngine;
using UnityEngine.UI;

namespace VelviVo
{
    using Dravinix;
    public class Hypermarket_CoatPage : AbstractPage
    {
        private readonly BoolProperty _privateIsEmptyProperty = new BoolProperty();
        private readonly Collection<HypermarketCoatItem> _privateCoatItemList = new Collection<HypermarketCoatItem>();

        private readonly Collection<GiveFilterBtnContext> _privateBtnList = new Collection<GiveFilterBtnContext>();        
        /// <summary>
        /// Position of the button currently marked Selected; it starts at 0, which matches button 0
        /// being selected on bring-in.
        /// </summary>
        private int lastSelectedBtnIndex;
        /// <summary>
        /// True once CoatItemList has been built from config; RefreshPage sets it back to false to
        /// force a rebuild.
        /// </summary>
        private bool inited;

        private PlaneCategory currentCat;

        public ScrollRect rect;

        

        /// <summary>
        /// True when the current filter leaves no active coat item; it is recomputed at the end of
        /// RefreshCoatList.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return _privateIsEmptyProperty.GetValue();
            }
            set
            {
                _privateIsEmptyProperty.SetValue(value,false);
            }
        }

        public Collection<HypermarketCoatItem> CoatItemList
        {
            get
            {
                return _privateCoatItemList;
            }
        }

        public Collection<GiveFilterBtnContext> BtnList
        {
            get
            {
                return _privateBtnList;
            }
        }

       

        public override void OnCreate()
        {
            InitBtnList();
        }

        public override void OnBringIn()
        {
            // The handler is called directly because it is not subscribed yet; this selects button
            // 0, labelled "All", and fills the list.
            BtnList_OnItemSelect(BtnList.GetItem(0));
            // RefreshPage is removed with the same method in OnDismiss, so each bring-in and
            // dismiss pair adds one listener and then removes it.
            Messenger.AddListener("UserProfileUpdated", new Callback(RefreshPage));          
            BtnList.OnItemSelect += BtnList_OnItemSelect;
            CoatItemList.OnItemSelect += CoatItemList_OnItemSelect;
            if (rect != null)
            {
                // In a Unity ScrollRect, 1 is the top of the content, so the list opens scrolled
                // to its start.
                rect.verticalNormalizedPosition = 1f;
            }
             
        }

        public override void OnDismiss()
        {
            Messenger.RemoveListener("UserProfileUpdated", new Callback(RefreshPage));          
            BtnList.OnItemSelect -= BtnList_OnItemSelect;
            CoatItemList.OnItemSelect -= CoatItemList_OnItemSelect;
            base.OnDismiss();
        }

        private void CoatItemList_OnItemSelect(ItemContext itemContext)
        {
            HypermarketCoatItem coatItem = itemContext as HypermarketCoatItem;
            PageMgr.ShowPopPage(
                    "Hypermarket_Coat_BuyPage",
                    PageParam.Hash("coatId", coatItem.id));
            // The selection is cleared right after the popup is requested, so no coat stays marked
            // as selected in the list.
            CoatItemList.SelectedItem = null;
        }

        private void InitBtnList()
        {    
            // One button for each PlaneCategory value below Count; index 0 gets the fixed
            // "Type_Have" icon and the "All" label instead of a category lookup.
            for (int i = 0; i < (int)PlaneCategory.Count; i++)
            {
                GiveFilterBtnContext btn = UIBindingHelper.GetItem<GiveFilterBtnContext>(i, this.BtnList);
                btn.cat = (PlaneCategory)i;
                if (i == 0)
                {
                    btn.CatIcon = "Type_Have";
                    btn.CatLabel = LanguageManager.GetValue("All");
                }
                else
                {
                    btn.CatIcon = UIDataUtils.GetPlaneCategoryIcon(btn.cat, true);
                    btn.CatLabel = LocalizeUtils.GetPlaneCategoryLabel(btn.cat);
                }
            }
        }

        private void BtnList_OnItemSelect(ItemContext itemContext)
        {
            GiveFilterBtnContext btn = itemContext as GiveFilterBtnContext;
            if (btn != null)
            {
                // The previous button is found by its stored index and unmarked before the new one
                // is marked, so only one button shows as selected.
                BtnList.GetItem(lastSelectedBtnIndex).Selected = false;
                btn.Selected = true;
                lastSelectedBtnIndex = btn.PositionIndex;
                currentCat = btn.cat;
                RefreshCoatList();
            }
        }

        /// <summary>
        /// Orders coats by their plane's category and then by coat id; for example, (id 5, cat 2),
        /// (id 3, cat 2) and (id 9, cat 1) become 9, 3, 5. A null list is left alone.
        /// </summary>
        public static void SortCoatEtcInfoListByDisplayOrder(List<CoatEtcInfo> coats)
        {
            if (coats == null)
            {
                return;
            }
            coats.Sort((x,y)=> {
                int catX = (int)CfgDataCollection.GetPlaneEtcInfoCfgData().GetPlaneCategory(x.plane);
                int catY = (int)CfgDataCollection.GetPlaneEtcInfoCfgData().GetPlaneCategory(y.plane);
                if(catX != catY)
                {
                    return catX - catY;
                }
                return x.id - y.id;
            });
        }

        private void RefreshCoatList()
        {            
            if (!inited)
            {
                List<CoatEtcInfo> coats = CfgDataCollection.GetCoatCfgData().GetCoatEtcInfoByType((int)CoatType.PlaneCoat);
                List<int> ownCoats = ProfileMgr.CoatProfile.GetAllOwendCoats();
                // Walks backwards so that RemoveAt does not shift entries that have not been
                // checked yet.
                for (int i = coats.Count - 1; i >= 0; i--)
                {
                    if (ownCoats.Contains(coats[i].id))
                    {
                        coats.RemoveAt(i);
                    }
                }
                int coatcount = coats.Count;
                if (coatcount > 0)
                {
                    SortCoatEtcInfoListByDisplayOrder(coats);
                    for (int i = 0; i < coatcount; i++)
                    {
                        // Item i is filled from coats[i], so the list order follows the sorted
                        // order.
                        HypermarketCoatItem coatItem = UIBindingHelper.GetItem<HypermarketCoatItem>(i, this.CoatItemList);
                        coatItem.id = coats[i].id;
                        coatItem.planeId = coats[i].plane;
                        coatItem.CatIcon = UIDataUtils.GetPlaneCategoryIcon(CfgDataCollection.GetPlaneEtcInfoCfgData().GetPlaneCategory(coatItem.planeId), true);
                        coatItem.Price = coats[i].priceValue;
                        coatItem.priceType = coats[i].priceType;
                        coatItem.PriceIcon = UIDataUtils.GetResIcon(coatItem.priceType);
                        coatItem.PlaneName = LocalizeUtils.GetPlaneName(coats[i].plane);
                        coatItem.CoatName = LocalizeUtils.GetCoatName(coats[i].id);
                        coatItem.CoatIcon = UIDataUtils.GetCoatIcon(coats[i].id);
                        coatItem.HasDiscount = false;
                        coatItem.PriceLabel = string.Empty;
                        coatItem.MoneyEnough = ResHelper.IsResEnough(coatItem.priceType, coatItem.Price);
                    }
                }
                // Runs even when coatcount is 0, which happens when every coat is already owned.
                PageHepler.RemoveMoreoutItem(coatcount, CoatItemList);
                inited = true;
            }
            
            // Runs on every call, also after a rebuild: the "All" category shows every item, and
            // any other category shows only coats whose plane is in that category.
            int itemCount = 0;
            for (int i = 0,count = CoatItemList.Count; i <count; i++)
            {
                HypermarketCoatItem coatItem = CoatItemList.GetItem(i);
  
                if (currentCat == PlaneCategory.All)
                {
                    coatItem.Active = true;
                    itemCount++;
                }
                else
                {
                    CoatEtcInfo coat = CfgDataCollection.GetCoatCfgData().GetCoatEtcInfo(coatItem.id);
                    PlaneCategory planeCat = CfgDataCollection.GetPlaneEtcInfoCfgData().GetPlaneCategory(coat.plane);
                    coatItem.Active = (planeCat == currentCat);
                    itemCount += coatItem.Active ? 1 : 0;
                }
                // Affordability is checked again each time, because the player's resources may
                // have changed since the item was built.
                coatItem.MoneyEnough = ResHelper.IsResEnough(coatItem.priceType, coatItem.Price);
            }
            // For example, a category whose coats are all owned leaves itemCount at 0, so IsEmpty
            // becomes true.
            IsEmpty = itemCount <= 0;
        }

        private void RefreshPage()
        {
            // Forces a rebuild so that newly owned coats drop out, while currentCat keeps the
            // chosen filter.
            inited = false;
            RefreshCoatList();
        }
    }
}
