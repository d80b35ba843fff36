/*
 * Shows avatar boxes in four numbered categories (1 to 4), each bound to its own collection,
 * together with a detail panel for the selected box, and lets the player equip, buy or go to
 * another page. When the page is shown, a coroutine fills the four collections one per frame,
 * sizes their grids, then scrolls to the current box. Meanwhile RefreshSelected fills the detail
 * properties right away. A selection in any collection goes through Avatar_OnItemSelect, which
 * keeps one selectedItem across all four lists. While the page is shown, profile updates recompute
 * the item states: 1 current, 0 owned, 2 not owned.
 */
using System.Collections;
using System.Collections.Generic;
using UIMark;
using UIBinding;
using UnityEngine;
using UnityEngine.UI;
using AvatarBoxContext = VelviVo.AvatarContext;

namespace VelviVo
{
    using Dravinix;
    public class AvatarEdit_AvatarBox : AbstractPage
    {
        /// <summary>
        /// Bound values for the detail panel. They are rewritten as a set by RefreshSelected,
        /// except that the cost fields change only for unowned type 2 boxes.
        /// </summary>
        private readonly Property<string> _privateSelectedAvatarBoxProperty = new Property<string>();
        private readonly Property<string> _privateSelectedTypeProperty = new Property<string>();
        private readonly Property<string> _privateSelectedLimitProperty = new Property<string>();
        private readonly IntProperty _privateSelectedStateProperty = new IntProperty();
        private readonly Property<string> _privateSelectedCostIconProperty = new Property<string>();
        private readonly IntProperty _privateSelectedCostValProperty = new IntProperty();
        private readonly BoolProperty _privateSelectedMoneyEnoughProperty = new BoolProperty();
        /// <summary>
        /// Grid heights for the pay, vip and festival sections. OnCreate gives them starting
        /// values, and RefreshAvatarList replaces them with values from CalcRectSize, whose x is
        /// always 0.
        /// </summary>
        private readonly Vector2Property _privatePaySizeProperty = new Vector2Property();
        private readonly Vector2Property _privateVipSizeProperty = new Vector2Property();
        private readonly Vector2Property _privateFestivalSizeProperty = new Vector2Property();
        private readonly BoolProperty _privateHasFestivalProperty = new BoolProperty();
        private readonly Collection<AvatarBoxContext> _privateFreeList = new Collection<AvatarBoxContext>();
        private readonly Collection<AvatarBoxContext> _privatePayList = new Collection<AvatarBoxContext>();
        private readonly Collection<AvatarBoxContext> _privateVipList = new Collection<AvatarBoxContext>();
        private readonly Collection<AvatarBoxContext> _privateFestivalList = new Collection<AvatarBoxContext>();

        public ScrollRect scroll;
        public GridLayoutGroup payGrid;
        public GridLayoutGroup vipGrid;
        public GridLayoutGroup festivalGrid;
        /// <summary>
        /// One selection shared by all four lists, so selecting in one list clears the Selected
        /// flag of the item picked in another.
        /// </summary>
        private AvatarBoxContext selectedItem;
        /// <summary>
        /// The item last known to be the current box, kept so a later profile update can turn its
        /// state back to 0 once another box is equipped.
        /// </summary>
        private AvatarBoxContext lastEquippedItem;
        /// <summary>
        /// Index of the current box within its own list. Every list refresh can write it, but only
        /// the list holding the current id matches, which FocusToCurrentAvatarBoxItem relies on.
        /// </summary>
        private int selectedIndex;

