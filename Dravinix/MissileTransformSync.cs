/*
 * Synchronizes a projectile's transform over Photon. When a target is locked, position and
 * rotation are sent relative to that target, so remote copies follow the target instead of a fixed
 * world point. On clients that do not own the object, OnUpdate plays buffered states delayed by
 * m_InterpolationBackTime. While the playback clock is behind, it moves toward the next buffered
 * state. Past that point it either plays the newest state, or extrapolates from the two newest.
 * ClearBuffer resets the buffer and flags, so playback waits for fresh data.
 */
using System;
using MyDebug;
using UnityEngine;

//激光同步网络类
public class MissileTransformSync : TransformSync
{
    private Transform myTransform;                  //物理单元Transform
    private Transform target;                       //子弹目标
    private Transform modelTransform = null;        //玩家模型FighterRotate上面为玩家固定，不产生X轴左右旋转

    private Vector3 lastToPos;
    public Transform Target
    {
        set
        {
            // When the target is the local player, the FighterRotate child is cached, and
            // SetTransform anchors to it instead of the player root.
            target = value;
            //如果锁定目标是玩家，则需要锁定玩家模型
            if (target != null && target.gameObject == MonoBehaviourSingleton<GameInfo>.inst.Player)
            {
                modelTransform =  this.target.transform.FindChild("Fighter/FighterRotate");
            }

        }
    }

    // 特殊同步，修改其变量值
    protected override void OnWake()
    {
        photonView.observed = this;
        // Objects whose name contains "user" sync reliably with delta compression. All other
        // objects use unreliable sends.
        if (transform.name.Contains("user"))
        {
            photonView.synchronization = ViewSynchronization.ReliableDeltaCompressed;
        }
        else
        {
            photonView.synchronization = ViewSynchronization.Unreliable;
        }	

        photonView.onSerializeTransformOption = OnSerializeTransform.PositionAndRotation;
    }

    protected override void Init()
    {
        myTransform = this.transform;
        //角色死亡后，本地的子弹无限前进
        lastToPos = Vector3.zero;
    }

    protected override void SetPlayAhead()
    {        //激光特有的
        this.playAhead = true;
    }

    //获取自定义的位置和旋转数值作为同步发送的数值,随目标变化而变化
    protected override void GetTransform(ref Vector3 position, ref Quaternion rotation)
    {
        if (target != null)
        {            
            // The sent values are offsets from the target. For example, a target at (10,0,0) and a
            // projectile at (7,0,0) send (3,0,0). The receiver subtracts that from its copy of the
            // target to get back (7,0,0).
            position = target.position - myTransform.position;
            rotation = Quaternion.FromToRotation(target.forward, myTransform.forward);
        }
        else
        {
            position = myTransform.position;
            rotation = myTransform.rotation;
        }
    }

    //专用设置transfrom的方法，跟随目标变化而变化位置
    protected override void SetTransform(Vector3 position, Quaternion rotation)
    {
        if (AvaliablePosition(position))
        {
            //不跟随目标做相对的变化位置
            if (target)
            {
                var m = position.sqrMagnitude;

                Vector3 pos = Vector3.zero;
                if (target.gameObject == MonoBehaviourSingleton<GameInfo>.inst.Player)
                {
                    // The offset is applied from the player's FighterRotate model, so the
                    // projectile follows the model rather than the root.
                    pos = modelTransform.position - position;
                }
                else
                {
                    pos = target.position - position;
                }
                myTransform.position = pos;
            }
            else
            {
                myTransform.position = position;
            }
        }
        if (AvaliableRotation(rotation))
        {
            //不跟随目标变化而变化旋转
            if (target)
            {
                // The received rotation is relative, so it is composed with the target's rotation
                // to give a world rotation.
                myTransform.rotation = rotation * target.rotation;
            }
            else
            {
                myTransform.rotation = rotation;
            }
        }
    }

    //设置Transfrom的同步方式
    protected override TransformSyncType SetTransformSyncType()
    {
        //子弹专用的变化旋转
        return TransformSyncType.Missile;
    }

