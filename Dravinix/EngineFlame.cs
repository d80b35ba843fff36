/*
 * Fades a particle flame's tint alpha and eases its emitter velocity toward targets picked by the
 * current speed state. Speed messages from Messenger feed ChangeSpeedStatus, which sets a target
 * alpha, a target local velocity, a damping time and a random velocity. Update then eases alpha
 * and emitter velocity each frame and writes the alpha into the material's _TintColor. Awake
 * caches the components and the starting colour, and turns the component off when no BattleManager
 * exists. ResetColor and SetEmitterLocalVelocity let other code replace the colour range or snap
 * the velocity.
 */
using ObscuredTypes;
using UnityEngine;
using Dravinix;

public class EngineFlame : IEngineFlame
{
    private float normalAlpha = 70 * UIDataUtils.CX;
    private float speedUpAlpha = 100 * UIDataUtils.CX;
    private float speedDownAlpha = 40 * UIDataUtils.CX;

    /// <summary>
    /// Displayed alpha, eased toward targetAlpha by UpdateSpeedZ; Awake overwrites it with the
    /// material's own alpha, so 70 only remains when Awake returns early.
    /// </summary>
    private float alpha = 70f;
    /// <summary>
    /// SmoothDamp state for alpha; ChangeSpeedStatus zeroes it so each new fade starts from rest.
    /// </summary>
    private float alphaChangeVelocity = 0f;
    private float targetAlpha = 70f;
    private Color color;
    private ParticleRenderer myRenderer;
    private ParticleEmitter emitter;

    /// <summary>
    /// SmoothDamp state for the emitter velocity, zeroed on every status change for the same reason
    /// as alphaChangeVelocity.
    /// </summary>
    private Vector3 curEmitterChangeVelocity = Vector3.zero;
    [Header("会在程序逻辑中被动态设置,Inspector 中设置无效")]
    private Vector3 targetEmitterLocalVelocity;

    public Vector3 maxEmitterLocalVelocity = new Vector3(0, 0, -15f);
    public Vector3 normalEmitterLocalVelocity = new Vector3(0, 0, -10f);
    private readonly Vector3 minEmitterLocalVelocity = new Vector3(0, 0, -2f);
    private readonly Vector3 speedUpEmitterRndVelocity = new Vector3(1f, 1f, 0);
    /// <summary>
    /// Smooth time for the emitter velocity: 0.02 when speeding up, so the jet jumps almost at
    /// once, and 0.5 when slowing down or returning to normal.
    /// </summary>
    private float curEmitterVelocityTime = 0.02f;


    private SpeedStatus curSpeedStatus;
    private int _tintColorId;

    private void Awake()
    {
        // Listeners are added before the BattleManager check, so a disabled flame still receives
        // speed messages even though its Update no longer runs.
        AddListener();
        emitter = GetComponent<ParticleEmitter>();
        myRenderer = GetComponent<ParticleRenderer>();
        _tintColorId = Shader.PropertyToID("_TintColor");
        color = myRenderer.material.GetColor(_tintColorId);
        if (!BattleManager.Exist())
        {
            enabled = false;
            return;
        }

        if (emitter != null)
        {
            targetEmitterLocalVelocity = normalEmitterLocalVelocity;
            curEmitterChangeVelocity = Vector3.zero;
        }
        // Starting from the material's alpha rather than normalAlpha means the first Normal
        // message fades from whatever the material held.
        targetAlpha = alpha = color.a;
        alphaChangeVelocity = 0;
        // None differs from every real status, so the first speed message always passes the check
        // in ChangeSpeedStatus.
        curSpeedStatus = SpeedStatus.None;
    }

    void OnDestroy()
    {
        RemoveListener();
    }
    void Update()
    {
        UpdateSpeedZ();
        color.a = alpha;
        // Reading Renderer.material gives this renderer its own material instance, so the tint
        // change does not reach other flames sharing the asset.
        myRenderer.material.SetColor(_tintColorId, color);
        UpdateEmitterLocalVelocity(targetEmitterLocalVelocity);
    }

    /// <summary>
    /// Takes a new flame colour; its alpha becomes the normal alpha, and alphaRange gives the
    /// speed-down (x) and speed-up (y) alphas.
    /// </summary>
    public void ResetColor(Color newColor, Vector2 alphaRange)
    {
        color = newColor;
        normalAlpha = newColor.a;
        speedDownAlpha = alphaRange.x;
        speedUpAlpha = alphaRange.y;
        targetAlpha = alpha = normalAlpha;
    }

