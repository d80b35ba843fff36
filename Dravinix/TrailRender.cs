/*
 * Draws a LineRenderer trail behind its parent transform from a 30-slot ring buffer of past
 * positions, which gains a new slot only once the target has moved at least one unit from the
 * newest one. Each LateUpdate refreshes the buffer, computes a speed factor so that the sampled
 * points span about trailLen, and writes one LineRenderer point per entry of the offset table.
 * Player trails also bend sideways during roll aerobatics and are pulled toward the paired TL/TR
 * trail. Init must run before anything is drawn. For a player, Init subscribes to Messenger events
 * that change the alpha target and the aerobatic state, and OnDestroy unsubscribes them.
 */
using UnityEngine;
using Dravinix;

public class TrailRender : MonoBehaviour
{
    public enum TrailType : int
    {
        TL = 0,
        TR = 1,
    }

    public enum TrailStatus : int
    {
        InAerobatics = 0,
        AerobaticsEnding = 1,
        AerobaticsEnd = 2,
    }

    private enum SpeedStatus : int
    {
        Normal = 0,
        SpeedUp = 1,
        SpeedDown = 2,
    }

    /// <summary>
    /// Size of the ring buffer; GetPos never looks back more than framesCount - 1 slots.
    /// </summary>
    readonly int framesCount = 30;    //使用的帧数
    readonly float trailLen = 67.08f;   //飞机拖尾总长度
    float lineWidthStart = 0.25f;    //线起始宽度
    float lineWidthEnd = 1f;    //线终点宽度

    /// <summary>
    /// Each entry is a distance in buffer slots behind the newest sample and is multiplied by
    /// speedPro. The last entry, 10, is also the step count in CalSpeedPro and the divisor for the
    /// curve proportion. The array length sets the LineRenderer point count.
    /// </summary>
    float[] playerFreshPoints = new float[] {0, 0.15f, 0.45f, 0.75f,
         1.05f, 1.5f, 2.1f, 2.7f, 3.3f, 3.9f, 4.5f, 5.1f, 5.7f, 6.3f, 6.9f, 7.5f, 8.1f,
         10f};  //玩家节点计算：取数均为当前帧的近似值，数组中的第最后一个值是往前算的帧数
    float[] rebotFreshPoints = new float[] { 0, 0.75f, 2.1f, 3.9f, 5.7f, 7.5f, 8.1f,
     10f};  //Rebot节点计算：取数均为当前帧的近似值，数组中的第最后一个值是往前算的帧数

    /// <summary>
    /// curAlphaScale follows targetAlphaScale through SmoothDamp using alphaScaleVelocity and
    /// alphaScaleSmoothTime; ChangeSpeedStatus sets the last three.
    /// </summary>
    private float curAlphaScale = 1;
    private float targetAlphaScale = 1;
    private float alphaScaleVelocity = 0;
    private SpeedStatus curSpeedStatus = SpeedStatus.Normal;
    private float alphaScaleSmoothTime = 1f;

    /// <summary>
    /// Multiplies the per-point proportion (offset / last offset) before it is clamped to
    /// toCenterPro. For example, the last point gives 1 * 0.35, which is clamped to 0.25, while the
    /// 0.75 point gives 0.075 * 0.35 = 0.02625.
    /// </summary>
    public float curvePro = 0.35f;
    public float toCenterPro = 0.25f;
    public float minTargetAlphaScale = 0.3f;
    public float maxTargetAlphaScale = 1.5f;
    public float normalTargetAlphaScale = 1.0f;
    public float toMaxSmoothTime = 1.0f;
    public float toMinSmoothTime = 2.0f;

    private TrailStatus aerobaticStauts = TrailStatus.AerobaticsEnd;
    private float aerobaticEndingTime = 0f;
    private float aerobaticEndingUsedTime = 0f;
    /// <summary>
    /// Recomputed by CalSpeedPro in each LateUpdate before any point is sampled.
    /// </summary>
    private float speedPro = 1f;
    public TrailType trailType;

    /// <summary>
    /// Assigned lazily in LateUpdate from the sibling named "TR" or "TL" under the target's parent.
    /// </summary>
    public TrailRender otherTRender;

    public Transform PointTargets;    //跟踪的目标, 飞机

