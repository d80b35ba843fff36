/*
 * Rotates one control surface of the plane model from flight input. Init classifies the part by
 * its object name as a wing, horizontal tail, Q-style tail or vertical tail. Start loads its
 * maximum angles from PlaneRudderAngleDataMgr by plane name and type and takes the input source
 * from the root's PlayerPlaneAction. Update smooths the part toward target angles each frame.
 * Speed-down and speed-adjust messages, subscribed only when speedDownEffect is still set after
 * Init, switch it to a fixed brake angle or a faster, scaled response.
 */
using XLua;
using UnityEngine;

[Hotfix]
public class RudderControl : MonoBehaviour
{
    /// <summary>
    /// Latest input; stays zero until an input source is found.
    /// </summary>
    Vector3 currentAcceleration = Vector3.zero;

    //左右向，用于转弯的
    public bool isLeft = true;//左还是右
    public bool isHorizontal;//是横向的还是竖向的

    public bool isTail;//尾翼
    public bool isWing;//副翼

    public bool isTailAndWing;
    public bool inverseTail;

    public float maxRotateAngleWing = 90;
    public float maxRotateAngleTail = 25;

    public float TrailSmoothTime = 0.2f;

    public float angleRatio = 1;

    float velocitySpeedDown;

    //加速时，减速减速效果ProperyName
    public bool speedDownEffect = false;
    public float speedDownAngle = 60;

    float velocityWing, velocityTrail;

    Transform myTransform;
    IInputSystem inputSys;

    bool speedDown;

    bool reduction = false;



    /// <summary>
    /// Stays Wing, the first enum value, when no name check matches.
    /// </summary>
    private RudderType rudderType;

    float angleWing, angleTail;

    float SpeedDownTime = 0.12f;
    float WingTime = 0.12f;
    public float TailTime = 0.3f;

    float reductionAngleRatio = 1;
    float angleRatioVelocity;

    void Awake()
    {
        myTransform = transform;

        Init();
        // Checked after Init, which overwrites speedDownEffect: tails and vertical tails never
        // subscribe, and wings follow the data manager's setting.
        if(speedDownEffect)
        {
            Messenger<bool>.AddListener("DownSpeedAction", SpeedDownAction);
            Messenger.AddListener("InAdjustSpeed", AdjustSpeed);
            Messenger.AddListener("NormalSpeed", NormalSpeed);
        }
    }

    void OnDestroy()
    {
        // Unsubscribes under the same flag Awake used.
        if(speedDownEffect)
        {
            Messenger<bool>.RemoveListener("DownSpeedAction", SpeedDownAction);
            Messenger.RemoveListener("InAdjustSpeed", AdjustSpeed);
            Messenger.RemoveListener("NormalSpeed", NormalSpeed);
        }
    }

    void SpeedDownAction(bool press)
    {
        speedDown = press;
    }

    void AdjustSpeed()
    {
        reduction = true;
    }

    void NormalSpeed()
    {
        reduction = false;
    }

    void Init()
    {
        // Inspector values for these flags are discarded; only the name decides them.
        isHorizontal = isLeft = isTail = isWing = isTailAndWing = inverseTail = false;

        // A TailV name is checked first, so it wins over any other match.
        if (myTransform.name.Contains("TailV"))
        {
            rudderType = RudderType.VTail;
            isHorizontal = false;
            speedDownEffect = false;
        }
        else
        {
            isHorizontal = true;
            if (myTransform.name.Contains("TailH") || myTransform.name.Contains("TailQ") || myTransform.name.Contains("Q_TailH"))
            {
                rudderType = RudderType.Tail;
                inverseTail = false;
                if (myTransform.name.Contains("TailQ") || myTransform.name.Contains("Q_TailH"))
                {
                    inverseTail = true;
                    rudderType = RudderType.QTail;
                }
                speedDownEffect = false;
                isTailAndWing = true;
                isTail = false;
                isWing = false;
                // Tails marked L set isLeft and those marked R clear it.
                if (myTransform.name.Contains("TailHL") || myTransform.name.Contains("TailQL") || myTransform.name.Contains("Q_TailHL"))
                {
                    isLeft = true;
                }
                else if (myTransform.name.Contains("TailHR") || myTransform.name.Contains("TailQR") || myTransform.name.Contains("Q_TailR"))
                {
                    isLeft = false;
                }
            }
            else if (myTransform.name.Contains("Wing"))
            {
                rudderType = RudderType.Wing;
                speedDownEffect = DataMgrSingleton<PlaneRudderAngleDataMgr>.Inst.speedDownEffect;

                isTailAndWing = true;
                isTail = false;
                isWing = false;
                inverseTail = false;
                // Wing sides are the reverse of the tails: WingL clears isLeft and WingR sets it,
                // which flips the sign used in Update.
                if (myTransform.name.Contains("WingL"))
                {
                    isLeft = false;
                }
                else if (myTransform.name.Contains("WingR"))
                {
                    isLeft = true;
                }
            }
        }
    }