    public override void SetEmitterLocalVelocity(SpeedStatus newStatus)
    {
        // Clearing the status forces ChangeSpeedStatus to apply even a repeat of the current
        // status; the next line then snaps the velocity instead of easing it.
        curSpeedStatus = SpeedStatus.None;
        ChangeSpeedStatus(newStatus);
        emitter.localVelocity = targetEmitterLocalVelocity;
    }

    void AddListener()
    {
        Messenger.AddListener("InAdjustSpeed", InAdjustSpeed);
        Messenger.AddListener("InUpSpeed",InUpSpeed);
        Messenger.AddListener("InDownSpeed",InDownSpeed);
    }

    void RemoveListener()
    {
        Messenger.RemoveListener("InAdjustSpeed", InAdjustSpeed);
        Messenger.RemoveListener("InUpSpeed", InUpSpeed);
        Messenger.RemoveListener("InDownSpeed", InDownSpeed);
    }

    void InUpSpeed()
    {
        ChangeSpeedStatus(SpeedStatus.SpeedUp);
    }

    void InDownSpeed()
    {
        ChangeSpeedStatus(SpeedStatus.SpeedDown);
    }
    void InAdjustSpeed()
    {
        ChangeSpeedStatus(SpeedStatus.Normal);
    }
    void UpdateEmitterLocalVelocity(Vector3 targetVal)
    {
        if (emitter != null)
        {
            emitter.localVelocity = Vector3.SmoothDamp(emitter.localVelocity, targetVal, ref curEmitterChangeVelocity,
                curEmitterVelocityTime);
        }
    }

    void UpdateSpeedZ()
    {
        // The 1.5 s smooth time is fixed, so alpha always fades slowly, while velocity timing
        // follows curEmitterVelocityTime.
        alpha = Mathf.SmoothDamp(alpha, targetAlpha, ref alphaChangeVelocity, 1.5f);
    }

    /// <summary>
    /// Ignores a repeat of the current status. Example: Normal to SpeedUp sets targetAlpha to
    /// speedUpAlpha, target velocity (0,0,-15), smooth time 0.02 and random velocity (1,1,0);
    /// SpeedUp to Normal sets (0,0,-10), smooth time 0.5 and zero random velocity.
    /// </summary>
    void ChangeSpeedStatus(SpeedStatus newStatus)
    {
        if (newStatus != curSpeedStatus)
        {
            Vector3 emitterRndVelocity = Vector3.zero;

            if (newStatus == SpeedStatus.SpeedUp)
            {
                targetAlpha = speedUpAlpha;
                targetEmitterLocalVelocity = maxEmitterLocalVelocity;
                emitterRndVelocity = speedUpEmitterRndVelocity;

                // The smooth time only changes when leaving a real status; coming from None it
                // keeps the previous value.
                if (curSpeedStatus == SpeedStatus.Normal)
                {
                    curEmitterVelocityTime = 0.02f;
                }
                else if (curSpeedStatus == SpeedStatus.SpeedDown)
                {
                    curEmitterVelocityTime = 0.02f;
                }
            }
            else if (newStatus == SpeedStatus.SpeedDown)
            {
                targetAlpha = speedDownAlpha;
                targetEmitterLocalVelocity = minEmitterLocalVelocity;

                if (curSpeedStatus == SpeedStatus.Normal)
                {
                    curEmitterVelocityTime = 0.5f;
                }
                else if (curSpeedStatus == SpeedStatus.SpeedUp)
                {
                    curEmitterVelocityTime = 0.5f;
                }
            }
            else if (newStatus == SpeedStatus.Normal)
            {
                targetEmitterLocalVelocity = normalEmitterLocalVelocity;
                targetAlpha = normalAlpha;
                if (curSpeedStatus == SpeedStatus.SpeedUp)
                {
                    curEmitterVelocityTime = 0.5f;
                }
                else if (curSpeedStatus == SpeedStatus.SpeedDown)
                {
                    curEmitterVelocityTime = 0.5f;
                }
            }

            curSpeedStatus = newStatus;
            curEmitterChangeVelocity = Vector3.zero;

            alphaChangeVelocity = 0;
            if (emitter != null)
            {
                // Random spread is applied at once rather than eased, and is nonzero only while
                // speeding up.
                emitter.rndVelocity = emitterRndVelocity;
            }
        }
    }

    public override void SetPlaneOwner(bool isCurrenPlayerPlane)
    {

    }
}
