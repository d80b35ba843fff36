/*
 * Turns a touch in the lower-left screen region into a floating joystick. The first touch that
 * begins there is tracked by finger id, the background appears under it, and the stick follows it
 * within a fixed radius. The class has no Update, so input is read only when
 * UpdateOfJoyStickControl is called. That method then converts the stick offset into
 * currentAcceleration, stretching circular input toward a square range and swapping axes.
 * Releasing the finger hides the background and eases the stick back to centre by coroutine.
 */
using XLua;
using System.Collections.Generic;
using System.Collections;
//win平台测试可以用touch
using UnityEngine;

[Hotfix]
public class JoyStickEF3 : MonoBehaviour
{
    /// <summary>
    /// Sentinel finger id meaning no touch is tracked.
    /// </summary>
    private const int INVALID_FINGER_IDX = -2;          //无效的手指引索

    public Transform stick;                             //摇杆的transform
    public Transform back;                              //背景
    /// <summary>
    /// Stick radius in the parent's local units; offsets are clamped to it, so input length never
    /// exceeds 1 before the square stretch.
    /// </summary>
    private float maxDis = 151.8f;                      //最大的触碰距离
    public Vector3 currentAcceleration;                 //当前的加速度

    //获取的值域范围
    private float touchRectX;
    private float touchRectY;

    private int fingerId = INVALID_FINGER_IDX;          //当前跟踪的手指引索     
    private bool touchInArea = false;

    void Start()
    {
        ResetStick();

        // Screen size is read once here; the active area is the left third of the width and lower
        // half of the height, e.g. x < 640 and y < 540 on 1920x1080.
        touchRectY = Screen.height / 2f;
        touchRectX = Screen.width / 3f;
    }

    void OnDestroy()
    {
    }

    //对外的调用接口
    public void UpdateOfJoyStickControl()
    {
        TouchControl();
        
        Vector3 bonePos = stick.localPosition;
        bonePos.z = 0;

        Vector3 direction = bonePos.normalized;

        // Example: an offset of (75.9, 0) gives percent 0.5 and calcAcceleration (0.5, 0, 0).
        float percent = bonePos.magnitude / maxDis;
        Vector3 calcAcceleration = direction * percent;

        // Input lying on or near an axis is left as is; the stretch below applies only to
        // diagonals.
        if (Mathf.Abs(calcAcceleration.x) < 0.0001f || Mathf.Abs(calcAcceleration.y) < 0.0001f)
        {
        }
        else
        {
            // Finds where the input direction meets the unit square. That point's length, between
            // 1 and about 1.414, scales the input so a full diagonal reaches (1, 1) instead of
            // (0.707, 0.707).
            Vector3 normalDirection = Vector3.zero;
            if (Mathf.Abs(calcAcceleration.x) > Mathf.Abs(calcAcceleration.y))
            {
                normalDirection.x = calcAcceleration.x > 0 ? 1 : -1;
                normalDirection.y = normalDirection.x / calcAcceleration.x * calcAcceleration.y;
            }
            else 
            {
                normalDirection.y = calcAcceleration.y > 0 ? 1 : -1;
                normalDirection.x = calcAcceleration.x / calcAcceleration.y * normalDirection.y;
            }

            float norMagnetude = normalDirection.magnitude;
            float scale = norMagnetude; 

            calcAcceleration *= scale;
        }

        // Axes are swapped: the stick's y becomes negative x and its x becomes y, so (0.5, 0, 0)
        // from the example becomes (0, 0.5, 0).
        currentAcceleration = new Vector3(-calcAcceleration.y, calcAcceleration.x, calcAcceleration.z);

        // With IsRevertY set, the x component, which came from the stick's vertical axis, is
        // negated.
        if (MonoSingleton<LocalUserProfileManager>.inst.IsRevertY)
        {
            currentAcceleration.x = -currentAcceleration.x;
        }
    }
    #region 触摸操作
    private void TouchControl()
    {
        var touchCount = Input.touchCount;
        // No touches at all releases any tracked finger.
        if (touchCount == 0)
        {
            ResetStick();
        }
        else
        {
            for (int i = 0; i < Input.touches.Length; i++)
            {
                Touch touch = Input.touches[i];
                // While no finger is tracked, only a touch that begins inside the area is adopted,
                // and that touch is not processed further this frame.
                if (fingerId == INVALID_FINGER_IDX)
                {
                    if (InTouchArea(touch.position) && touch.phase == TouchPhase.Began)
                    {
                        fingerId = touch.fingerId;
                        touchInArea = true;
                        InitBackPosition(touch.position);
                    }
                    continue;
                }


                // After adoption every other finger is ignored, so a second touch cannot take over
                // the stick.
                if (fingerId != touch.fingerId)
                    continue;

                if (!touchInArea)
                    break;

                // Stationary touches are still applied, so the stick stays under a finger that
                // holds still.
                if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
                {
                    MoveJoystick(touch.position);
                }

                if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                {
                    ResetStick();
                }                               
            }
        }
    }
    #endregion