        public string SelectedAvatarBox
        {
            get
            {
                return _privateSelectedAvatarBoxProperty.GetValue();
            }
            set
            {
                _privateSelectedAvatarBoxProperty.SetValue(value, false);
            }
        }
        public string SelectedType
        {
            get
            {
                return _privateSelectedTypeProperty.GetValue();
            }
            set
            {
                _privateSelectedTypeProperty.SetValue(value, false);
            }
        }
        public string SelectedLimit
        {
            get
            {
                return _privateSelectedLimitProperty.GetValue();
            }
            set
            {
                _privateSelectedLimitProperty.SetValue(value, false);
            }
        }
        public int SelectedState
        {
            get
            {
                return _privateSelectedStateProperty.GetValue();
            }
            set
            {
                _privateSelectedStateProperty.SetValue(value, false);
            }
        }
        public string SelectedCostIcon
        {
            get
            {
                return _privateSelectedCostIconProperty.GetValue();
            }
            set
            {
                _privateSelectedCostIconProperty.SetValue(value, false);
            }
        }
        public int SelectedCostVal
        {
            get
            {
                return _privateSelectedCostValProperty.GetValue();
            }
            set
            {
                _privateSelectedCostValProperty.SetValue(value, false);
            }
        }
        public bool SelectedMoneyEnough
        {
            get
            {
                return _privateSelectedMoneyEnoughProperty.GetValue();
            }
            set
            {
                _privateSelectedMoneyEnoughProperty.SetValue(value, false);
            }
        }
        public Vector2 PaySize
        {
            get
            {
                return _privatePaySizeProperty.GetValue();
            }
            set
            {
                _privatePaySizeProperty.SetValue(value, false);
            }
        }
        public Vector2 VipSize
        {
            get
            {
                return _privateVipSizeProperty.GetValue();
            }
            set
            {
                _privateVipSizeProperty.SetValue(value, false);
            }
        }
        public Vector2 FestivalSize
        {
            get
            {
                return _privateFestivalSizeProperty.GetValue();
            }
            set
            {
                _privateFestivalSizeProperty.SetValue(value, false);
            }
        }
        public bool HasFestival
        {
            get
            {
                return _privateHasFestivalProperty.GetValue();
            }
            set
            {
                _privateHasFestivalProperty.SetValue(value, false);
            }
        }
        public Collection<AvatarBoxContext> FreeList
        {
            get
            {
                return _privateFreeList;
            }
        }
        public Collection<AvatarBoxContext> PayList
        {
            get
            {
                return _privatePayList;
            }
        }
        public Collection<AvatarBoxContext> VipList
        {
            get
            {
                return _privateVipList;
            }
        }
        public Collection<AvatarBoxContext> FestivalList
        {
            get
            {
                return _privateFestivalList;
            }
        }
        /// <summary>
        /// Subscribes the same handler to all four collections; OnDestroy removes these four
        /// subscriptions, so the two must stay matched.
        /// </summary>
        public override void OnCreate()
        {
            ((Collection)FreeList).OnItemSelect += Avatar_OnItemSelect;
            ((Collection)PayList).OnItemSelect += Avatar_OnItemSelect;
            ((Collection)VipList).OnItemSelect += Avatar_OnItemSelect;
            ((Collection)FestivalList).OnItemSelect += Avatar_OnItemSelect;
            PaySize = new Vector2(1048, 544);
            VipSize = new Vector2(1048, 272);
            FestivalSize = new Vector2(1048, 272);
        }
        public override void OnBringIn()
        {
            if (scroll != null)
            {
                scroll.verticalNormalizedPosition = 1f;
            }
            // RefreshSelected runs before the coroutine has filled any list, so the detail panel
            // shows the current box at once.
            StartCoroutine(RefreshAvatarList_Coroutine());
            RefreshSelected(ProfileMgr.OwnAvatar.GetCurrentAvatarBoxId());
            // Added on every bring-in and removed in OnDismiss, so each showing holds exactly one
            // subscription.
            Messenger.AddListener("UserProfileUpdated", OnUserProfileUpdate);
        }
        public override void OnDismiss()
        {
            Messenger.RemoveListener("UserProfileUpdated", OnUserProfileUpdate);
            // Stops a list refresh still running, so FocusToCurrentAvatarBoxItem never runs after
            // the page is dismissed.
            StopAllCoroutines();
            base.OnDismiss();
        }
        public override void OnDestroy()
        {
            ((Collection)FreeList).OnItemSelect -= Avatar_OnItemSelect;
            ((Collection)PayList).OnItemSelect -= Avatar_OnItemSelect;
            ((Collection)VipList).OnItemSelect -= Avatar_OnItemSelect;
            ((Collection)FestivalList).OnItemSelect -= Avatar_OnItemSelect;
            base.OnDestroy();
        }
        private void OnUserProfileUpdate()
        {
            if (lastEquippedItem != null)
            {
                // Owned and current gives 1, owned only gives 0, not owned gives 2. For example,
                // after another box is equipped, the old current item drops from 1 to 0.
                lastEquippedItem.State = ProfileMgr.OwnAvatar.IsBoxOwn(lastEquippedItem.Id) ? (lastEquippedItem.Id == ProfileMgr.OwnAvatar.GetCurrentAvatarBoxId() ? 1 : 0) : 2;
            }
            // Passing selectedItem re-runs the selection refresh. Nothing is refreshed until the
            // list refresh has set selectedItem.
            if (selectedItem == null)
            {
                return;
            }
            Avatar_OnItemSelect(selectedItem);
            // The state is recomputed after the select call, using the same rule as for
            // lastEquippedItem.
            selectedItem.State = ProfileMgr.OwnAvatar.IsBoxOwn(selectedItem.Id) ? (selectedItem.Id == ProfileMgr.OwnAvatar.GetCurrentAvatarBoxId() ? 1 : 0) : 2;
            if (selectedItem.State == 1)
            {
                // Moves the "current" marker to the selected item when it is now the equipped box,
                // so the next update can demote it.
                lastEquippedItem = selectedItem;
            }
        }