    protected override void OnUpdate()
    {
        // No playback while time is slowed below 1, while offline, on the owning client, or before
        // any data has arrived.
        if (Time.timeScale < 1f) return;

        if (!PhotonNetwork.connected) return;
        //如果自己是主控方不进行对位置的修改
        if (photonView.isMine) return;

        //没有收到服务器回传信息不进行操作
        if (!CanUpdate)
            return;

        //说明刚刚开启游戏开始的逻辑
        double t_system_now = PhotonNetwork.time;
        //减去插入法的时间
        double Interpolation_t_system_now = t_system_now - m_InterpolationBackTime;
        //经过插入法的时间后小于上次同步的时间，
        if (firstupdate)
        {
            // The first update plays at the delayed time and uses that time to start the playback
            // clock t_syn_last.
            playOtherSideAction(Interpolation_t_system_now);
            t_syn_last = Interpolation_t_system_now;
            firstupdate = false;
            return;
        }

        //插值计算不进行推算
        if (Interpolation_t_system_now <= t_syn_last)
        {
            //插值要反向比较的原因是因为，对方的数据要圆滑过渡，而不是突然跳到目标
            int i = -1;
            // Scans from the highest index down and picks the first state newer than t_syn_last.
            // Index 0 is treated as the newest state, as the extrapolation below does.
            for (int itr = m_TimestampCount - 1; itr >= 0; itr--)
            {
                if (m_BufferedState[itr].timestamp > t_syn_last)
                {
                    i = itr;
                    break;
                }
            }
            if (i != -1)
            {
                double dTime = Time.deltaTime;

                // If the next state is more than one frame ahead, it moves a fraction of the way.
                // For example, a deltaTime of 0.02 and a gap of 0.1 give a lerpTime of 0.2, and
                // the clock advances by 0.02. Otherwise it snaps to the state.
                if (m_BufferedState[i].timestamp - t_syn_last > dTime)
                {
                    //取得当前位置
                    Vector3 currentPos = Vector3.zero;
                    Quaternion currentRotation = Quaternion.identity;
                    // The current transform is read back in the same relative form as the buffered
                    // states, so the lerp mixes like values.
                    GetTransform(ref currentPos, ref currentRotation);

                    //逐帧插值计算,与之前的同步数据取差值
                    float lerpTime = (float)(dTime / (m_BufferedState[i].timestamp - t_syn_last));
                    var lerpPos = Vector3.Lerp(currentPos, m_BufferedState[i].pos, lerpTime);
                    var lerpRot = Quaternion.Slerp(currentRotation, m_BufferedState[i].rot, lerpTime);
                    SetTransform(lerpPos, lerpRot);
                    t_syn_last += dTime;
                }
                else
                {
                    t_syn_last = m_BufferedState[i].timestamp;
                    SetTransform(m_BufferedState[i].pos, m_BufferedState[i].rot);
                }
            }
        }

            //扣除插值后的时间大于上次同步的时间
        else
        {   //这边可能存在 “extrapolation mode” 时间过长的问题，如果遇到卡顿，回退和数据包延时或多次丢包的情况
            //则此时本地方的模型已经移动，但是真正的位置跟服务器的位置不符合时，会导致突然漂移拉回，特别是客户端低帧时，时间越长效果越明显

            //当插值的时间等于上次的
            double backdt = Interpolation_t_system_now - t_syn_last;
            // If the delayed clock has run 1.5 frames or more past t_syn_last, it is pulled back
            // by half the excess over one frame. For example, a deltaTime of 0.02 and a backdt of
            // 0.1 subtract 0.04.
            double deltaTimeCarry = Time.deltaTime * 1.5f;
            if (backdt >= deltaTimeCarry)
            {   //因为知道，存在时间套时间的情况，这边也就有可能会延长（导致角色的模型坐标远远超过同步回来的坐标）
                //对这种情况做处理如下：矫正推算时间
                Interpolation_t_system_now -= (backdt - Time.deltaTime) * 0.5;
            }            
            
            //当所有数据都播放完了，则采用目标的推算法
            if (m_BufferedState[0].timestamp > Interpolation_t_system_now)
            {
                playOtherSideAction(Interpolation_t_system_now);
                t_syn_last = Interpolation_t_system_now;

            }
                //插值时间和上次更新的时间之差等于0时，显示同步回来的数值
            else if (Math.Abs(m_BufferedState[0].timestamp - Interpolation_t_system_now) <= double.Epsilon)
            {
                t_syn_last = m_BufferedState[0].timestamp;
                SetTransform(m_BufferedState[0].pos, m_BufferedState[0].rot);
            }
            else if (playAhead &&
                playOtherSideActionAhead(Interpolation_t_system_now))
            {
                t_syn_last = Interpolation_t_system_now;
            }
        }
    }

    //监测出时间后的动作，开启推算数值
    protected override bool playOtherSideActionAhead(double _t_syn_now)
    {
        bool result = false;

        double offset = _t_syn_now - m_BufferedState[0].timestamp;
        //开始进行已插值时间内进行推算
        if (m_TimestampCount >= 2 && offset <= m_InterpolationBackTime)
        {
            //当前数据不变
            //位置用速度推算
            Vector3 new_pos = m_BufferedState[0].pos + (m_BufferedState[0].pos - m_BufferedState[1].pos) /
                (float)(m_BufferedState[0].timestamp - m_BufferedState[1].timestamp) * (float)offset;
            Quaternion new_rot = m_BufferedState[0].rot;

            //设置其位置和旋转
            SetTransform(new_pos, new_rot);

            result = true;
        }
        else
            result = false;

        return result;
    }

    /// <summary>
    /// 专用函数将同步缓存全部清空，防止由于激光特有的，无限延长性发送到角色身上导致闪现角色
    /// </summary>
    public void ClearBuffer()
    {
        // With a fresh 10-slot buffer, a count of 0 and CanUpdate false, OnUpdate returns early.
        // firstupdate makes the next playback restart from new data.
        m_BufferedState = new State[10];
        m_TimestampCount = 0;
        firstupdate = true;
        CanUpdate = false;
        t_syn_last = 0;
        lastToPos = Vector3.zero;
    }
}
