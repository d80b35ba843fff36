/*
 * Drives the avatar selection page. It fills two bound lists of AvatarContext items, one per
 * avatar type, from config data and the player's profile. The Selected* bindings show the name,
 * validity, state and price of the chosen avatar. On bring-in, a coroutine fills the free list,
 * waits a frame, fills the flag list, waits again, and then scrolls to the current avatar, while
 * the detail panel shows the current avatar at once. The fields selectedItem and lastEquippedItem
 * link the lists to the detail panel, and a profile update message recomputes both items' states.
 */
namespace VelviVo
{
using System.Collections;
using System.Collections.Generic;
using UIBinding;
using UnityEngine;
using UnityEngine.UI;
using Dravinix;
using XLua;

[Hotfix]
public class AvatarEdit_Avatar : AbstractPage
{
    //==========================================================================================
    // Bindings

    #region Bindings

    private readonly Property<string> _privateSelectedAvatarProperty = new Property<string>();

    public string SelectedAvatar
    {
        get
        {
            return this._privateSelectedAvatarProperty.GetValue();
        }

        set
        {
            this._privateSelectedAvatarProperty.SetValue(value);
        }
    }

    private readonly Property<string> _privateSelectedTypeProperty = new Property<string>();

    public string SelectedType
    {
        get
        {
            return this._privateSelectedTypeProperty.GetValue();
        }

        set
        {
            this._privateSelectedTypeProperty.SetValue(value);
        }
    }

    private readonly Property<string> _privateSelectedLimitProperty = new Property<string>();

    public string SelectedLimit
    {
        get
        {
            return this._privateSelectedLimitProperty.GetValue();
        }

        set
        {
            this._privateSelectedLimitProperty.SetValue(value);
        }
    }

    private readonly IntProperty _privateSelectedStateProperty = new IntProperty();

    public int SelectedState
    {
        // Holds 0 when owned, 1 when equipped, 2 when buyable, 3 when VIP-only and 4 when
        // unavailable, as chosen in RefreshSelected. Any other case leaves the previous value in
        // place.
        get
        {
            return this._privateSelectedStateProperty.GetValue();
        }

        set
        {
            this._privateSelectedStateProperty.SetValue(value);
        }
    }

    private readonly Property<string> _privateSelectedCostIconProperty = new Property<string>();

    public string SelectedCostIcon
    {
        // Written only for state 2, so in other states it keeps the last price that was shown. The
        // same holds for SelectedCostVal.
        get
        {
            return this._privateSelectedCostIconProperty.GetValue();
        }

        set
        {
            this._privateSelectedCostIconProperty.SetValue(value);
        }
    }

    private readonly IntProperty _privateSelectedCostValProperty = new IntProperty();

    public int SelectedCostVal
    {
        get
        {
            return this._privateSelectedCostValProperty.GetValue();
        }

        set
        {
            this._privateSelectedCostValProperty.SetValue(value);
        }
    }

    private readonly Vector2Property _privateFreeSizeProperty = new Vector2Property();

    public Vector2 FreeSize
    {
        // Set by CalcRectSize. Only the height is used, and x is always 0. FlagSize is the
        // matching value for the flag list.
        get
        {
            return this._privateFreeSizeProperty.GetValue();
        }

        set
        {
            this._privateFreeSizeProperty.SetValue(value);
        }
    }

    private readonly Vector2Property _privateFlagSizeProperty = new Vector2Property();

    public Vector2 FlagSize
    {
        get
        {
            return this._privateFlagSizeProperty.GetValue();
        }

        set
        {
            this._privateFlagSizeProperty.SetValue(value);
        }
    }

    private readonly Collection<AvatarContext> _privateFreeList = new Collection<AvatarContext>();

    public Collection<AvatarContext> FreeList
    {
        get
        {
            return this._privateFreeList;
        }
    }

    private readonly Collection<AvatarContext> _privateFlagList = new Collection<AvatarContext>();

    public Collection<AvatarContext> FlagList
    {
        get
        {
            return this._privateFlagList;
        }
    }

    #endregion

    //==========================================================================================
    // Widgets

    #region Widgets

    public ScrollRect scroll;

    public GridLayoutGroup freeGrid;

    public GridLayoutGroup flagGrid;

    #endregion

    //==========================================================================================
    // Variables

    #region Variables

    private AvatarContext selectedItem;

    /// <summary>
    /// The item last seen in state 1. It is kept so that a profile update can drop it back to 0
    /// once a different avatar is equipped.
    /// </summary>
    private AvatarContext lastEquippedItem;

    /// <summary>
    /// The index of the current avatar within whichever list holds it. FocusToUserAvatarItem uses
    /// it as a child index into that list's grid.
    /// </summary>
    private int selectedIndex;

    #endregion

    //==========================================================================================
    // Pages

    #region Pages

