/*
 * Shows the refit screen's four equipment slots and opens the upgrade popup for the slot the
 * player picks. OnCreate sets up the slots once. Each OnBringIn refreshes them and subscribes to
 * item selection, profile updates and plane changes, and OnDismiss removes those same
 * subscriptions. While the popup is open a mask shows and the plane card page is hidden.
 * OnSubPageDismiss reverses both and clears the highlight.
 */
using UIBinding;
using UnityEngine;
using XLua;

namespace VelviVo
{
    using Dravinix;
    [Hotfix]
    public class Refit_EquipPage:AbstractPage
    {
        public bool MaskVisible {
            get {
                return _privateMaskVisibleProperty.GetValue();
            }
            set {
                _privateMaskVisibleProperty.SetValue(value, false);
            }
        }

        readonly BoolProperty _privateMaskVisibleProperty = new BoolProperty();
    	public Collection<EquipContext> EquipList {
            get {
                return _privateEquipList;
            }
        }

        readonly Collection<EquipContext> _privateEquipList = new Collection<EquipContext>();public bool isSwitchPage = false;

        /// <summary>
        /// Creating the four slots once means later refreshes only update data and never rebuild
        /// items.
        /// </summary>
        public override void OnCreate()
        {
            InitEquipList();
        }

        /// <summary>
        /// Refreshing before the handlers attach means the slots show the current plane even if no
        /// update event arrives.
        /// </summary>
        public override void OnBringIn()
        {
            MaskVisible = false;
            isSwitchPage = false;
            RefreshEquipList();
            // These subscriptions are paired with the removals in OnDismiss, so each showing holds
            // one subscription as long as every bring-in is matched by a dismiss.
            EquipList.OnItemSelect += EquipList_OnItemSelect;
            Messenger.AddListener("UserProfileUpdated", OnUserProfileUpdate);
            Messenger<int>.AddListener("ChangePlane", OnChangePlane);
            if (TutorialMgr.Inst.IsWork)
            {
                HangarGuider.Inst.OnActiveUIObjClick();
            }
        }

        public override void OnDismiss()
        {
            Messenger.RemoveListener("UserProfileUpdated", OnUserProfileUpdate);
            Messenger<int>.RemoveListener("ChangePlane", OnChangePlane);
            EquipList.OnItemSelect -= EquipList_OnItemSelect;
            base.OnDismiss();
        }

        void OnUserProfileUpdate()
        {
            RefreshEquipList();
        }
			
        /// <summary>
        /// Index of the slot that is highlighted. It starts at 0, and the range checks guard
        /// against an index outside the list.
        /// </summary>
        int selectedIndex;
        /// <summary>
        /// Ignores picks while the popup's create or upgrade animation runs. Otherwise it moves the
        /// highlight to the picked slot, shows the mask, and either retargets the open upgrade
        /// popup or opens it with this equipment's id and ownership.
        /// </summary>
        private void EquipList_OnItemSelect(ItemContext itemContext)
        {
            if (ChildrenPageParent != null)
            {
                var ani = ChildrenPageParent.GetComponentInChildren<UpgradeEquipmentAniMgr>();
                if (ani != null)
                {
                    if (ani.RunningCreateAni || ani.RunningUpgradeAni)
                    {
                        // Clearing the collection's selection rejects the pick, leaving the
                        // earlier highlight in place.
                        EquipList.SelectedItem = null;
                        return;
                    }
                }
            }
            var currentEquipItemContext = itemContext as EquipContext;
            // The previous slot is un-highlighted before the new one is marked, so at most one
            // slot shows as selected.
            if (selectedIndex >= 0 && selectedIndex < EquipList.Count)
                EquipList.GetItem(selectedIndex).Selected = false;
            MaskVisible = true;
            currentEquipItemContext.Selected = true;
            selectedIndex = currentEquipItemContext.PositionIndex;

            var page = PageMgr.GetPage("PopPage_UpgradeEquipment", ChildrenPageParent) as PopPage_UpgradeEquipment;
            // An already shown popup is updated in place instead of being opened again.
            if (page != null && page.Shown)
            {
                page.RefreshOnShown(currentEquipItemContext.equipId);
            }
            else
            {
                ShowTabPage("PopPage_UpgradeEquipment",
                    PageParam.Hash("equipId", currentEquipItemContext.equipId, "isUpgrade", currentEquipItemContext.Own));
            }
            var cardPage  = PageMgr.GetPage("PlaneCardPage", null);
            if (cardPage != null)
            {
                cardPage.Hide();
            }
            // The highlight is carried by each slot's Selected flag, so the collection's own
            // selection is cleared after every handled pick.
            EquipList.SelectedItem = null;
        }

        void InitEquipList()
        {
            // Slot i gets equipment id i + 1, so the four slots hold ids 1 to 4.
            for (int i = 0; i < 4; i++)
            {
                int equipId = i + 1;
                EquipContext equipContext = UIBindingHelper.GetItem<EquipContext>(i, EquipList);
                equipContext.equipId = equipId;
            }
        }

        void RefreshEquipList()
        {
            // Every slot is refreshed against the plane currently set, and both event handlers
            // call this method.
            int planeId = MonoSingleton<Han>.Inst.CurrentPlaneId;
            for (int i = 0; i < 4; i++)
            {
                EquipContext equipContext = EquipList.GetItem(i);
                equipContext.Refresh(planeId);
            }
        }

        void OnChangePlane(int planeId)
        {
            RefreshEquipList();
        }

        public RectTransform equipRoot;
        /// <summary>
        /// Undoes the selection state when the upgrade popup closes: hides the mask, clears the
        /// highlight and shows the plane card page again.
        /// </summary>
        public void OnSubPageDismiss()
        {
            MaskVisible = false;
            if (selectedIndex >= 0 && selectedIndex < EquipList.Count)
                EquipList.GetItem(selectedIndex).Selected = false;

            var page = PageMgr.GetPage("PlaneCardPage", null);
            if (page != null)
            {
                page.Show(page.PageName, page.PageType);
            }
        }
    }
}
