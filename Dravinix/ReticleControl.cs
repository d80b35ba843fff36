/*
 * Places the aiming reticles of the player's plane on the HUD each frame and animates the DFM
 * sector around them. Awake registers the listeners, and a PlayerInit message stores the plane and
 * its rotation transforms. Update then projects points ahead of the plane through the current
 * camera into HUD space, and LateUpdate rolls the reticles to match the plane. RotateAim restarts
 * the RotateAim_Real coroutine each time the plane's DFM availability flips. The charge value is
 * static and shared, and ReticlePos reads the transform stored by whichever instance last ran
 * Start.
 */
using UnityEngine;
using Dravinix;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// HUD中描绘飞机准心的脚本。
/// </summary>
public class ReticleControl : MonoBehaviour
{
    /// <summary>
    /// Static and set only in Start, so ReticlePos must not be called before an instance has
    /// started.
    /// </summary>
    static Transform myTransform;                //What this script is attached to
    public GameObject player;                     //The object that the script has been attached to.
    public Camera HUDCamera;                      //The camera that renders the elements in the HUD

    public Transform aimLevelTrans;    //The transform which represents the reticle
    public Transform aimReticleTrans;    //The transform which represents the reticle
    public Transform aimReticleCenterTrans;    //The transform which represents the reticle

    public UISprite aimIcon;                  //The icon of the reticle
    public UISprite aimDfmBig;                //上图展示扇区
    public UISprite aimCenter;

    /// <summary>
    /// Position used to park a reticle, or the whole HUD object, when it should not show, instead
    /// of disabling it.
    /// </summary>
    private static readonly Vector3 INVISABLE_POINT = new Vector3(0, 0, -1000);

    private ExecuteOrder executeOrder;
    /// <summary>
    /// The last DFM availability seen by RotateAim; the sector animation starts only when a new
    /// value differs from this.
    /// </summary>
    private bool lastCanDfm = false;

    private Transform modelTransform;
    private Transform aeroTransform;
    private Transform realModel;

    private bool isPressCannon = false; // 按下主炮
    private float cannonRotateSpeed = 0; // 主炮转动方向
    private float cannonVec; // 转动系数

    /// <summary>
    /// Points ahead of the model along its local z axis: pos1 (900 units) places the outer reticle
    /// and pos2 (135 units) the center one.
    /// </summary>
    public Vector3 pos1 = new Vector3(0f,0f,900f);
    public Vector3 pos2 = new Vector3(0f,0f,135f);

    void Awake()
    {
        AddListener();
    }

    //在开始阶段保存transform以及获得HUDCamera的位置以正确地将aiming circle放置于HUD
    void Start()
    {
        myTransform = transform;
        HUDCamera = MonoBehaviourSingleton<CameraManager>.inst.HUDCamera;
        myTransform.position = Vector3.zero;
        aimDfmBig.enabled = false;
    }

    void Update()
    {
        // player is a Unity object, so a destroyed plane counts as false; realModel is read only
        // after OnPlayerInit has set it together with player.
        if (player && MonoBehaviourSingleton<CameraManager>.inst.CurrentCamera && !BattleManager.Inst.IsInMovie)
        {
            myTransform.localPosition = Vector3.zero;
            Vector3 worldPos = realModel.TransformPoint(pos1);
            Vector3 screenPoint = MonoBehaviourSingleton<CameraManager>.inst.CurrentCamera.WorldToScreenPoint(worldPos);
            // A positive screen depth means the point is in front of the camera; a point behind it
            // would project mirrored, so the reticle is parked instead.
            if (screenPoint.z > 0)
            {
                // Depth is replaced by 1 so the HUD camera unprojects the point one unit in front
                // of it; the grandparent's world position is then added.
                screenPoint.z = 1;
                aimReticleTrans.position = HUDCamera.ScreenToWorldPoint(screenPoint) + myTransform.parent.parent.position;
                RotateAim();
            }
            else
            {
                aimReticleTrans.position = INVISABLE_POINT;
            }

            Vector3 worldPos2 = realModel.TransformPoint(pos2);
            Vector3 screenPoint2 = MonoBehaviourSingleton<CameraManager>.inst.CurrentCamera.WorldToScreenPoint(worldPos2);
            if (screenPoint2.z > 0)
            {
                screenPoint2.z = 1;
                aimReticleCenterTrans.position = HUDCamera.ScreenToWorldPoint(screenPoint2) + myTransform.parent.parent.position;
            }
            else
            {
                aimReticleCenterTrans.position = INVISABLE_POINT;
            }
        }
        else
        {
            myTransform.position = INVISABLE_POINT;
        }
    }

    void LateUpdate()
    {
        if (modelTransform != null && aeroTransform != null)
        {
            // The reticles roll by the sum of both local z angles, e.g. 20 and 10 degrees give 30,
            // while the level marker is set against the current camera's roll.
            Vector3 targetVec = new Vector3(0, 0, modelTransform.localEulerAngles.z + aeroTransform.localEulerAngles.z);
            aimReticleTrans.localEulerAngles = targetVec;
            aimReticleCenterTrans.localEulerAngles = targetVec;
            aimLevelTrans.eulerAngles = new Vector3(0, 0, -MonoBehaviourSingleton<CameraManager>.inst.CurrentCamera.transform.eulerAngles.z);
        }
    }

