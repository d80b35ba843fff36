/*
 * Animates an engine flame made of three meshes and a particle system, stretching and shortening
 * it as the plane speeds up, slows down or returns to normal. Speed changes arrive as message
 * events and are acted on only for the current player's plane; ChangeSpeedStatus turns each change
 * into new targets and smoothing times. Each frame, Update eases the meshes' z scale and the
 * particle start lifetime toward those targets with SmoothDamp and adds small random z jitter per
 * mesh. Listeners live from Awake to OnDestroy, so they persist while a pooled object is disabled,
 * and OnEnable snaps the flame back to normal length.
 */
using UnityEngine;
using Dravinix;


public class EngineFlameV6 : IEngineFlame
{
    public Transform meshOut;
    public Transform meshIn;
    public Transform meshOutline;
    public ParticleSystem circleMove;

    /// <summary>
    /// Defaults to Normal, the enum's first value, before any change is applied.
    /// </summary>
    protected SpeedStatus curSpeedStatus;

    // 尾焰缩放
    static float fix_NormalScaleZ = 1.0f;
    static float fix_MinScaleZ = 0.5f;
    /// <summary>
    /// Z scale targets: 0.5 when slowing, 1.0 normal, 2.2 when speeding up.
    /// </summary>
    static float fix_MaxScaleZ = 2.2f;
    float scaleZVelocity = 0.0f;
    float scaleZVelocityTime = 1f;
    float targetScaleZ = 1.0f;
    // path移动速度
    ParticleSystem.MainModule circleMoveMainModule;
    /// <summary>
    /// Struct copy of the start lifetime; edits only take effect when assigned back to the main
    /// module.
    /// </summary>
    ParticleSystem.MinMaxCurve circleMoveStartLifeTimeCurve;
    static float fix_NormalCircleMoveTime = 0.4f;
    static float fix_MinCircleMoveTime = 0.1f;
    /// <summary>
    /// Particle start lifetime targets: 0.1 slowing, 0.4 normal, 0.6 speeding up.
    /// </summary>
    static float fix_MaxCircleMoveTime = 0.6f;
    float circleMoveVelocity = 0.0f;
    float circleMoveSmoothTime = 0.2f;
    float circleMoveTarget;

    /// <summary>
    /// Smoothed shared scale; each mesh multiplies it by its own random factor.
    /// </summary>
    float majorScaleZ = 1.0f;
    float meshInRndZ = 1.0f;
    float meshOutRndZ = 1.0f;
    float meshOutlineRndZ = 1.0f;

    bool isCurrenPlayerPlane;


    #region MonoBehaviour

    void Awake()
    {
        AddListener();
    }

    void Start()
    {
        InitData();
    }

    void OnEnable()
    {
        ResetToNormalState();
    }

    private void Update()
    {
        // Outside battle, with no BattleManager, every flame animates; in battle only the player's
        // flame updates.
        if (MonoSingleton<BattleManager>.Exist() && !isCurrenPlayerPlane)
            return;
        if (TimeEx.IsPaused)
            return;
        UpdateEffect();
    }

    void OnDestroy()
    {
        RemoveListener();
    }

    #endregion

    protected virtual void InitData()
    {
        circleMoveMainModule = circleMove.main;
        circleMoveStartLifeTimeCurve = circleMoveMainModule.startLifetime;
        // Start runs after the first OnEnable, so this sets the lifetime target to normal after
        // the initial reset.
        circleMoveTarget = fix_NormalCircleMoveTime;
    }

    public override void SetEmitterLocalVelocity(SpeedStatus newStatus)
    {
        // Setting None first means the next change never matches the current status, so it is
        // always applied even when the status is unchanged.
        curSpeedStatus = SpeedStatus.None;
        ChangeSpeedStatus(newStatus);
    }

    public override void SetPlaneOwner(bool isCurrenPlayerPlane)
    {
        this.isCurrenPlayerPlane = isCurrenPlayerPlane;
    }

    protected virtual void UpdateEffect()
    {
        UpdateScaleZ();
        UpdateCircleMove();
        UpdateOutline();
    }

    void ResetToNormalState()
    {
        // Snaps the length to normal at once instead of easing, so a reused flame does not start
        // stretched.
        majorScaleZ = targetScaleZ = fix_NormalScaleZ;
        SetScaleZ();
        // Returns early if the status is already Normal, as it is on the first enable.
        ChangeSpeedStatus(SpeedStatus.Normal);
    }

    #region 事件

    void AddListener()
    {
        Messenger.AddListener("InAdjustSpeed", OnInAdjustSpeed);
        Messenger.AddListener("InUpSpeed", OnInUpSpeed);
        Messenger.AddListener("InDownSpeed", OnInDownSpeed);
    }