    void MouseTouchControl()
    {
        Vector2 touch = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            if (InTouchArea(touch))
            {
                fingerId = 1;
                touchInArea = true;
                InitBackPosition(touch);
            }
        }

        if (Input.GetKey(KeyCode.Mouse0))
        {
            if (touchInArea)
                MoveJoystick(touch);
        }

        if (Input.GetKeyUp(KeyCode.Mouse0))
        {
            ResetStick();
        }
    }


    private bool InTouchArea(Vector2 touchPos)
    {
        if (touchPos.x < touchRectX && touchPos.y < touchRectY)
            return true;
        else
            return false;
    }

    private void InitBackPosition(Vector2 touchPosition)
    {
        // The touch is converted through UICamera.currentCamera, while back keeps its own z.
        Vector3 startPosition = UICamera.currentCamera.ScreenToWorldPoint(touchPosition);
        float z = back.transform.position.z;

        startPosition.z = z;

        back.gameObject.SetActive(true);

        //得到手指的触摸的屏幕坐标
        back.transform.position = startPosition;
        // Stops any centring animation so it does not pull the stick away from the new touch.
        StopCoroutine("ResetFrontLocalPos");
    }

    private void MoveJoystick(Vector2 touch)
    {
        Vector2 touchPos = touch;
        Vector3 touchWorldPos = UICamera.currentCamera.ScreenToWorldPoint(touchPos);
        // The world point is applied first, then local z is zeroed so the stick stays in its
        // parent's plane.
        touchWorldPos.z = 0;
        stick.position = touchWorldPos;
        stick.localPosition = new Vector3(stick.localPosition.x, stick.localPosition.y, 0);


        //如果摇杆的这个的值, 大于 最大距离 那么就设置摇杆的距离为最大距离;
        if (stick.localPosition.magnitude > maxDis)
        {
            //将坐标, 强行拉到 最大距离的位置
            stick.localPosition = stick.localPosition.normalized * maxDis;
        }
    }

    private void ResetStick()
    {
        // Hiding the background and clearing the area flag happen on every call; the finger id
        // reset and centring run only when a finger was tracked.
        back.gameObject.SetActive(false);
        touchInArea = false;

        //先把合法的手指引索置为INVALID_FINGER_IDX
        if (fingerId != INVALID_FINGER_IDX)
        {
            fingerId = INVALID_FINGER_IDX;
            //坐标归0.
            if (stick != null)
            {
                // Restarting the coroutine by name replaces any centring already in progress.
                this.StopCoroutine("ResetFrontLocalPos");
                this.StartCoroutine("ResetFrontLocalPos");
            }
        }
    }

    //归中操作
    IEnumerator ResetFrontLocalPos()
    {
        Vector3 oldPos = stick.localPosition;        
        
        // Lerps from the release position to the centre over 0.2 s; Lerp clamps the fraction at 1,
        // so the last frame lands on zero.
        float totalMoveTime = 0.2f;
        float tempTime = Time.time;
        float detalTime = 0;
        while (detalTime < totalMoveTime)
        {
            detalTime = Time.time - tempTime;
            stick.localPosition = Vector3.Lerp(oldPos, Vector3.zero, detalTime / totalMoveTime);
            yield return null;
        }
        stick.localPosition = Vector3.zero;        
    }
}