    public Material lineMaterial = null;   //线的材质
    /// <summary>
    /// realFramesCount counts filled slots up to framesCount; nowFramesIndex is the slot holding
    /// the newest sample.
    /// </summary>
    private int realFramesCount;
    private int nowFramesIndex;

    private LineRenderer lineRenderer;
    private Vector3[] framePositions;

    private void Awake()
    {
        isAutoPilot = false;
        aerobaticStauts = TrailStatus.AerobaticsEnd;
        aerobaticEndingTime = 0;
        aerobaticEndingUsedTime = 0;
        framePositions = new Vector3[framesCount];
        realFramesCount = 0;
        nowFramesIndex = 0;

        // _alphaId is static, so only the first Awake looks the property id up.
        if (_alphaId == 0)
        {
            _alphaId = Shader.PropertyToID("_Alpha");
        }
    }

    private bool _isPlayer = false;
    private bool _inited = false;
    public void Init(bool isPlayer)
    {
        _isPlayer = isPlayer;
        if (isPlayer)
        {
            AddListener();
        }

        PointTargets = transform.parent;
        // Any parent not named "TL" is treated as TR.
        trailType = PointTargets.name == "TL" ? TrailType.TL : TrailType.TR;
        lineRenderer = gameObject.AddComponent<LineRenderer>();
       
        lineRenderer.material = lineMaterial;
        lineRenderer.startWidth = lineWidthStart;
        lineRenderer.endWidth = lineWidthEnd;
        
        if (isPlayer)
        {
            lineRenderer.positionCount = playerFreshPoints.Length;
        }
        else
        {
            lineRenderer.positionCount = rebotFreshPoints.Length;
        }

        lineRenderer.useWorldSpace = true;
        lineRenderer.startColor = new Color(200 * UIDataUtils.CX, 200 * UIDataUtils.CX, 200 * UIDataUtils.CX, 100 * UIDataUtils.CX);        //起始、终止颜色
        lineRenderer.endColor = new Color(188 * UIDataUtils.CX, 188 * UIDataUtils.CX, 188 * UIDataUtils.CX, 150 * UIDataUtils.CX);        //起始、终止颜色
        curSpeedStatus = SpeedStatus.Normal;
        alphaScaleVelocity = 0f;
        _inited = true;
    }

    /// <summary>
    /// While filling, a sample is written on every call; the first call copies the current position
    /// into all slots so that interpolation never reads unset vectors. After 30 calls,
    /// realFramesCount is 30 and nowFramesIndex is 29. From then on, a stationary target leaves the
    /// buffer unchanged, which keeps the trail from collapsing.
    /// </summary>
    private void FreshPoints()  //刷新
    {
        if (realFramesCount < framesCount)   //初始化
        {
            if (realFramesCount == 0)
            {
                for (int i = 0; i < framesCount; i++)
                {
                    framePositions[i] = PointTargets.position;
                }
            }
            nowFramesIndex = realFramesCount;
            framePositions[nowFramesIndex] = PointTargets.position;
            realFramesCount++;
            nowFramesIndex = nowFramesIndex >= framesCount ? framesCount - 1 : nowFramesIndex;
        }
        else if (realFramesCount == framesCount)    //正常使用状态
        {
            int tmpIndex = nowFramesIndex;
            float tmp = Vector3.Distance(framePositions[tmpIndex], PointTargets.position);
            if (tmp >= 1)
            {
                if (nowFramesIndex >= framesCount - 1)
                {
                    nowFramesIndex = 0;
                }
                else
                {
                    nowFramesIndex++;
                }
                framePositions[nowFramesIndex] = PointTargets.position;
            }
        }
    }

    /// <summary>
    /// Trace: with nowFramesIndex 3, offset 7.5 and speedPro 1, newIndex is -4.5 and wraps to 25.5,
    /// so the result lerps slots 25 and 26 at 0.5. A newIndex of 29.5 pairs slot 29 with slot 0.
    /// </summary>
    public Vector3 GetPos(int index) //取数据：根据索引，获取第i个需要用到的数据在framePositions中的index（支持浮点数据）
    {
        float realIndex = 0;
        if (_isPlayer)
        {
            realIndex = playerFreshPoints[index] * speedPro;
        }
        else
        {
            realIndex = rebotFreshPoints[index] * speedPro;
        }
        // Capping at 29 keeps newIndex within a single wrap of the buffer.
        realIndex = realIndex > framesCount - 1 ? framesCount - 1 : realIndex;   //数据最大不能超过帧数

        float newIndex = nowFramesIndex - realIndex;   //第i个数据对应的指标 
        if (newIndex < -0.0001f)   //负数转正
        {
            newIndex += framesCount;
        }

        int index1 = (int)(newIndex);
        int index2 = index1 + 1;
        index2 = index2 >= framesCount ? 0 : index2;
        float alpha = newIndex - index1;
        Vector3 pos = Vector3.Lerp(framePositions[index1], framePositions[index2], alpha);
        return pos;
    }