    public override void OnCreate()
    {
        // Both lists share one handler, and OnDestroy removes these same two subscriptions.
        this.FreeList.OnItemSelect += this.Avatar_OnItemSelect;
        this.FlagList.OnItemSelect += this.Avatar_OnItemSelect;
    }

    public override void OnBringIn()
    {
        // The lists fill over several frames, while the detail panel shows the current avatar
        // immediately.
        this.StartCoroutine(this.RefreshAvatarList_Coroutine());
        this.RefreshSelected(ProfileMgr.OwnAvatar.GetCurrentAvatar());
        Messenger.AddListener("UserProfileUpdated", this.OnUserProfileUpdate);
    }

    public override void OnDismiss()
    {
        Messenger.RemoveListener("UserProfileUpdated", this.OnUserProfileUpdate);
        // Stops a list refresh that is still running, so it does not write to the lists or scroll
        // after dismissal.
        this.StopAllCoroutines();
        base.OnDismiss();
    }

    public override void OnDestroy()
    {
        this.FreeList.OnItemSelect -= this.Avatar_OnItemSelect;
        this.FlagList.OnItemSelect -= this.Avatar_OnItemSelect;
        base.OnDestroy();
    }

    #endregion

    //==========================================================================================
    // Messeges

    #region Messages

    private void OnUserProfileUpdate()
    {
        // The old equipped item is re-derived first. For example, after another avatar is used it
        // falls from 1 to 0.
        if (null != this.lastEquippedItem)
        {
            this.lastEquippedItem.State =
                ProfileMgr.OwnAvatar.IsOwn(this.lastEquippedItem.Id)
                    ? (this.lastEquippedItem.Id == ProfileMgr.OwnAvatar.GetCurrentAvatar() ? 1 : 0)
                    : 2;
        }

        // Refreshes the detail panel for the same item. When nothing is selected, this call only
        // clears the collections' SelectedItem.
        this.Avatar_OnItemSelect(this.selectedItem);
        if (null == this.selectedItem)
        {
            return;
        }

        this.selectedItem.State = ProfileMgr.OwnAvatar.IsOwn(this.selectedItem.Id)
            ? (this.selectedItem.Id == ProfileMgr.OwnAvatar.GetCurrentAvatar() ? 1 : 0)
            : 2;
        // If the selected item is now equipped, it becomes the item to downgrade on the next
        // update.
        if (this.selectedItem.State == 1)
        {
            this.lastEquippedItem = this.selectedItem;
        }
    }

    #endregion

    //==========================================================================================
    // Methods

    #region Pages

    private void RefreshSelected(string id)
    {
        this.SelectedAvatar = UIDataUtils.GetAvatarSprite(id);
        AvatarInfo info = CfgDataCollection.GetOwnAvatarCfgData().GetAvatarInfo(id);
        // Fails with a null reference if the config has no entry for this id.
        this.SelectedType = LocalizeUtils.GetAvatarName(id, info.type);
        this.SelectedLimit = info.type == (int)AvatarType.VIP
            ? LanguageManager.GetValue("ForPremiumUse")
            : LanguageManager.GetAddColonValue("ValidTime") + LanguageManager.GetValue("Perpetuity");
        // Ownership takes priority over type. For example, an owned VIP avatar shows 0 or 1, never
        // 3.
        if (ProfileMgr.OwnAvatar.IsOwn(id))
        {
            if (id == ProfileMgr.OwnAvatar.GetCurrentAvatar())
            {
                this.SelectedState = 1;
            }
            else
            {
                this.SelectedState = 0;
            }
        }
        else if (info.type == (int)AvatarType.Gal)
        {
            this.SelectedState = 2;
            this.SelectedCostIcon = UIDataUtils.GetResIcon(info.priceType);
            this.SelectedCostVal = info.priceVal;
        }
        else if (info.type == (int)AvatarType.VIP)
        {
            this.SelectedState = 3;
        }
        else if (info.type == (int)AvatarType.Unavailable)
        {
            this.SelectedState = 4;
        }
    }

    private void Avatar_OnItemSelect(ItemContext itemContext)
    {
        AvatarContext avatarContext = itemContext as AvatarContext;
        // A null or non-avatar context leaves the highlight and the detail panel unchanged.
        if (null != avatarContext)
        {
            if (null != this.selectedItem)
            {
                this.selectedItem.Selected = false;
            }

            avatarContext.Selected = true;
            this.selectedItem = avatarContext;
            this.RefreshSelected(avatarContext.Id);
        }

        // Reset after every call, so the selection lives only in selectedItem and the items'
        // Selected flags.
        this.FreeList.SelectedItem = null;
        this.FlagList.SelectedItem = null;
    }

    #endregion

    //==========================================================================================
    // Methods

    #region Methods

