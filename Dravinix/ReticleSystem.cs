/*
 * Places a far aim reticle and a nearer center mark on the HUD by projecting two points fixed in
 * the player's model space through the current game camera and mapping them onto the HUD camera.
 * Messenger events supply the player and its model transforms on PlayerInit and hide the marks on
 * PlayerDestroy. LateUpdate rolls both marks to match the model's roll relative to the camera and
 * counter-rotates the level indicator. While the far point is in front of the camera, DFM
 * availability is polled and broadcast only when it changes.
 */
using UnityEngine;

public class ReticleSystem : MonoBehaviour
{
	//可见区的坐标变化

	public Vector3 pos1 = new Vector3(0, 0, 900);
	/// <summary>
	/// Both points are local to realModel and go through TransformPoint, so they follow its
	/// position, rotation and scale; pos1 lies farther along local z than pos2.
	/// </summary>
	public Vector3 pos2 = new Vector3(0, 0, 135);
	public Camera HUDCamera;
    //水平仪
    public Transform aimLevelTrans;
	//声纳系统对应的准星
	public Transform aimReticleTrans;
    public Transform aimReticleCenterTrans;

	//瞄准状态
    public static bool autoAim =false;
	public static bool isPressed = false;
	
	/// <summary>
	/// Static, so every instance shares the transform assigned last in Start.
	/// </summary>
	private static Transform myTransform;
    private static float dotProgress;
    /// <summary>
    /// Marks moved here fall outside the HUD view, which is how they are hidden without
    /// deactivating them.
    /// </summary>
    private static readonly Vector3 INVISABLE_POINT = new Vector3(0, 0, -1000);
	public GameObject player;
    private ExecuteOrder executeOrder;
	public Transform modelTransform;
    public Transform realModel;

	void Awake()
	{
        AddListener();
	}

	// Use this for initialization
	void Start () 
	{
		myTransform = transform;
		HUDCamera = MonoBehaviourSingleton<CameraManager>.inst.HUDCamera;

        myTransform.localPosition = Vector3.zero;
    }

    private void Update()
    {
        // Unity's bool conversion makes a destroyed player or camera count as missing.
        if (player && MonoBehaviourSingleton<CameraManager>.inst.CurrentCamera)
        {
            myTransform.localPosition = Vector3.zero;
            var gameCamera = MonoBehaviourSingleton<CameraManager>.inst.CurrentCamera;
            Vector3 targetPoint1 = realModel.TransformPoint(pos1);
            var result1 = gameCamera.WorldToScreenPoint(targetPoint1);
            // A positive z means the point is in front of the game camera; behind it the screen
            // x/y would be mirrored, so the mark is hidden instead.
            if (result1.z > 0)
            {
                // Fixes the depth at 1 unit in front of the HUD camera so the projected x/y land
                // on the HUD plane.
                result1.z = 1;
                // The grandparent's world position is added to the HUD-camera result.
                aimReticleTrans.position = HUDCamera.ScreenToWorldPoint(result1) + myTransform.parent.parent.position;
                CheckDFM();
            }
            else
            {
                aimReticleTrans.position = INVISABLE_POINT;
            }

            Vector3 targetPoint2 = realModel.TransformPoint(pos2);
            var result2 = gameCamera.WorldToScreenPoint(targetPoint2);
            if (result2.z > 0)
            {
                result2.z = 1;
                aimReticleCenterTrans.position = HUDCamera.ScreenToWorldPoint(result2) + myTransform.parent.parent.position;
            }
            else
            {
                aimReticleCenterTrans.position = INVISABLE_POINT;
            }
        }
        else
        {
            // With no player or camera the whole reticle root is moved out of view, not just the
            // two marks.
            myTransform.position = INVISABLE_POINT;
        }
    }

    void LateUpdate()
    {
        //调整朝向
        if (modelTransform)
        {
            var cam = MonoBehaviourSingleton<CameraManager>.inst.CurrentCamera;
            // Returning here skips both the reticle roll and the level update for this frame.
            if (cam == null)
                return;
            var angle = CalcRelativeAngelZ(cam.transform, realModel);
            aimReticleTrans.localEulerAngles = new Vector3(0, 0, angle);
            aimReticleCenterTrans.localEulerAngles = new Vector3(0, 0, angle);

            //水平仪朝向
            if (cam != null)
            {
                // Cancels the camera's roll: a camera z of 30 gives the level -30.
                aimLevelTrans.eulerAngles = new Vector3(0, 0, -cam.transform.eulerAngles.z);
            }
        }
    }

    //计算相对0度的相对欧拉角z值
    private float CalcRelativeAngelZ(Transform src, Transform target)
    {
        Vector3 dir = src.InverseTransformDirection(target.right);
        float angle = Vector3.Angle(src.right, target.right);
        // Vector3.Angle is unsigned (0 to 180), so the sign comes from which side of the camera's
        // right axis the target's right axis points; if it is 20° away and dir.y is negative, the
        // result is -20.
        return dir.y < 0 ? -angle : angle;
    }


        void OnDestroy()
        {
        RemoveListener();
        }

	/// <summary>
	/// Called from Awake and undone in OnDestroy; the event names and handlers here must match
	/// those in RemoveListener.
	/// </summary>
	void AddListener()
	{
		Messenger<GameObject>.AddListener("PlayerInit", OnPlayerInit);
		Messenger.AddListener("PlayerDestroy", OnPlayerDestroy);
		Messenger.AddListener("PlayerPressCannonAndFire", OnPlayerFireCannon);
	}

	void RemoveListener()
	{
		Messenger<GameObject>.RemoveListener("PlayerInit", OnPlayerInit);
		Messenger.RemoveListener("PlayerDestroy", OnPlayerDestroy);
		Messenger.RemoveListener("PlayerPressCannonAndFire", OnPlayerFireCannon);
	}

	//检测本地玩家的状态
	void OnPlayerInit(GameObject obj)
	{
		aimReticleTrans.gameObject.SetActive(true);
		// Re-enables this component so Update and LateUpdate run again for the new player.
		enabled = true;
        aimReticleCenterTrans.gameObject.SetActive(true);
		player = obj;
		executeOrder = player.transform.GetComponent<ExecuteOrder>();



		// LateUpdate checks modelTransform, Update uses realModel; both come from the player's
		// ExecuteOrder.
		modelTransform = executeOrder.FightRotate;
        realModel = executeOrder.LayerX;
	}

	void OnPlayerDestroy()
	{
		aimReticleTrans.gameObject.SetActive(false);
        aimReticleCenterTrans.gameObject.SetActive(false);
    }

	void OnPlayerFireCannon()
	{
	}

    /// <summary>
    /// Remembers the last DFM state so SwitchReticleDFM is sent only on a change.
    /// </summary>
    bool lastCanDfm = false;
    void CheckDFM()
    {
        //检测DFM状态
        bool isOpen = MonoSingleton<LocalUserProfileManager>.inst.IsOpenDFM;
        if (!isOpen)
        {
            // Resetting to false means a true result is broadcast again once the option is turned
            // back on.
            lastCanDfm = false;
            return;
        }
        // A missing ExecuteOrder counts as DFM unavailable.
        bool canDfm = executeOrder != null ? executeOrder.playerPlaneAction.CanDFM() : false;
        if (lastCanDfm != canDfm)
        {
            Messenger<bool>.Broadcast("SwitchReticleDFM", canDfm);
        }
        lastCanDfm = canDfm;
    }
}
