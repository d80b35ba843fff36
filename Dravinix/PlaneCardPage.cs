using System.Collections.Generic;
using UIBinding;
using VelviVo;

/// <summary>
/// The hangar's plane cards: one for each plane that the hangar shows, in its order. Tapping a card
/// shows that plane in the hangar, where an owned one becomes the player's plane; a plane not owned
/// is bought from the card page. DenyAutoSwitch holds back its switching to another plane while a
/// new plane is being welcomed.
/// </summary>
public class PlaneCardPage : AbstractPage
{
    public bool DenyAutoSwitch;

    readonly Collection<PlaneCardContext> _privatePlaneCardList = new Collection<PlaneCardContext>();

    public Collection<PlaneCardContext> PlaneCardList
    {
        get { return _privatePlaneCardList; }
    }

    // The hangar's own list of shown planes, which it refills (Han.UpdateShowPlane).
    readonly List<int> _planes = new List<int>();

    /// <summary>
    /// The profile listener lives as long as the page, which goes with the hangar's scene.
    /// </summary>
    public override void OnCreate()
    {
        PlaneCardList.OnItemSelect += PlaneCardList_OnItemSelect;
        Messenger.AddListener("UserProfileUpdated", OnUserProfileUpdate);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        Messenger.RemoveListener("UserProfileUpdated", OnUserProfileUpdate);
    }

    public override void OnBringIn()
    {
        Refresh();
    }

    void OnUserProfileUpdate()
    {
        if (Shown)
        {
            Refresh();
        }
    }

    void Refresh()
    {
        MonoSingleton<Han>.Inst.UpdateShowPlane(_planes);
        MonoSingleton<Han>.Inst.UpdateShowPlane();
        for (int i = 0; i < _planes.Count; i++)
        {
            UIBindingHelper.GetItem<PlaneCardContext>(i, PlaneCardList).Setup(_planes[i]);
        }
        PageHepler.RemoveMoreoutItem(_planes.Count, PlaneCardList);
    }

    void PlaneCardList_OnItemSelect(ItemContext itemContext)
    {
        var card = itemContext as PlaneCardContext;
        MonoSingleton<Han>.Inst.FocusPlane(card.planeId);
        if (card.MarkVisible)
        {
            card.MarkVisible = false;
            Dravinix.ProfileMgr.PlaneProfile.SetOwnPlaneChecked(card.planeId);
        }
        // Clearing the selection lets the same card be tapped again.
        PlaneCardList.SelectedItem = null;
    }

    /// <summary>
    /// Buys the plane that the hangar shows, from the base page it is shown over.
    /// </summary>
    public void OnTapBuy()
    {
        var basePage = MonoSingleton<PageCache>.Inst.CurrentBasePage;
        PageMgr.ShowPopPage("Hypermarket_Plane_BuyPage", PageParam.Hash("planeId", MonoSingleton<Han>.Inst.CurrentPlaneId,
            "fromBasePage", basePage != null ? basePage.PageName : null));
    }
}
