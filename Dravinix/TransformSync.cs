/* 
* 作用：PhotonView同步Transform(位置、角度)
*/
using UnityEngine;
using System.Collections;
using MyDebug;
using System.Linq;
using System.Collections.Generic;
using Debug = MyDebug.Debug;

/// <summary>
/// Base for network-synced transforms. The owner writes position, rotation and network time at a
/// ping-based rate, and remote copies keep the ten newest states, newest first, for subclasses to
/// play back from OnUpdate. Awake runs Init and OnWake before the shared fields are reset, so any
/// values those hooks put in the reset fields are overwritten.
/// </summary>
public abstract class TransformSync : Photon.MonoBehaviour
{
    /// <summary>
    /// The shift loop recycles slot 9 by number, which is the last slot only while this stays 10.
    /// </summary>
    protected const int BufferedStateLen = 10;

    protected CloudServerRegion photonRegion;
    /// <summary>
    /// 所有机子要根据interpolationBackTime这个时间来设定缓冲
    /// </summary>
    protected double m_InterpolationBackTime;
    /// <summary>
    /// 其它玩家的坦克需要额外考虑的延时时间
    /// </summary>
    protected double remotePlayerDelayTime;
    /// <summary>
    /// The number of valid slots in m_BufferedState, from 0 up to BufferedStateLen.
    /// </summary>
    protected int m_TimestampCount; //Keep track of how many timestamps we have.
    protected bool playAhead;//是否进行预测
    protected bool isLocal = true; //Obviously not updating a local transform with state
    protected bool CanUpdate;
    protected double t_syn_last=0;//上次所有玩家触发的时间，要保证每次都往后推
    protected State[] m_BufferedState = new State[BufferedStateLen]; //元素0为最新的
    /// <summary>
    /// Holds states pushed out of the last slot so they can be reused when a new state arrives.
    /// Every field is overwritten before reuse.
    /// </summary>
    Queue<State> stateQueue = new Queue<State>();
    /// <summary>
    /// The assumed ping of the other side, added to the local ping when the playback delay is
    /// computed.
    /// </summary>
    internal int othersideping = 100;
    private TransformSyncType syncType;
    //检测连接状态
    //  a.时间判定：根据最后一次收到别人传来的位置判断连接状态。
    //  b.占位包某些字段置0的作用：占位包作用：1.结束时，统一结果，2.断线重连
    private float lastReadingPhotonSerializeViewTime = -1;
    protected bool isConnectionSteady = true;//true--稳定，false--不稳定


    /// <summary>
    /// 初始化连接状态相关的参数
    /// </summary>
    private void InitConnectionState() {
        lastReadingPhotonSerializeViewTime = -1;
        isConnectionSteady = true;
    }


    private float lastsend = 0f;
    /// <summary>
    /// Stays true until the first send, which anchors the send schedule to that moment.
    /// </summary>
    private bool firstwrite = true;
    private float nowTime;
    private float lastSerializeview;
    /// <summary>
    /// Seconds between sends, refreshed from the ping on every serialize call.
    /// </summary>
    private float serializeviewGap = 0.1f;
    private static float checkConnectionThreshold = 3f; //超过多少时间没收到包就说明是断线
    protected bool firstupdate = true;
    protected Vector3 speed = Vector3.zero;

    /// <summary>
    /// 检测连接状态,每帧都调用
    /// </summary>
    private void CheckConnectionState() {
        // SetConnectionState fires only on a change. With the last read at 10.0 s, a frame at 13.5
        // s marks the connection unsteady once, and the next read marks it steady again.
        if (lastReadingPhotonSerializeViewTime > 0) {//玩家进来开始数时间
            if (Time.time - lastReadingPhotonSerializeViewTime > checkConnectionThreshold) {
                if (isConnectionSteady) {
                    isConnectionSteady = false;
                    SetConnectionState(isConnectionSteady);
                }
            } else {
                if (!isConnectionSteady) {
                    isConnectionSteady = true;
                    SetConnectionState(isConnectionSteady);
                }
            }
        }
    }

    /// <summary>
    /// 父类：测试用提示
    /// </summary>
    /// <param name="isConnectionSteady"></param>
    protected virtual void SetConnectionState(bool isConnectionSteady) {
        Debug.LogWarning("@@@@@@@@  检测到掉线连接状态更新:" + isConnectionSteady);
    }