    /// <summary>
    /// tmpV3 is the sampled point's offset from the newest sample; the bend and the pairing pull
    /// are both applied to this offset before it is re-anchored.
    /// </summary>
    private Vector3 GetPosByIndex(int index, float angle)
    {
        Vector3 outPos = GetPos(index);
        Vector3 tmpV3 = outPos - framePositions[nowFramesIndex];
        float curvePro = 0;
        if (_isPlayer)
        {
            curvePro = playerFreshPoints[index] / playerFreshPoints[playerFreshPoints.Length - 1];
        }
        else
        {
            curvePro = rebotFreshPoints[index] / rebotFreshPoints[rebotFreshPoints.Length - 1];
        }
        curvePro *= this.curvePro;
        curvePro = curvePro >= toCenterPro ? toCenterPro : curvePro;
        if (_isPlayer && aerobaticStauts != TrailStatus.AerobaticsEnd && CameraManager.Inst.mainCamera != null)
        {
            // endPro is 3 while in aerobatics; while ending, it comes from easeOutQuad with
            // endpoints 3 and 0 over the clamped fraction of the ending time that has elapsed.
            float endPro = 3;
            if (aerobaticStauts == TrailStatus.InAerobatics)
            {
                endPro = 3;
            }
            else if (aerobaticStauts == TrailStatus.AerobaticsEnding)
            {
                float endProValue = aerobaticEndingUsedTime / aerobaticEndingTime;
                endProValue = endProValue > 1 ? 1 : endProValue;
                endPro = EasingCurvesUtil.easeOutQuad(3, 0, endProValue);
            }

            // The angle is measured between camera right and the trail direction. For example, at
            // 180 degrees, with endPro 3 and curvePro 0.25, the tail shifts by sin 90 * 67.08 * 3
            // * 0.25 = 50.31 units along camera left. Exactly 90 degrees gives no shift.
            if (angle > 90)
            {
                angle -= 90;
                float dis = Mathf.Sin(angle * Mathf.PI / 180f) * trailLen * endPro * curvePro;
                tmpV3 -= (CameraManager.Inst.mainCamera.transform.right * dis);
            }
            else if (angle < 90)
            {
                angle = 90 - angle;
                float dis = Mathf.Sin(angle * Mathf.PI / 180f) * trailLen * endPro * curvePro;
                tmpV3 += (CameraManager.Inst.mainCamera.transform.right * dis);
            }
        }

        // Both branches reduce to outPos + curvePro * (other - outPos) plus any bend, pulling each
        // trail toward its partner's point at the same index by at most toCenterPro. The head
        // point has curvePro 0 and so does not move.
        if (otherTRender != null)
        {
            _rOtherPos = otherTRender.GetPos(index);
            if (trailType == TrailType.TL)
            {
                _lRGap = (_rOtherPos - outPos);
                Vector3 newPos = tmpV3 + curvePro * _lRGap;
                outPos = newPos + framePositions[nowFramesIndex];
            }
            else
            {
                _lRGap = (outPos - _rOtherPos);
                Vector3 newPos = tmpV3 - curvePro * _lRGap;
                outPos = newPos + framePositions[nowFramesIndex];
            }
        }

        return outPos;
    }

    /// <summary>
    /// Scratch vectors reused by GetPosByIndex.
    /// </summary>
    private Vector3 _rOtherPos = Vector3.zero;
    private Vector3 _lRGap = Vector3.zero;

