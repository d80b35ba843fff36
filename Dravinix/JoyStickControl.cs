/*
 * Turns one touch near a fixed point on screen into a virtual joystick and exposes how far it is
 * pushed as acceleration values. Start records the stick's screen position and the back sprite's
 * width on screen. Each call to UpdateOfJoyStickControl runs TouchControl, which claims one finger
 * that begins inside that circle, moves the front sprite with it and writes the scaled offset to
 * the static returnJoyPos. Two response curves then shape that vector into currentAcceleration.
 * Lifting every finger, or ending the claimed touch, puts both sprites back and zeroes
 * returnJoyPos.
 */
using UnityEngine;

public class JoyStickControl : MonoBehaviour
{
    public Transform thisTransform;
    //移動用
    public Transform frontStickTF;		//手動萌素用のタッチエリア
    public Transform backStickTF;		//同じくタッチエリア（移動用普段はタッチエリアを確認するためのゲームオブジェクト）

    public Camera HUDCamera;


    private Vector2 orgCenterPos;		//スティックの初期位置
    private Vector2 beginTouchPos;		//タッチ開始時の座標

    public Vector3 lastMovedPos;		//最後に移動した時の座標

    /// <summary>
    /// Static, so every instance shares it; x and y are the offset from the stick origin divided by
    /// 80 and multiplied by the power from MoveJoystick, so each axis reaches at most 1.
    /// </summary>
    public static Vector2 returnJoyPos = new Vector2();       //x,zを返す
    private static float maxOffsetDistance = 80;       //プレイヤーの最大移動量
    /// <summary>
    /// Squared radius, 6400, so MoveJoystick can compare it with sqrMagnitude without taking a
    /// square root.
    /// </summary>
    private float   maxOffsetDistancePow = Mathf.Pow(maxOffsetDistance, 2);
    public static float   offsetAcceleratorZeroRange = 0.1f;
    public static float   offsetAcceleratorHorizonZeroRange = 0.15f;

    private Vector2 initPos = new Vector2(0.15f, 0.4f);

    private float backStickTFWidth;     //回転中心のSpriteサイズ

    //認識している指のID
    //-2だった場合、認識していない
    private float fingerId = -2;

    public Vector3 currentAcceleration = Vector3.zero;

    void Awake()
    {
        thisTransform = transform;
    }

	void Start () 
    {
        // This conversion runs before HUDCamera is looked up below, so the camera must already be
        // assigned; the stick's starting screen point becomes both the touch origin and the reset
        // point.
        initPos = GetPosWorldToScreen(frontStickTF.position);

        frontStickTF.renderer.enabled = true;
        backStickTF.renderer.enabled = true;

        HUDCamera = GameObject.Find("HUDCamera").camera;
        orgCenterPos = initPos;
        // The width is measured while both sprites are enabled; they are hidden right after and
        // only shown again by InitJoystick.
        backStickTFWidth = GetPosWorldToScreen(backStickTF.renderer.bounds.max).x - GetPosWorldToScreen(backStickTF.renderer.bounds.min).x;

        frontStickTF.renderer.enabled = false;
        backStickTF.renderer.enabled = false;
	}

    public void UpdateOfJoyStickControl()
    {
        TouchControl();
        float offsetAccelerator = getOffsetAccelerator2(returnJoyPos);
        float horizon = getOffsetAcceleratorHorizon(returnJoyPos);
        // x holds the forward value from the vertical stick axis and y the sideways value from the
        // horizontal axis, each within ±0.4.
        currentAcceleration = new Vector3(offsetAccelerator, horizon, 0);
    }

    public float getOffsetAccelerator2(Vector2 returnJoyPos)
    {
        // Pulling the stick down (negative y) gives a positive result; the value is divided by
        // 2.5, passed through the odd curve 3.33·v·|v| − 0.33·v and clamped, so y = −1 gives v =
        // 0.4, then 0.533 − 0.132 = 0.401, clamped to 0.4, while below about v = 0.1 the result
        // stays under 0.01 in size.
        float offsetAccelerator = -returnJoyPos.y;

        offsetAccelerator /= 2.5f;

        if (offsetAccelerator > 0)
            offsetAccelerator = 3.33f * Mathf.Pow(offsetAccelerator, 2) - 0.33f * offsetAccelerator;
        else
            offsetAccelerator = -3.33f * Mathf.Pow(offsetAccelerator, 2) - 0.33f * offsetAccelerator;

        offsetAccelerator = Mathf.Clamp(offsetAccelerator, -0.4f, 0.4f);

        return offsetAccelerator;
    }

    public float getOffsetAcceleratorHorizon(Vector3 returnJoyPos)
    {
        // Same curve as getOffsetAccelerator2 but applied to x without negation; the Vector2
        // argument is widened to a Vector3 with z = 0.
        float offsetAccelerator = returnJoyPos.x;
        offsetAccelerator /= 2.5f;
		
		if(offsetAccelerator > 0)
			offsetAccelerator = 3.33f * Mathf.Pow(offsetAccelerator, 2) - 0.33f * offsetAccelerator;
		else
			offsetAccelerator = -3.33f * Mathf.Pow(offsetAccelerator, 2) - 0.33f * offsetAccelerator;
		
		offsetAccelerator = Mathf.Clamp(offsetAccelerator, -0.4f, 0.4f);

        return offsetAccelerator;
    }

