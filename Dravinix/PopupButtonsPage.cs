using EZData;
using UnityEngine;

/// <summary>
/// Base of the action popups on a player row: it remembers whom and where from it was opened,
/// and shows or hides itself through PopupButtonVisible.
/// </summary>
public class PopupButtonsPage : MonoBehaviourContext
{
    public UIGrid grid;
    public UISprite sprite;
    public UITweener tweener;
    public Transform anchor;    // placed at the tapped row

    protected int id;
    protected int teamId;
    protected string fromPage;
    protected int fromSubPage;
    protected int fromSubInnerPage;

    private readonly Property<bool> _privatePopupButtonVisibleProperty = new Property<bool>();
    public Property<bool> PopupButtonVisibleProperty { get { return _privatePopupButtonVisibleProperty; } }
    public bool PopupButtonVisible
    {
        get { return PopupButtonVisibleProperty.GetValue(); }
        set { PopupButtonVisibleProperty.SetValue(value); }
    }

    /// <summary>
    /// True when a tap at screenPosition lands on collider or on an object tagged tag.
    /// </summary>
    public static bool CheckHit(Vector2 screenPosition, Collider2D collider, string tag)
    {
        var camera = Camera.main;
        if (camera == null)
        {
            return false;
        }
        var hit = Physics2D.OverlapPoint(camera.ScreenToWorldPoint(screenPosition), -1);
        return hit != null && (hit == collider || hit.CompareTag(tag));
    }
}