    private void LateUpdate()  //刷新
    {
        if (!_inited)
        {
            return;
        }

        // The buffer keeps updating even while the trail is hidden, so its history is current when
        // the trail reappears.
        FreshPoints();
        if (BattleManager.Inst.IsInMovie || isAutoPilot)
        {
            lineRenderer.enabled = false;
            return;
        }

        if (otherTRender == null)
        {
            if (trailType==TrailType.TL)
            {
                otherTRender = PointTargets.parent.Find("TR").GetComponentInChildren<TrailRender>();
            }
            else
            {
                otherTRender = PointTargets.parent.Find("TL").GetComponentInChildren<TrailRender>();
            }
        }

        // When the renderer is re-enabled here, alpha restarts at 0 and fades back in through
        // SmoothDamp.
        if (!lineRenderer.enabled)
        {
            lineRenderer.enabled = true;
            curAlphaScale = 0;
            alphaScaleVelocity = 0;
        }
       
        curAlphaScale = Mathf.SmoothDamp(curAlphaScale, targetAlphaScale, ref alphaScaleVelocity, alphaScaleSmoothTime);

        // Alpha wobbles between 0.85 and 0.95 and is then scaled by curAlphaScale.
        float flickerValue = 0.9f + 0.05f * Mathf.Sin(Time.time * 1000);
        flickerValue *= curAlphaScale;

        lineRenderer.startColor = new Color(200 * UIDataUtils.CX, 200 * UIDataUtils.CX, 200 * UIDataUtils.CX, 100 * UIDataUtils.CX * flickerValue);        //起始、终止颜色
        lineRenderer.endColor = new Color(188 * UIDataUtils.CX, 188 * UIDataUtils.CX, 188 * UIDataUtils.CX, 150 * UIDataUtils.CX * flickerValue);        //起始、终止颜色

        speedPro = CalSpeedPro();
        if (_isPlayer && CameraManager.Inst.mainCamera != null)
        {
            float angle = 0;
            // The angle uses the head-to-tail direction of the last sample point; it is computed
            // once and shared by every point in the loop.
            Vector3 outPos = GetPos(playerFreshPoints.Length - 1);
            Vector3 tmpV3 = outPos - framePositions[nowFramesIndex];
            angle = Vector3.Angle(CameraManager.Inst.mainCamera.transform.right, tmpV3);

            if (aerobaticStauts == TrailStatus.AerobaticsEnding)
            {
                // The ending timer advances only here, so it runs only for a player while a main
                // camera exists.
                aerobaticEndingUsedTime += Time.deltaTime;
                if (aerobaticEndingUsedTime >= aerobaticEndingTime)
                {
                    aerobaticStauts = TrailStatus.AerobaticsEnd;
                }
            }

            for (int i = 0; i < playerFreshPoints.Length; i++)
            {
                Vector3 pos = GetPosByIndex(i, angle);
                lineRenderer.SetPosition(i, pos);   //取数据
            }
        }
        else
        {
            for (int i = 0; i < rebotFreshPoints.Length; i++)
            {
                Vector3 pos = GetPos(i);
                lineRenderer.SetPosition(i, pos);   //取数据
            }
        }
    }

    /// <summary>
    /// Sums the distances between consecutive slots over 10 steps back from the newest slot, then
    /// returns trailLen divided by that length. For example, slots one unit apart give usedLen 10
    /// and pro 6.708, which is capped at 30 / 10 - 0.1 = 2.9; 10 * 2.9 = 29 slots still fits the
    /// buffer. A usedLen of 0 gives infinity, which is also capped at 2.9.
    /// </summary>
    private float CalSpeedPro()
    {
        int pointCount = 0;
        if (_isPlayer)
        {
            pointCount = (int)playerFreshPoints[playerFreshPoints.Length - 1];
        }
        else
        {
            pointCount = (int)rebotFreshPoints[rebotFreshPoints.Length - 1];
        }

        float usedLen = 0f;
        int formerIndex = 1;
        int tmpSrcIndex = nowFramesIndex;
        while (formerIndex <= pointCount)
        {
            int tmpTagIndex = nowFramesIndex - formerIndex;
            if (tmpTagIndex < 0)   //负数转正
            {
                tmpTagIndex += framesCount;
            }
            usedLen += Vector3.Distance(framePositions[tmpSrcIndex], framePositions[tmpTagIndex]);

            formerIndex++;
            tmpSrcIndex = tmpTagIndex;
        }

        float pro = trailLen / usedLen;
        // Both offset tables end at 10, so this cap is 2.9 for player and non-player trails alike.
        float maxPro = framesCount / rebotFreshPoints[rebotFreshPoints.Length - 1] - 0.1f;
        pro = pro > maxPro ? maxPro : pro;
        return pro;
    }