        private void RefreshSelected(string id)
        {
            // Builds a key from the box id followed by the current avatar value.
            SelectedAvatarBox = id + ProfileMgr.OwnAvatar.GetCurrentAvatar();
            AvatarBoxInfo info = CfgDataCollection.GetOwnAvatarCfgData(true).GetAvatarBoxInfo(id);
            SelectedType = LocalizeUtils.GetAvatarBoxName(id, info.type);

            // Type 3 boxes show the premium text; every other type shows the valid-time label
            // followed by the perpetual text.
            SelectedLimit = info.type == 3
                ? LanguageManager.GetValue("ForPremiumUse")
                : LanguageManager.GetAddColonValue("ValidTime", AppendPos.Rear) + LanguageManager.GetValue("Perpetuity");

            // Owned boxes get state 1 or 0 whatever their type. Only unowned boxes take the
            // type-specific branches below.
            if (ProfileMgr.OwnAvatar.IsBoxOwn(id))
            {
                SelectedState = id == ProfileMgr.OwnAvatar.GetCurrentAvatarBoxId() ? 1 : 0;
            }
            else
            {
                // An unowned type 1 box matches none of these branches, so SelectedState keeps its
                // previous value. State 2 here means buyable, narrower than the list item state 2.
                if (info.type == 2)
                {
                    SelectedState = 2;
                    SelectedCostIcon = UIDataUtils.GetResIcon(info.priceType);
                    SelectedCostVal = info.priceVal;
                    // Sets whether the player holds enough of the price resource, so the view can
                    // react to a purchase the player can't afford.
                    SelectedMoneyEnough = ResHelper.IsResEnough(info.priceType, info.priceVal, false);
                }
                else if (info.type == 3)
                {
                    SelectedState = 3;
                }
                else if (info.type == 4)
                {
                    SelectedState = 4;
                }
            }
        }

