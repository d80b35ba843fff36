/*
 * Small popup of actions for another team member. Init opens it for one member id, sizes the
 * background and replays its tween. The popup hides itself on a click, on a tap outside its
 * collider, while the scroll view is dragged, and when it is disabled. ShowTeamPlayerInfo closes
 * it and asks TeamMemberInfoPool to show that member's profile.
 */
using EZData;
using UnityEngine;

public class OtherTeamPopupButtonsPage : MonoBehaviourContext
{
    public UIGrid grid;
    public UISprite sprite;
    public int receiverId;
    public int baseHeigh = 166;
    public int addHeigh = 100;
    public UIScrollView scrollView;
    public Collider2D myCollider;
    public UITweener tweener;

    public void Init(int id)
    {
        PopupButtonVisible = true;
        int childCount = 0;

        receiverId = id;

        // childCount is always 0 here, so the height is always baseHeigh (166 by default).
        sprite.height = baseHeigh + childCount * addHeigh;

        grid.Reposition();

        if (tweener != null)
        {
            // Resetting before playing makes the tween restart from the beginning each time the
            // popup opens.
            tweener.ResetToBeginning();
            tweener.PlayForward();
        }
    }

    #region PopupButtonVisible

    private readonly Property<bool> _privatePopupButtonVisibleProperty = new Property<bool>();
    public Property<bool> PopupButtonVisibleProperty { get { return _privatePopupButtonVisibleProperty; } }
    public bool PopupButtonVisible
    {
        get { return this.PopupButtonVisibleProperty.GetValue(); }
        set { this.PopupButtonVisibleProperty.SetValue(value); }
    }

    #endregion

    public void ClickSprite()
    {
        PopupButtonVisible = false;
    }

    public void ShowTeamPlayerInfo()
    {
        PopupButtonVisible = false;
        MonoSingleton<PageController>.inst.ClickSecondMask();

        // The flag is left in TempData so the profile page that opens next can read it.
        MonoSingleton<TempData>.inst.Put("ShowBackButton", true);
        Singleton<TeamMemberInfoPool>.inst.ShowTeamMemberInfo(receiverId);
    }

    private void OnEnable()
    {
        // This subscription is matched in OnDisable, so a disabled popup receives no taps.
        ExtFingerGestures.OnTapEvt += OnTapEvt;
    }

    private void OnDisable()
    {
        ExtFingerGestures.OnTapEvt -= OnTapEvt;
        PopupButtonVisible = false;
    }

    private void OnTapEvt(TapGesture gesture)
    {
        // Taps on the popup itself, or on a "TeamMember" target, keep the popup open; any other
        // tap closes it.
        if (TeamPopupButtonsPage.CheckHit(gesture.Position, myCollider, "TeamMember"))
            return;

        PopupButtonVisible = false;
    }

    private void Update()
    {
        if (scrollView != null && scrollView.isDragging)
        {
            PopupButtonVisible = false;
        }
    }
}