    void OnDestroy()
    {
        // Matches Init, which subscribes only for a player.
        if (_inited && _isPlayer)
        {
            RemoveListener();
        }
    }

    void OnEnable()
    {
        if (lineRenderer)
        {
            lineRenderer.enabled = true;
        }
    }

    void OnDisable()
    {
        if (lineRenderer)
        {
            lineRenderer.enabled = false;
        }

        if(lineMaterial)
        {
            lineMaterial.SetFloat(_alphaId, 0.5f);
        }
    }

    /// <summary>
    /// The event names and handlers must match RemoveListener exactly for unsubscription to work.
    /// </summary>
    private void AddListener()
    {
        Messenger.AddListener("InAdjustSpeed", InAdjustSpeed);
        Messenger.AddListener("InUpSpeed", InUpSpeed);
        Messenger.AddListener("InDownSpeed", InDownSpeed);
        Messenger<bool>.AddListener("ShowAutopilot", OnAutopilot);
        Messenger<AerobaticType>.AddListener("StartAerobatic", OnAerobatic);
        Messenger<AerobaticType, float>.AddListener("EndingAerobatic", EndingAerobatic);

    }

    private void RemoveListener()
    {
        Messenger.RemoveListener("InAdjustSpeed", InAdjustSpeed);
        Messenger.RemoveListener("InUpSpeed", InUpSpeed);
        Messenger.RemoveListener("InDownSpeed", InDownSpeed);
        Messenger<bool>.RemoveListener("ShowAutopilot", OnAutopilot);
        Messenger<AerobaticType>.RemoveListener("StartAerobatic", OnAerobatic);
        Messenger<AerobaticType, float>.RemoveListener("EndingAerobatic", EndingAerobatic);
    }

    private void OnAerobatic(AerobaticType type)
    {
        // Only the two roll types start the sideways bend.
        if (type == AerobaticType.RollLeft || type == AerobaticType.RollRight)
        {
            aerobaticStauts = TrailStatus.InAerobatics;
        }
    }

    private void EndingAerobatic(AerobaticType type, float endingTime)
    {
        // An ending event is ignored unless a roll is in progress; when accepted, it restarts the
        // ending timer.
        if (aerobaticStauts != TrailStatus.InAerobatics)
        {
            return;
        }
        aerobaticStauts = TrailStatus.AerobaticsEnding;
        aerobaticEndingTime = endingTime;
        aerobaticEndingUsedTime = 0;
    }

    private void InUpSpeed()
    {
        ChangeSpeedStatus(SpeedStatus.SpeedUp);
    }

    private void InDownSpeed()
    {
        ChangeSpeedStatus(SpeedStatus.SpeedDown);
    }

    private void InAdjustSpeed()
    {
        ChangeSpeedStatus(SpeedStatus.Normal);
    }
    public bool isAutoPilot = false;
    private void OnAutopilot(bool autopilot)
    {
        isAutoPilot = autopilot;
    }

    /// <summary>
    /// Repeating the current status does nothing. Normal keeps the previous smooth time; after a
    /// speed-up, for example, returning to Normal moves toward 1.0 over the 1-second
    /// toMaxSmoothTime. Resetting the velocity lets SmoothDamp start fresh toward the new target.
    /// </summary>
    private void ChangeSpeedStatus(SpeedStatus newStatus)
    {
        if (newStatus != curSpeedStatus)
        {
            if (newStatus == SpeedStatus.SpeedUp)
            {
                targetAlphaScale = maxTargetAlphaScale;
                alphaScaleSmoothTime = toMaxSmoothTime;
            }
            else if (newStatus == SpeedStatus.SpeedDown)
            {
                targetAlphaScale = minTargetAlphaScale;
                alphaScaleSmoothTime = toMinSmoothTime;
            }
            else if (newStatus == SpeedStatus.Normal)
            {
                targetAlphaScale = normalTargetAlphaScale;
            }
            alphaScaleVelocity = 0f;

            curSpeedStatus = newStatus;
        }
    }

    private static int _alphaId;
}