        private void Avatar_OnItemSelect(ItemContext itemContext)
        {
            // Input that isn't an AvatarBoxContext skips straight to clearing the collections' own
            // selections.
            AvatarBoxContext context = itemContext as AvatarBoxContext;
            bool vip = ProfileMgr.VipProfile.IsVip();

            if (context != null)
            {
                if (selectedItem != null)
                {
                    selectedItem.Selected = false;
                }
                context.Selected = true;
                selectedItem = context;
                RefreshSelected(context.Id);

                AvatarBoxInfo info = CfgDataCollection.GetOwnAvatarCfgData(true).GetAvatarBoxInfo(context.Id);
                // Type 1 boxes carry no marks. For other types the click mark is set, and for type
                // 3 boxes a VIP player also gets the VIP mark set. This mirrors how
                // RefreshAvatarList decides TipVisible.
                if (info.type != 1)
                {
                    MonoSingleton<MarkManager>.Inst.SetMarkClicked("AvatarBox", context.Id);
                    if (vip && info.type == 3)
                    {
                        MonoSingleton<MarkManager>.Inst.SetMarkVipClicked("AvatarBox", context.Id);
                    }
                }
                if (context.TipVisible)
                {
                    context.TipVisible = false;
                }
            }

            // Each collection's own SelectedItem is cleared every time, so the selection lives
            // only in selectedItem and the items' Selected flags.
            FreeList.SelectedItem = null;
            PayList.SelectedItem = null;
            VipList.SelectedItem = null;
            FestivalList.SelectedItem = null;
        }

        private void RefreshAvatarList(int avatarType, Collection<AvatarBoxContext> collection)
        {
            // Items are reused by index through GetItem. RemoveMoreoutItem then drops any left
            // over past avatarCnt, so a shorter list shrinks the collection.
            List<AvatarBoxInfo> avatarList = CfgDataCollection.GetOwnAvatarCfgData(true).GetAllBoxInfo(avatarType);
            int avatarCnt = avatarList.Count;
            for (int i = 0; i < avatarCnt; ++i)
            {
                AvatarBoxInfo info = avatarList[i];
                AvatarBoxContext context = UIBindingHelper.GetItem<AvatarBoxContext>(i, collection);
                context.Id = info.id;
                context.Icon = UIDataUtils.GetAvatarBoxIcon(info.id);
                string currentAvatarBoxId = ProfileMgr.OwnAvatar.GetCurrentAvatarBoxId();
                // Same state rule as OnUserProfileUpdate: 1 current, 0 owned, 2 not owned.
                context.State = ProfileMgr.OwnAvatar.IsBoxOwn(info.id) ? (context.Id == currentAvatarBoxId ? 1 : 0) : 2;
                if (context.Id == currentAvatarBoxId)
                {
                    context.Selected = true;
                    selectedIndex = i;
                }
                else
                {
                    context.Selected = false;
                }
                // State 1 holds exactly when the id is the current box, so the current box becomes
                // both selectedItem and lastEquippedItem.
                if (context.State == 1)
                {
                    lastEquippedItem = context;
                    selectedItem = context;
                }

                // Free boxes never show a tip. Other boxes show it until marked clicked, and type
                // 3 boxes keep it until the VIP mark is also set.
                if (avatarType == 1)
                {
                    context.TipVisible = false;
                }
                else
                {
                    context.TipVisible = !MonoSingleton<MarkManager>.Inst.CheckIfMarkClicked("AvatarBox", info.id);
                    if (!context.TipVisible && avatarType == 3)
                    {
                        context.TipVisible = !MonoSingleton<MarkManager>.Inst.CheckIfMarkVipClicked("AvatarBox", info.id);
                    }
                }
            }
            PageHepler.RemoveMoreoutItem(avatarCnt, collection);

            Vector2 rectSelfSize = CalcRectSize(avatarCnt);
            // Type 1 has no size property, so its computed size is discarded.
            switch (avatarType)
            {
                case 2:
                    PaySize = rectSelfSize;
                    break;
                case 3:
                    VipSize = rectSelfSize;
                    break;
                case 4:
                    FestivalSize = rectSelfSize;
                    // An empty festival list hides that section, and FocusToCurrentAvatarBoxItem
                    // then skips the festival grid.
                    HasFestival = avatarCnt > 0;
                    break;
            }
        }