    void OnDestroy()
    {
        RemoveListener();
    }

    private static float dotProgress = 0f;

    public static Vector3 ReticlePos()
    {
        return myTransform.position;
    }

    // 主炮蓄力值 100:蓄力完成
    public static void SetProgress(float fProgress)
    { 
        dotProgress = fProgress;
    }

    // 助力模式用的
    public static void AddProgress(float fProgress)
    {
        // Adds without clamping, so the value can pass 100.
        dotProgress += fProgress;
    }

    public static float Progress()
    {
       return dotProgress;
    }

    private void RotateAim()
    {
        bool isOpen = MonoSingleton<LocalUserProfileManager>.inst.IsOpenDFM;
        // With the option off the remembered state is reset, so switching it back on while DFM is
        // available counts as a change and plays the animation.
        if (!isOpen)
        {
            lastCanDfm = false;
            return;
        }

        bool canDfm = executeOrder.playerPlaneAction.CanDFM();

        if (lastCanDfm != canDfm)
        {
            // Stopping by name works because the coroutine is started by name; it cuts off a
            // running animation so the new one begins at its own start angle.
            StopCoroutine("RotateAim_Real");
            StartCoroutine("RotateAim_Real", canDfm);
            Messenger<bool>.Broadcast("SwitchReticleDFM", canDfm);
        }

        lastCanDfm = canDfm;
    }

    private IEnumerator RotateAim_Real(bool canDfm)
    {
        // Over 0.5 seconds of scaled time the sector turns from 0 to -90 degrees on entering DFM,
        // or 90 to 0 on leaving; at 0.25 seconds lerpVal is 0.5, giving -45 degrees, alpha 0.5 and
        // scale 1.5 on entering.
        float needTime = 0.5f;
        float passTime = 0;
        float orgAngle = 0, targetAngle = -90;
        if (!canDfm)
        {
            orgAngle = 90;
            targetAngle = 0;
        }

        aimDfmBig.enabled = MonoSingleton<LocalUserProfileManager>.inst.IsOpenDFM;

        while (passTime < needTime)
        {
            passTime += Time.deltaTime;
            // Clamping makes the last frame land on lerpVal 1 exactly, so the end angle, alpha and
            // scale are reached.
            passTime = Mathf.Clamp(passTime, 0, needTime);
            float lerpVal = passTime / needTime;
            aimDfmBig.transform.localEulerAngles = new Vector3(0, 0, Mathf.LerpAngle(orgAngle, targetAngle, lerpVal));

            if (canDfm)
            {
                aimDfmBig.alpha = Mathf.Lerp(0, 1, lerpVal);
                aimDfmBig.transform.localScale = Vector3.Lerp(Vector3.one * 2, Vector3.one, lerpVal);
            }
            else
            {
                aimDfmBig.alpha = Mathf.Lerp(1, 0, lerpVal);
                aimDfmBig.transform.localScale = Vector3.Lerp(Vector3.one, Vector3.one * 2, lerpVal);
            }
            yield return null;
        }

        // Only on leaving is the sprite disabled, once it has faded to alpha 0.
        if (!canDfm)
        {
            aimDfmBig.enabled = false;
        }
    }

    #region private
    private void AddListener()
    {
        Messenger<GameObject>.AddListener("PlayerInit", OnPlayerInit);
        Messenger.AddListener("PlayerDestroy", OnPlayerDestroy);

        // 统一交给playerplaneAction处理
        // 非助力模式用得着
        Messenger.AddListener("PlayerPressCannonAndFire", OnPlayerFireCannon);
    }

    private void RemoveListener()
    {
        Messenger<GameObject>.RemoveListener("PlayerInit", OnPlayerInit);
        Messenger.RemoveListener("PlayerDestroy", OnPlayerDestroy);

        Messenger.RemoveListener("PlayerPressCannonAndFire", OnPlayerFireCannon);
    }

    private void OnPlayerInit(GameObject obj)
    {
        aimIcon.enabled = true;
        this.enabled = true;
        aimCenter.enabled = true;
        player = obj;
        executeOrder = player.transform.GetComponent<ExecuteOrder>();

        // FightRotate and AeroRotate give the roll angles read in LateUpdate; LayerX is the model
        // whose local points Update projects.
        modelTransform = executeOrder.FightRotate;
        aeroTransform = executeOrder.AeroRotate;
        realModel = executeOrder.LayerX;
    }

    private void OnPlayerDestroy()
    {
        aimIcon.enabled = false;
        aimDfmBig.enabled = false;
        aimCenter.enabled = false;
    }

    private void OnPlayerFireCannon()
    {

    }
    #endregion
}