    //タッチコントロールの処理
    private void TouchControl()
    {
        //スクリーンをタッチしている個数
        int touchCount = Input.touchCount;

        // With no touches the stick is reset every frame, which also releases any claimed finger.
        if (touchCount == 0)
        {
            ResetJoystick();
            return; 
        }

        foreach (Touch touch in Input.touches)
        {
            // Only a touch that begins inside the circle claims the stick; a finger that is
            // already down and slides into the area is ignored.
            if (fingerId == -2)
            {
                if (InTouchArea(touch.position))
                {
                    if (touch.phase == TouchPhase.Began)
                    {
                        // The origin is the fixed starting point, not where the finger landed, so
                        // a touch off centre already deflects the stick on its first move.
                        beginTouchPos = initPos;
                        fingerId = touch.fingerId;
                        InitJoystick(beginTouchPos);
                    }
                }
            }
            else if (fingerId == touch.fingerId)
            {

                //移動中とタッチ移動開始時の処理
                if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
                {
                    // Stationary is included so that returnJoyPos is recomputed every frame while
                    // the finger is held still.
                    MoveJoystick(touch);
                }

                //タッチ終了時の処理
                if (touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended)
                {
                    // After this reset fingerId is −2 again, so a later touch in the same loop may
                    // claim the stick.
                    ResetJoystick();
                }
            }
        }
    }

    //指がタッチエリア内にあるか確かめる
    private bool InTouchArea(Vector2 touchPos)
    {
        // Uses the back sprite's current position, which ResetJoystick returns to the origin.
        Vector2 stickCenterPos = GetPosWorldToScreen(backStickTF.position);

        float distance = Vector2.Distance(stickCenterPos, touchPos);

        // Radius is half the stored on-screen width of the back sprite.
        if (distance > backStickTFWidth * 0.5f)
            return false;

        return true;
    }

    //フリックスティックの座標の初期化
    private void InitJoystick(Vector2 beginPos)
    {
        Vector3 worldPos = GetPosScreenToWorld(beginPos);

        frontStickTF.position = worldPos;
        // The back sprite sits one unit further along world z than the front one.
        backStickTF.position = worldPos + new Vector3(0, 0, 1);

        returnJoyPos = new Vector2();
        lastMovedPos = frontStickTF.position;

        frontStickTF.renderer.enabled = true;
        backStickTF.renderer.enabled = true;
    }

    //フリックスティックの中心移動
    private void MoveJoystick(Touch touch)
    {
        Vector2 activeTouchPos = touch.position;
        Vector2 offsetVec = activeTouchPos - beginTouchPos;
        // A zero offset gives a zero vector, which leaves the power below at zero until the
        // finger moves.
        Vector2 normVec = offsetVec.normalized;

        // The power is 1 / max(|x|, |y|) of the unit direction: 1 along an axis and about 1.414 on
        // a diagonal, so a full diagonal push of radius 80 gives components of 56.6, and 56.6 / 80
        // × 1.414 ≈ 1; the circle is mapped onto a square.
        float normPower = 0;

        //絶対値
        if (normVec == Vector2.zero)
            normPower = 0;
        else if (Mathf.Abs(normVec.x) > Mathf.Abs(normVec.y))
            normPower = Vector2.Distance(normVec, Vector2.zero) / Mathf.Abs(normVec.x);
        else
            normPower = Vector2.Distance(normVec, Vector2.zero) / Mathf.Abs(normVec.y);

        // Beyond 80 pixels the point is pulled back onto the circle along the same direction, so
        // the front sprite stays within the ring.
        if ((activeTouchPos - beginTouchPos).sqrMagnitude > maxOffsetDistancePow)
        {
            //正規化 * 移動距離　＋　オブジェクトの初期座標
            activeTouchPos = offsetVec.normalized * maxOffsetDistance + beginTouchPos;
        }

        frontStickTF.position = GetPosScreenToWorld(activeTouchPos);

        //普通はこっちを使用する
        GetJoyPos(activeTouchPos, normPower);
    }

    //フリックスティックのリセット
    private void ResetJoystick()
    {
        // The renderers stay enabled here, so after the first touch the sprites remain visible at
        // the origin.
        frontStickTF.position = GetPosScreenToWorld(orgCenterPos);
        backStickTF.position = frontStickTF.position + new Vector3(0, 0, 1);

        returnJoyPos = new Vector2(0, 0);
        fingerId = -2;
    }

    //フリックスティックの移動座標から返し値を返す
    public void GetJoyPos(Vector2 touchpos)
    {
        returnJoyPos = new Vector2(0f,0f);
        returnJoyPos.x = (touchpos.x - beginTouchPos.x) / maxOffsetDistance;
        returnJoyPos.y = (touchpos.y - beginTouchPos.y) / maxOffsetDistance;
    }

    public void GetJoyPos(Vector2 touchpos, float power)
    {
        returnJoyPos = new Vector2(0f, 0f);
        returnJoyPos.x = (touchpos.x - beginTouchPos.x) / maxOffsetDistance * power;
        returnJoyPos.y = (touchpos.y - beginTouchPos.y) / maxOffsetDistance * power;
    }

    private Vector3 GetPosScreenToWorld(Vector2 vec2)
    {
        // A depth of 100 places converted points 100 units in front of HUDCamera.
        Vector3 vec3 = new Vector3(vec2.x, vec2.y, 100);

        return HUDCamera.ScreenToWorldPoint(vec3);
    }

    private Vector2 GetPosWorldToScreen(Vector3 pos)
    {
        Vector3 hoge = HUDCamera.WorldToScreenPoint(pos);
        Vector2 ret = new Vector2();
        ret.x = hoge.x;
        ret.y = hoge.y;

        return ret;
    }
}