    void Start()
    {
        // The plane is looked up on the root object; without a PlayerPlaneAction the inspector
        // angles stay and no input is read.
        PlayerPlaneAction p = myTransform.root.GetComponent<PlayerPlaneAction>();
        if (p != null)
        {
            // Each value is read under the plane name and this part's type name, e.g. Wing or
            // QTail, then parsed from its string form.
            maxRotateAngleWing = float.Parse(DataMgrSingleton<PlaneRudderAngleDataMgr>.Inst.planeAngles[p.PlaneName][rudderType.ToString()]["AgnleWing"].ToString());
            maxRotateAngleTail = float.Parse(DataMgrSingleton<PlaneRudderAngleDataMgr>.Inst.planeAngles[p.PlaneName][rudderType.ToString()]["AgnleTail"].ToString());
            speedDownAngle = float.Parse(DataMgrSingleton<PlaneRudderAngleDataMgr>.Inst.planeAngles[p.PlaneName][rudderType.ToString()]["SpeedAngle"].ToString());

            inputSys = p.flyController.inputSystem;
        }
    }

    void Update()
    {
        // Brake pose: the current local x angle eases to speedDownAngle over 0.12 s, and the ratio
        // resets to 1 so a later reduction phase eases down from full scale.
        if (speedDown)
        {
            angleWing = myTransform.localEulerAngles.x;
            angleWing = Mathf.SmoothDampAngle(angleWing, speedDownAngle, ref velocitySpeedDown, SpeedDownTime);
            myTransform.localEulerAngles = new Vector3(angleWing, 0, 0);
            reductionAngleRatio = 1;
        }
        else
        {
            // Input is zeroed during the entry animation, so surfaces drift back to neutral.
            if (EnterAnimMgr.IsAnimPlaying)
            {
                currentAcceleration = Vector3.zero;
            }
            else
            {
                if (inputSys != null)
                    currentAcceleration = inputSys.GetInput();
            }

            // Uses the same targets as normal flight with faster smoothing (0.12 s for the wing,
            // TailTime for the tail), scaled by a ratio easing toward angleRatio over 0.2 s.
            if (reduction)
            {
                float w = maxRotateAngleWing;
                if (isLeft)
                    w = -w;
                angleWing = Mathf.SmoothDampAngle(angleWing, w * currentAcceleration.y, ref velocityWing, WingTime);
                
                float t = -maxRotateAngleTail;
                if (inverseTail)
                    t = -t;
                angleTail = Mathf.SmoothDampAngle(angleTail, t * currentAcceleration.x, ref velocityTrail, TailTime);

                reductionAngleRatio = Mathf.SmoothDamp(reductionAngleRatio, angleRatio, ref angleRatioVelocity, 0.2f);

                myTransform.localEulerAngles = new Vector3((angleTail + angleWing) * reductionAngleRatio, 0, 0);
            }
            else
            {
                // Vertical tails turn on local Y from the y input only, using the wing limit
                // loaded for VTail.
                if (!isHorizontal)
                {
                    angleWing = Mathf.SmoothDampAngle(angleWing, -maxRotateAngleWing * currentAcceleration.y, ref velocityWing, 1f);
                    myTransform.localEulerAngles = new Vector3(0, angleWing * angleRatio, 0);
                }
                else
                {
                    //isTailAndWing代表非翼舵
                    if (isTailAndWing == true)
                    {
                        // Example: with maxRotateAngleWing 20 and y input 0.5, a part with isLeft
                        // set aims for -10 degrees and one without for 10; with maxRotateAngleTail
                        // 25 and x input 1, a normal tail adds -25 and a Q tail +25.
                        float w = maxRotateAngleWing;
                        if (isLeft)
                            w = -w;
                        angleWing = Mathf.SmoothDampAngle(angleWing, w * currentAcceleration.y, ref velocityWing, 1f);

                        float t = -maxRotateAngleTail;
                        if (inverseTail)
                            t = -t;
                        angleTail = Mathf.SmoothDampAngle(angleTail, t * currentAcceleration.x, ref velocityTrail, TrailSmoothTime);

                        // Wing and tail deflections are summed on local X, so one part can show
                        // roll and pitch together.
                        myTransform.localEulerAngles = new Vector3((angleTail + angleWing) * angleRatio, 0, 0);
                    }
                    else if (isTail == true)//尾翼
                    {
                        float t = -maxRotateAngleTail;
                        if (inverseTail)
                            t = -t;
                        angleTail = Mathf.SmoothDampAngle(angleTail, t * currentAcceleration.x, ref velocityTrail, TrailSmoothTime);
                        myTransform.localEulerAngles = new Vector3(angleTail * angleRatio, 0, 0);
                    }
                    else if (isWing == true)//翼舵
                    {
                        float w = maxRotateAngleWing;
                        if (isLeft)
                            w = -w;
                        angleWing = Mathf.SmoothDampAngle(angleWing, w * currentAcceleration.y, ref velocityWing, 1f);
                        myTransform.localEulerAngles = new Vector3(angleWing * angleRatio, 0, 0);
                    }
                }
            }
        }
    }

    enum RudderType
    {
        Wing,           //翼舵
        QTail,          //Q版横向尾翼
        Tail,           //横向尾翼
        VTail,          //垂直尾翼
    }
}