    void Awake()
    {
        Init();
        OnWake();
        // The region is looked up from the matching server address, so the ping used in
        // serialization belongs to that region.
        photonRegion = ServerSettings.FindRegionOfServerAddress(PhotonMatchingManager.inst.ServerAddress);//得到服务器地区

        //每次reconnect需要清空这些记录
        stateQueue.Clear();
        CanUpdate = false;
        firstwrite = true;
        t_syn_last = 0;
        firstupdate = true;

        // Subclasses choose prediction and their sync type after the reset.
        SetPlayAhead();
        syncType = SetTransformSyncType();// 设置 对象类型
      
        // 初始化连接状态参数
        InitConnectionState();
    }
    protected enum TransformSyncType
    {
        None,
        Missile,
        Plane,
    }

    protected abstract void Init();
    protected abstract TransformSyncType SetTransformSyncType();
    protected abstract void SetTransform(Vector3 position, Quaternion rotation);
    protected abstract void GetTransform(ref Vector3 position, ref Quaternion rotation);
    protected abstract void OnUpdate();
    protected abstract void OnWake();

    protected virtual void SetPlayAhead()
    {
        playAhead = false;
    }

    protected internal struct State
    {
        internal double timestamp;
        internal Vector3 pos;
        internal Quaternion rot;
    }
    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        // Nothing is written or read while time is slowed or paused.
        if (Time.timeScale < 1) return;
        //发送信息gap
        nowTime = Time.realtimeSinceStartup;
        int ping = MyPingManager.getPing(photonRegion);
        serializeviewGap = DataMgrSingleton<PhotonParamMgr>.Inst.getSerializeviewGapByPing(ping);

