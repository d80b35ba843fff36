/*
 * Insets this RectTransform by a per-side pixel padding, either by rewriting its anchors or by
 * shifting its anchored position. Awake snapshots the starting anchors and position and loads the
 * four paddings for `id` from CanvasPaddingHelper. Every Handle first restores that snapshot
 * through Record and then applies the current padding, so repeated calls give the same result.
 * OnEnable and each property setter call Handle, and it does nothing outside play mode. When
 * device orientation is enabled, LateUpdate swaps the left and right padding as the screen turns
 * between the two landscape sides.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CanvasPadding : UIBehaviour
{

    /// <summary>
    /// Baseline captured in Awake; Record writes these back before every adjustment.
    /// </summary>
    [System.NonSerialized]
    Vector2 position;
    [System.NonSerialized]
    Vector2 originalAnchorMin;
    [System.NonSerialized]
    Vector2 originalAnchorMax;
    [System.NonSerialized]
    Vector2 originalPadding;
    [System.NonSerialized]
    Mode originalMode;
    [System.NonSerialized]
    ScreenOrientation deviceOrientation;

    [SerializeField]
    public string id = "Main";

    [SerializeField, Header("根据手机横屏方向反转")]
    bool useDeviceOrientation;

    public bool UseDeviceOrientation
    {
        get { return useDeviceOrientation; }
        set
        {
            useDeviceOrientation = value;
            Handle();
        }
    }

    [SerializeField]
    PosMoveMode posMoveMode = PosMoveMode.Anchor;

    public PosMoveMode PosMoveMode
    {
        get { return posMoveMode; }
        set
        {
            if (posMoveMode == value)
            {
                return;
            }
            posMoveMode = value;
            Handle();
        }
    }

    [SerializeField]
    Mode mode;

    public Mode Mode
    {
        get { return mode; }
        set
        {
            if (mode == value)
            {
                return;
            }
            mode = value;
            Handle();
        }
    }

    public RectTransform safeAreaTransform
    {
        get { return (transform as RectTransform); }
    }

    [SerializeField]
    int top;

    public int Top
    {

        // A side whose flag is missing from mode reads as 0 while its field keeps its value; e.g.
        // top = 80 without Mode.Top gives Top = 0.
        get { return mode.HasFlag(Mode.Top) ? top : 0; }
        set
        {
            if (top == value)
            {
                return;
            }
            top = value;
            Handle();
        }
    }

    [SerializeField]
    int bottom;

    public int Bottom
    {
        get { return mode.HasFlag(Mode.Bottom) ? bottom : 0; }
        set
        {
            if (bottom == value)
            {
                return;
            }
            bottom = value;
            Handle();
        }
    }

    public int TopAndBottom { get { return Top + Bottom; } }

    [SerializeField]
    int left;

    public int Left
    {
        get { return mode.HasFlag(Mode.Left) ? left : 0; }
        set
        {
            if (left == value)
            {
                return;
            }
            left = value;
            Handle();
        }
    }

    [SerializeField]
    int right;

    public int Right
    {
        get { return mode.HasFlag(Mode.Right) ? right : 0; }
        set
        {
            if (right == value)
            {
                return;
            }
            right = value;
            Handle();
        }
    }

    public int LeftAndRight { get { return Left + Right; } }

    public int width { get { return Mathf.FloorToInt(safeAreaTransform.rect.width); } }
    public int height { get { return Mathf.FloorToInt(safeAreaTransform.rect.height); } }

    public Rect SafeArea()
    {
        // Padded rect in this transform's pixels, e.g. 1080x1920 with top 80 and bottom 40 gives
        // (0, 40, 1080, 1800).
        return new Rect(Left, Bottom, width - LeftAndRight, height - TopAndBottom);
    }

    protected override void OnEnable()
    {
        Handle();
    }

    protected override void Awake()
    {
        position = safeAreaTransform.anchoredPosition;
        originalAnchorMin = safeAreaTransform.anchorMin;
        originalAnchorMax = safeAreaTransform.anchorMax;
        
        originalMode = mode;
        // The helper fills all four paddings by ref for this id; only left and right are kept,
        // because only they are swapped later.
        CanvasPaddingHelper.SafeArea(ref top, ref bottom, ref left, ref right, id);
        originalPadding.x = left;
        originalPadding.y = right;
    }

    void Anchor()
    {
        // Divides the padded rect by the transform's own size to get anchors; with the example
        // above min = (0, 40/1920) and max = (1, 1840/1920).
        Rect rect = SafeArea();
        Vector2 min = rect.position;
        Vector2 max = rect.position + rect.size;
        min.x /= width;
        min.y /= height;
        max.x /= width;
        max.y /= height;

        safeAreaTransform.anchorMin = min;
        safeAreaTransform.anchorMax = max;
    }

    void Position()
    {

        // Shifts by the padding difference; with left 0, right 60, top 80 and bottom 40 it moves
        // by (-60, -40), which is why Record must run first.
        safeAreaTransform.anchoredPosition -= new Vector2(Right - Left, Top - Bottom);
    }

    protected void LateUpdate()
    {
        Flipping();
    }

    public void Flipping()
    {
        // Portrait and other orientations are never stored, so they are checked again each frame
        // but cause no change.
        if (!useDeviceOrientation || deviceOrientation == Screen.orientation)
        {
            return;
        }
        if (Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight)
        {
            if (Screen.orientation == ScreenOrientation.LandscapeLeft)
            {
                left = Mathf.FloorToInt(originalPadding.x);
                right = Mathf.FloorToInt(originalPadding.y);
                mode = originalMode;
            }
            else if (Screen.orientation == ScreenOrientation.LandscapeRight)
            {
                left = Mathf.FloorToInt(originalPadding.y);
                right = Mathf.FloorToInt(originalPadding.x);
                // The side flags are mirrored only when exactly one of Left or Right is set; with
                // both or neither set, mode keeps its current value.
                if (originalMode.HasFlag(Mode.Left) ^ originalMode.HasFlag(Mode.Right))
                {
                    mode = originalMode ^ (Mode.Left | Mode.Right);
                }
            }
            deviceOrientation = Screen.orientation;
            Handle();
        }
    }

    public void Handle()
    {
        if (!Application.isPlaying)
        {
            return;
        }
        // Restoring the snapshot first keeps the -= in Position and the anchor rewrite from
        // stacking across calls.
        Record();
        switch (PosMoveMode)
        {
            case PosMoveMode.Anchor:
                Anchor();
                break;
            case PosMoveMode.Position:
                Position();
                break;
            default:
                break;
        }
    }

    void Record()
    {
        safeAreaTransform.anchoredPosition = position;
        safeAreaTransform.anchorMin = originalAnchorMin;
        safeAreaTransform.anchorMax = originalAnchorMax;
    }
}
