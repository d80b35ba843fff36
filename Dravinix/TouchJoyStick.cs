/*
 * Turns touches inside a square screen region into a virtual-stick Output with each axis in -1 to
 * 1, and moves the knob sprite to match. UpdateRect centers the square on the stick's screen
 * position. Each unpaused Update scans the touches, locks onto the first finger that begins inside
 * the square and tracks only that finger until it ends. The offset from the square's center, in UI
 * units, drives both the knob position, limited to a circle, and the output, limited per axis. The
 * stick resets when there are no touches, when the tracked finger lifts and on disable.
 */
using UnityEngine;
using Dravinix;

public class TouchJoyStick : MonoBehaviour
{
    /// <summary>
    /// Sentinel value meaning that no finger is currently tracked.
    /// </summary>
    private const int InvalidFingerIdx = -100;
    public Camera UICamera;
    public Transform Front;// \u662F\u524D\u666F\uff0c\u6BD4\u8F83\u4EAE\u7684\u90A3\u4E2A\u5C0F\u6447\u6746\u652F\u6301
    [HeaderAttribute("固定位置摇杆区域比例")]
    [RangeAttribute(0.1f, 1f)]
    public float FixPositionScale = 0.2f;
    public bool IsManualOutput = false;
    //\u8FD9\u79CD\u63A7\u5236\u65B9\u5F0F\u904D\u5386\u4E8B\u4EF6\uff0c\u53EA\u8981\u73A9\u5BB6\u78B0\u4E86\u5904\u4E8E\u952E\u76D8\u533A\u57DF\uff0c\u5C31\u4E00\u76F4\u8BA4\u4E3A\u5728\u518D\u63A7\u5236
    //\u4E0D\u7BA1\u73A9\u5BB6\u5728\u6471\u8FD8\u662F\u5728\u6253\u8FD8\u662F\u5176\u4ED6\u5565
    public Vector2 ManualOutput = Vector2.zero;
    /// <summary>
    /// Offset in UI units that maps to full output on an axis.
    /// </summary>
    public float Radius = 170f;
    [InspectorReadOnly(InspectorDiplayMode.OnlyReadInEditorInPlay)]
    public Rect RestrictRect = new Rect(0, 0, Screen.width * 0.4f, Screen.height);

    [InspectorReadOnly(InspectorDiplayMode.OnlyReadInEditorInPlay)]
    public Vector2 Output;

    /// <summary>
    /// Knob travel limit in UI units, separate from the output range.
    /// </summary>
    public float SpriteRadius = 150f;
    private int _fingerId = InvalidFingerIdx;
    private bool _isWorking;
    private float _screenWidth;
    private Vector2 _screenStartPosition;
    void Awake()
    {
        // Screen width is captured once, and UpdateRect keeps using this value.
        _screenWidth = Screen.width;
    }
    // Use this for initialization
    void Start()
    {
        UpdateRect();
    }

    [InspectorButtonAttribute(InspectorDiplayMode.OnlyReadInEditorInPlay, "")]
    public void UpdateRect()
    {
        if (UICamera == null)
        {
            UICamera = CameraManager.Inst.HUDCamera;
        }
        // Side length in pixels; e.g. 0.2 of a 1920-wide screen at scale 1 gives a 384 px square
        // centered on the stick.
        float len = FixPositionScale * _screenWidth * Mathf.Abs(transform.localScale.x);
        
        Vector3 middle = UICamera.WorldToScreenPoint(transform.position);
        RestrictRect.width = RestrictRect.height = len;
        RestrictRect.center = middle;
    }

    void OnEnable()
    {
        UpdateRect();
    }