        //写
        if (nowTime - lastSerializeview >= serializeviewGap && stream.isWriting){
            Vector3 pos = Vector3.zero;
            Quaternion rot = Quaternion.identity;
            GetTransform(ref pos, ref rot);
            stream.SendNext(pos);
            stream.SendNext(rot);
            stream.SendNext(PhotonNetwork.time);
            lastsend = nowTime;
            if (firstwrite){ //第一次进来，需要重设，不然就会卡了
                lastSerializeview = nowTime;
                firstwrite = false;
            }else{
                // Advancing the mark by one gap rather than to now keeps the average rate. With a
                // 0.1 s gap, a first send at 5.00 and a send at 5.13 set the mark to 5.10, so the
                // next send is allowed at 5.20.
                lastSerializeview += serializeviewGap;
            }
        }
        //读
        if (stream.isReading){
            // Marks reception time in game time for the connection check.
            lastReadingPhotonSerializeViewTime = Time.time;

            Vector3 r_pos = (Vector3)stream.ReceiveNext();
            Quaternion r_rot = (Quaternion)stream.ReceiveNext();
            double r_timestamp = (double)stream.ReceiveNext();

            //是否是最新的
            if (m_TimestampCount == 0 || m_BufferedState[0].timestamp <= r_timestamp) {//放到数组
                State state;
                if (stateQueue.Count > 0){
                    state = stateQueue.Dequeue();
                }else{
                    state = new State();
                }
                state.pos = r_pos;
                state.rot = r_rot;
                state.timestamp = r_timestamp;

                // Shift buffer contents, oldest data erased, 8 becomes 9, ... , 0 becomes 1
                for (int i = m_BufferedState.Length - 1; i >= 1; i--){
                    if (i == 9) {//数据栈保留10条，第10条即将被覆盖，则保存进stateQueue，方便下次使用（这样尽量利用上一次的数据，减少gc）
                        stateQueue.Enqueue(m_BufferedState[i]);
                    }
                    m_BufferedState[i] = m_BufferedState[i - 1];
                }
                //Save currect received state as 0 in the buffer, safe to overwrite after shifting
                m_BufferedState[0] = state;

                // Increment state count but never exceed buffer size
                m_TimestampCount = Mathf.Min(m_TimestampCount + 1, m_BufferedState.Length);

               float otherpinggap = DataMgrSingleton<PhotonParamMgr>.Inst.getSerializeviewGapByPing(othersideping);
                // The playback delay is PlayLagMul times the sum of both pings, plus the other
                // side's send gap. With pings of 80 and 100 it is PlayLagMul times 180 plus the
                // gap looked up for 100.
                m_InterpolationBackTime = DataMgrSingleton<PhotonParamMgr>.Inst.PlayLagMul * (ping + othersideping);//回播延时
                m_InterpolationBackTime += otherpinggap;//再加上一次循环的延时

                remotePlayerDelayTime = DataMgrSingleton<PhotonParamMgr>.Inst.RemotePlayDelayMul * (ping + othersideping) + otherpinggap;
                // Playback can start once at least one state is buffered.
                CanUpdate = true;
            }
        }
    }

    void Update()
    {
        OnUpdate();
        CheckConnectionState();
    }


    /// <summary>
    /// 播放过去状态
    /// 当第一个回播上一条，步长会导致加速结束
    /// 回播结束后就用预测的，预测 结束：不继续平滑，而是直接移动（好处：改善kcp的卡顿导致移动不平滑）
    /// </summary>
    /// <param name="_t_syn_now"></param>
    protected void playOtherSideAction(double _t_syn_now)
    {
        // Walks from newest to oldest and stops at the first state at or before the target time,
        // or else at the oldest. Example: states at 2.0 and 1.9 with a target of 1.95 give lhs
        // 1.9, rhs 2.0 and t 0.5. A target past the newest state pairs slot 0 with itself, so
        // length is 0 and the newest state is shown unchanged.
        for (int i = 0; i < m_TimestampCount; i++){
            if (m_BufferedState[i].timestamp <= _t_syn_now || i == m_TimestampCount - 1){
                // The state one slot newer (<100ms) than the best playback state
                State rhs = m_BufferedState[Mathf.Max(i - 1, 0)];//右侧
                // The best playback state (closest to 100 ms old (default time))
                State lhs = m_BufferedState[i];//左侧
                // Use the time between the two slots to determine if interpolation is necessary
                double length = rhs.timestamp - lhs.timestamp;
                float t = 0.0F;
                if (length > 0.0001){
                    // When the target is older than the oldest state, t is negative. Lerp and
                    // Slerp clamp it to 0, so lhs is shown.
                    t = (float)((_t_syn_now - lhs.timestamp) / length);
                }
                // if t=0 => lhs is used directly
                Vector3 position = Vector3.Lerp(lhs.pos, rhs.pos, t);
                Quaternion rotation = Quaternion.Slerp(lhs.rot, rhs.rot, t);
                SetTransform(position, rotation);

                if (length > 0.0001) {
                    // The average velocity from lhs to the shown position, which equals the
                    // velocity between the two states.
                    speed = (position - lhs.pos) / (float)(_t_syn_now - lhs.timestamp);
                }
                else {
                    speed = Vector3.zero;
                }
                break;
            }
        }
    }

    /// <summary>
    /// Extrapolates linearly from the two newest states by the time since the newest one, keeping
    /// the newest rotation. Example: x 0 at 1.0 and x 1 at 1.1 give 10 per second, so at 1.15 x is
    /// 1.5. With fewer than two states it returns false and changes nothing.
    /// </summary>
    protected virtual bool playOtherSideActionAhead(double _t_syn_now) {
        bool b = false;
        double gap = _t_syn_now - m_BufferedState[0].timestamp;
        if (m_TimestampCount >= 2) {
            var pos = m_BufferedState[0].pos
                + (m_BufferedState[0].pos - m_BufferedState[1].pos) / (float)(m_BufferedState[0].timestamp - m_BufferedState[1].timestamp )* (float)(gap);
            var rot = m_BufferedState[0].rot;
            SetTransform(pos, rot);
            b = true;
        }
        else {
            b = false;
        }
        return b;
    }

    /// <summary>
    /// 判断输入坐标是否能用
    /// </summary>
    /// <returns></returns>
    protected bool AvaliablePosition(Vector3 vec)
    {
        //判断输入的坐标是不是无效的
        if (float.IsNaN(vec.x) || float.IsNaN(vec.y) || float.IsNaN(vec.z) 
            || float.IsInfinity(vec.x) || float.IsInfinity(vec.y) || float.IsInfinity(vec.z)) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Runs the same check over all four quaternion components; it does not test for unit length.
    /// </summary>
    protected bool AvaliableRotation(Quaternion rotation)
    {
        //判断输入的坐标是不是无效的
        if (float.IsNaN(rotation.x) || float.IsNaN(rotation.y) || float.IsNaN(rotation.z) || float.IsNaN(rotation.w) 
            || float.IsInfinity(rotation.x) || float.IsInfinity(rotation.y) || float.IsInfinity(rotation.z) || float.IsInfinity(rotation.w))
        {
            return false;
        }
        return true;
    }
}