        private void FocusToCurrentAvatarBoxItem()
        {
            // The grid is picked from the current box's type, and its child at selectedIndex is
            // used as the target. This assumes grid children are in the same order as the list
            // items.
            AvatarBoxInfo info = CfgDataCollection.GetOwnAvatarCfgData(true).GetAvatarBoxInfo(ProfileMgr.OwnAvatar.GetCurrentAvatarBoxId());
            RectTransform targetRect = null;
            switch (info.type)
            {
                case 2:
                    targetRect = payGrid.transform.GetChild(selectedIndex).GetComponent<RectTransform>();
                    break;
                case 3:
                    targetRect = vipGrid.transform.GetChild(selectedIndex).GetComponent<RectTransform>();
                    break;
                case 4:
                    if (HasFestival)
                    {
                        targetRect = festivalGrid.transform.GetChild(selectedIndex).GetComponent<RectTransform>();
                    }
                    break;
            }
            // A current box of type 1, or a festival box with no festival section, leaves
            // targetRect null, and the scroll goes back to the top.
            if (scroll != null)
            {
                if (targetRect != null)
                {
                    ScrollRectExtend.Move2TargetPosition(scroll, targetRect);
                }
                else
                {
                    scroll.verticalNormalizedPosition = 1f;
                }
            }
        }

        /// <summary>
        /// 计算Grid的尺寸，grid自带的算方式有问题，Unity官方计算的预制件的尺寸也错误
        /// </summary>
        /// <param name="itemCnt"></param>
        /// <returns><see cref="Vector2"/></returns>
        private Vector2 CalcRectSize(int itemCnt)
        {
            int cntPerRow = payGrid.constraintCount;
            // Row count is the ceiling of itemCnt / cntPerRow, with at least one row. With 4 per
            // row: 9 items gives 8/4+1 = 3 rows, 8 gives 7/4+1 = 2, and 0 gives 0/4+1 = 1.
            int row = (Mathf.Max(itemCnt - 1, 0) / cntPerRow) + 1;
            // Each row adds cell height plus spacing, and one spacing is removed for the last row.
            // For example, cell 256, spacing 16, no padding and 3 rows gives 3*272-16 = 800.
            float height = (payGrid.cellSize.y + payGrid.spacing.y) * row + payGrid.padding.top + payGrid.padding.bottom - payGrid.spacing.y;
            // Uses payGrid's layout and offset for every section, so the vip and festival grids
            // are sized as if laid out the same way.
            float y = height - payGrid.GetComponent<RectTransform>().anchoredPosition.y;
            return new Vector2(0f, y);
        }

        private IEnumerator RefreshAvatarList_Coroutine()
        {
            // type++ passes 1, 2, 3, 4 in turn, matching the free, pay, vip and festival
            // collections. Each yield defers the next list to a later frame.
            int type = 1;
            RefreshAvatarList(type++, FreeList);
            yield return null;
            RefreshAvatarList(type++, PayList);
            yield return null;
            RefreshAvatarList(type++, VipList);
            yield return null;
            RefreshAvatarList(type++, FestivalList);
            yield return null;
            // Forces the layout to rebuild so child positions are current before scrolling to one
            // of them.
            LayoutRebuilder.ForceRebuildLayoutImmediate(scroll.content.GetComponent<RectTransform>());
            FocusToCurrentAvatarBoxItem();
        }

        public void OnTapUse()
        {
            if (selectedItem != null)
            {
                // Only asks the profile to switch boxes. The item states here change when
                // OnUserProfileUpdate runs.
                ProfileMgr.OwnAvatar.SetActiveAvatarBox(selectedItem.Id);
            }
        }
        public void OnTapBuyVip()
        {
            PageHepler.RedircetToPage(1017);
        }
        public void OnTapBuy()
        {
            if (selectedItem != null)
            {
                // Opens the purchase popup for the selected box, and does nothing when no box is
                // selected.
                PageMgr.ShowPopPage("PopPage_BuyAvatar", PageParam.Hash("catId", 1, "id", selectedItem.Id));
            }
        }
    }
}