    private void RefreshAvatarList(int avatarType, Collection<AvatarContext> collection)
    {
        // The list length comes from config, and the first itemCnt entries of the collection are
        // rewritten in place.
        var avatarList = CfgDataCollection.GetOwnAvatarCfgData().GetAllAvatarInfo(avatarType);
        var itemCnt = avatarList.Count;
        for (var index = 0; index < itemCnt; index++)
        {
            var avatar = avatarList[index];
            var item = UIBindingHelper.GetItem(index, collection);
            item.Id = avatar.id;
            item.Icon = UIDataUtils.GetAvatarSprite(avatar.id);
            // Equipped gives 1, owned but not equipped gives 0, and not owned gives 2. For
            // example, an owned avatar that is not current gets 0.
            item.State = ProfileMgr.OwnAvatar.IsOwn(avatar.id)
                ? (item.Id == ProfileMgr.OwnAvatar.GetCurrentAvatar() ? 1 : 0)
                : 2;
            if (avatar.id == ProfileMgr.OwnAvatar.GetCurrentAvatar())
            {
                // Both lists write to this field, so it ends up holding the index from the list
                // that contains the current avatar.
                this.selectedIndex = index;
                item.Selected = true;
            }
            else
            {
                item.Selected = false;
            }

            // When the equipped avatar is in this list, it replaces any earlier tapped selection.
            if (item.State == 1)
            {
                this.lastEquippedItem = item;
                this.selectedItem = item;
            }
        }

        PageHepler.RemoveMoreoutItem(itemCnt, collection);
        var size = this.CalcRectSize(itemCnt);
        // Any other avatarType leaves both size bindings untouched.
        switch (avatarType)
        {
            case (int)AvatarType.Free:
            {
                this.FreeSize = size;
                break;
            }
            case (int)AvatarType.Flag:
            {
                this.FlagSize = size;
                break;
            }
        }
    }

    private Vector2 CalcRectSize(int itemCnt)
    {
        int columnCnt = this.freeGrid.constraintCount;
        // Example: with 7 items and 4 columns, 7/4+1 gives 2 rows. With 8 items it gives 3,
        // because the extra row is always added. A constraintCount of 0 throws on this division.
        int rowCnt = itemCnt / columnCnt + 1;
        // Each row takes cell height plus spacing. Padding is added, and one spacing is subtracted
        // because there is no gap after the last row.
        float height = (this.freeGrid.cellSize.y + this.freeGrid.spacing.y) * rowCnt
                       + this.freeGrid.padding.top + this.freeGrid.padding.bottom
                       - this.freeGrid.spacing.y;
        // Subtracts the grid's anchored y offset. The free grid's layout is used for both lists.
        height -= this.freeGrid.GetComponent<RectTransform>().anchoredPosition.y;
        return new Vector2(0,
            height);
    }

    private IEnumerator RefreshAvatarList_Coroutine()
    {
        this.RefreshAvatarList((int)AvatarType.Free, this.FreeList);
        // Yielding a frame between steps splits the work across frames.
        yield return null;

        this.RefreshAvatarList((int)AvatarType.Flag, this.FlagList);
        yield return null;

        this.FocusToUserAvatarItem();
    }

    private void FocusToUserAvatarItem()
    {
        string avatarId = ProfileMgr.OwnAvatar.GetCurrentAvatar();
        AvatarInfo avatarInfo = CfgDataCollection.GetOwnAvatarCfgData().GetAvatarInfo(avatarId);
        RectTransform item = null;
        // For any type other than Free or Flag, item stays null and the view jumps to the top.
        switch (avatarInfo.type)
        {
            case (int)AvatarType.Free:
            {
                // Transform.GetChild throws when selectedIndex is not below the grid's child
                // count.
                item = this.freeGrid.transform.GetChild(this.selectedIndex).GetComponent<RectTransform>();
                break;
            }
            case (int)AvatarType.Flag:
            {
                item = this.flagGrid.transform.GetChild(this.selectedIndex).GetComponent<RectTransform>();
                break;
            }
        }

        if (null != this.scroll)
        {
            if (null != item)
            {
                ScrollRectExtend.Move2TargetPosition(this.scroll, item);
            }
            else
            {
                // A normalized vertical position of 1 is the top of a Unity ScrollRect.
                this.scroll.verticalNormalizedPosition = 1f;
            }
        }
    }

    public void OnTapUse()
    {
        if (null != this.selectedItem)
        {
            // No item state changes here. OnUserProfileUpdate recomputes them when the profile
            // message arrives.
            ProfileMgr.OwnAvatar.SetActiveAvatar(this.selectedItem.Id);
        }
    }

    public void OnTapBuyVip()
    {
        PageHepler.RedircetToPage(1017);
    }

    public void OnTapBuy()
    {
        if (null != this.selectedItem)
        {
            PageMgr.ShowPopPage("PopPage_BuyAvatar",
                PageParam.Hash("id", this.selectedItem.Id));
        }
    }

    #endregion
}
}