    void RemoveListener()
    {
        Messenger.RemoveListener("InAdjustSpeed", OnInAdjustSpeed);
        Messenger.RemoveListener("InUpSpeed", OnInUpSpeed);
        Messenger.RemoveListener("InDownSpeed", OnInDownSpeed);
    }

    void OnInUpSpeed()
    {
        if (!isCurrenPlayerPlane)
            return;
        ChangeSpeedStatus(SpeedStatus.SpeedUp);
    }

    void OnInDownSpeed()
    {
        if (!isCurrenPlayerPlane)
            return;
        ChangeSpeedStatus(SpeedStatus.SpeedDown);
    }

    void OnInAdjustSpeed()
    {
        if (!isCurrenPlayerPlane)
            return;
        ChangeSpeedStatus(SpeedStatus.Normal);
    }

    #endregion

    void UpdateScaleZ()
    {
        // Uses the random factors picked on the previous frame, since UpdateOutline runs after
        // this in UpdateEffect.
        majorScaleZ = Mathf.SmoothDamp(majorScaleZ, targetScaleZ, ref scaleZVelocity, scaleZVelocityTime);
        SetScaleZ();
    }

    void SetScaleZ()
    {
        var ls = meshOut.localScale;
        ls.z = majorScaleZ * meshOutRndZ;
        meshOut.localScale = ls;

        ls = meshOutline.localScale;
        ls.z = majorScaleZ * meshOutlineRndZ;
        meshOutline.localScale = ls;

        ls = meshIn.localScale;
        ls.z = majorScaleZ * meshInRndZ;
        meshIn.localScale = ls;
    }

    void UpdateCircleMove()
    {
        circleMoveStartLifeTimeCurve.constant = Mathf.SmoothDamp(circleMoveStartLifeTimeCurve.constant, circleMoveTarget, ref circleMoveVelocity, circleMoveSmoothTime);
        circleMoveMainModule.startLifetime = circleMoveStartLifeTimeCurve;
    }

    void UpdateOutline()
    {
        // Outer mesh jitters by up to 3 percent; inner mesh and outline by up to 5 percent.
        meshOutRndZ = UnityEngine.Random.Range(0.97f, 1.03f);
        meshInRndZ = UnityEngine.Random.Range(0.95f, 1.05f);
        meshOutlineRndZ = UnityEngine.Random.Range(0.95f, 1.05f);
    }

    /// <summary>
    /// 改变速度状态
    /// </summary>
    protected virtual void ChangeSpeedStatus(SpeedStatus newStatus)
    {
        if (newStatus == curSpeedStatus)
            return;

        // Local value shadows the field and is stored at the end; it stays 1 for None.
        float targetScaleZ = 1;
        if (newStatus == SpeedStatus.SpeedUp)
        {
            targetScaleZ = fix_MaxScaleZ;
            if (curSpeedStatus == SpeedStatus.Normal)
            {
                // Stretching eases over 0.2 seconds; shortening or returning to normal uses 0.5
                // seconds, and the particle lifetime always uses 0.2. Coming from None, no inner
                // branch matches, so the previous smoothing times are kept.
                scaleZVelocityTime = 0.2f;
                circleMoveSmoothTime = 0.2f;
            }
            else if (curSpeedStatus == SpeedStatus.SpeedDown)
            {
                scaleZVelocityTime = 0.2f;
                circleMoveSmoothTime = 0.2f;
            }
            circleMoveTarget = fix_MaxCircleMoveTime;
        }
        else if (newStatus == SpeedStatus.SpeedDown)
        {
            targetScaleZ = fix_MinScaleZ;
            if (curSpeedStatus == SpeedStatus.Normal)
            {
                scaleZVelocityTime = 0.5f;
                circleMoveSmoothTime = 0.2f;
            }
            else if (curSpeedStatus == SpeedStatus.SpeedUp)
            {
                scaleZVelocityTime = 0.5f;
                circleMoveSmoothTime = 0.2f;
            }
            circleMoveTarget = fix_MinCircleMoveTime;
        }
        else if (newStatus == SpeedStatus.Normal)
        {
            targetScaleZ = fix_NormalScaleZ;
            if (curSpeedStatus == SpeedStatus.SpeedUp)
            {
                scaleZVelocityTime = 0.5f;
                circleMoveSmoothTime = 0.2f;
            }
            else if (curSpeedStatus == SpeedStatus.SpeedDown)
            {
                scaleZVelocityTime = 0.5f;
                circleMoveSmoothTime = 0.2f;
            }
            circleMoveTarget = fix_NormalCircleMoveTime;
        }

        curSpeedStatus = newStatus;
        // Zeroing the SmoothDamp velocities restarts easing from rest toward the new targets.
        circleMoveVelocity = 0;
        scaleZVelocity = 0;
        this.targetScaleZ = targetScaleZ;
    }
}