    // Update is called once per frame
    void Update()
    {
        if (TimeEx.IsPaused)
            return;

        InputTouch();
    }
    void InputTouch()
    {
        int count = Input.touchCount;
        // With no touches at all, the stick returns to neutral.
        if (count == 0)
        {
            ResetStick();
            return;
        }
        Touch[] ts = Input.touches;
        foreach (Touch t in ts)
        {
            if (_fingerId == InvalidFingerIdx)
            {//\u82E5\u5F53\u524D\u6CA1\u6709\u8FFD\u8E2A\u7684\u6307\u5934
                // Only a touch that begins this frame can be captured; touches already in progress
                // elsewhere are ignored.
                if (t.phase == TouchPhase.Began)
                {//\u6EE1\u8DB3\u4E86\u8FFD\u8E2A\u6307\u5934\u7684\u6761\u4EF6
                    Vector2 screenPos = t.position;
                    if (RestrictRect.Contains(screenPos))
                    {//\u5148\u6210\u4E3A\u7684\u6307\u5934
                        _fingerId = t.fingerId;
                        SetInitMove(screenPos);                       
                    }
                    else
                    {//\u4F18\u5148\u628A\u8FD9\u4E2A\u7576\u6210\u62D6\u62FD\u4E8B\u4EF6\u7684\u5730\u9581
                        // A new touch outside the square ends the scan for this frame, so later
                        // touches in the list wait until the next frame.
                        return;
                    }
                }
            }
            else if (t.fingerId == _fingerId)
            {//\u8FD9\u4E2A\u58EB\u6307\u5934\u662F\u8FFD\u8E2A\u7684\u6307\u5934
                if (_isWorking)
                {
                    if (t.phase == TouchPhase.Moved || t.phase == TouchPhase.Stationary)
                    {
                        MoveStick(GetTotalMove(t.position));
                    }
                    else if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
                    {
                        ResetStick();
                    }

                }//\u4E0D\u53EF\u80FD\u76F4\u8FB9\u505A\uff0c\u9700\u5148\u6709\u5E72\u6B3E\u521D\u59CB\u5316\u8FD0\u7B97
                // Once the tracked finger is handled, no other touches are examined. If that
                // finger is missing from the list while other touches exist, Output keeps its last
                // value.
                break;
            }
        }
    }
    void MouseTouch()
    {
        // Mouse version of the same flow: a press inside the square starts the stick, holding
        // updates it and releasing resets it.
        if (Input.GetMouseButtonDown(0))
        {
            Vector2 screenPos = Input.mousePosition;
            if (!RestrictRect.Contains(screenPos))
            {
                return;
            }
            SetInitMove(screenPos);
        }
        if (Input.GetMouseButton(0))
        {
            if (_isWorking)
            {
                Vector2 screenPos = Input.mousePosition;
                MoveStick(GetTotalMove(screenPos));
            }
        }
        else
        {
            ResetStick();
        }
    }
    /// <summary>
    /// \u8BBE\u7F6E\u521D\u59CB\u4F4D\u7F6E\uff0c\u4EE5\u8BA1\u7B97\u4E4B\u540E\u8BA1\u7B97\u8FD0\u52A8\u4F4D\u79FB
    /// </summary>
    void SetInitMove(Vector2 screenPosition)
    {
        _screenStartPosition = screenPosition;
        _isWorking = true;
        // The offset is measured from the square's center, not from where the finger landed, so
        // the first touch already produces output.
        Vector2 totalMove = (screenPosition - RestrictRect.center) * ScreenHelper.Inst.ScreenToUIScale;
        MoveStick(totalMove);
    }
    Vector2 GetTotalMove(Vector2 screenPosition)
    {
        Vector2 totalMove = (screenPosition - RestrictRect.center) * ScreenHelper.Inst.ScreenToUIScale;

        return totalMove;
    }
    void MoveStick(Vector2 totalMove)
    {
        // The knob and the output are limited differently, the knob to a circle of SpriteRadius
        // and the output per axis. E.g. an offset of (340, 85) with Radius 170 and SpriteRadius
        // 150 gives Output (1, 0.5) and a knob at about (145.5, 36.4).
        SetFrontPosition(Vector2.ClampMagnitude(totalMove, SpriteRadius));
        totalMove.x = Mathf.Clamp(totalMove.x, -Radius, Radius);
        totalMove.y = Mathf.Clamp(totalMove.y, -Radius, Radius);

        Output.x = Mathf.Clamp(totalMove.x / Radius, -1, 1);
        Output.y = Mathf.Clamp(totalMove.y / Radius, -1, 1);
        FilterOutput();
    }
    void ResetStick()
    {
        _isWorking = false;
        Output = Vector2.zero;
        // Releases the finger so that the next Began touch inside the square can take over.
        _fingerId = InvalidFingerIdx;
        SetFrontPosition(Vector3.zero);
    }

    void SetFrontPosition(Vector3 position)
    {
        if (Front != null)
            Front.localPosition = position;
    }
    void FilterOutput()
    {
    }

    void OnDisable()
    {
        Output = Vector2.zero;
        ResetStick();
    }

    void OnDrawGizmosSelected()
    {
        if (UICamera != null)
        {
            // Converts the pixel square to world space to outline it; the circles and the
            // crosshair are then drawn in the stick's local space.
            Vector3 up = UICamera.ScreenToWorldPoint(RestrictRect.max);
            Vector3 down = UICamera.ScreenToWorldPoint(RestrictRect.min);
            Vector3 middle = transform.position;

            Gizmos.color = Color.red;
            Gizmos.DrawWireCube(middle, new Vector3(Mathf.Abs(up.x - down.x), Mathf.Abs(up.y - down.y), 10));

            Gizmos.matrix = transform.localToWorldMatrix;
            Gizmos.color = Color.blue;
            Gizmos.DrawWireSphere(Vector3.zero, Radius);
            Gizmos.DrawWireSphere(Front.localPosition, 2f);

            Gizmos.color = Color.white;
            Gizmos.DrawLine(new Vector3(0, Radius, 0), new Vector3(0, -Radius, 0));
            Gizmos.DrawLine(new Vector3(Radius, 0, 0), new Vector3(-Radius, 0, 0));
        }
    }

}
