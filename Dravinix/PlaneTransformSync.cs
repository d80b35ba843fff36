/*
 * Moves a plane owned by another client along the buffered network states kept by TransformSync,
 * replaying them at a time set behind network time. Each frame, the target time is pushed further
 * back by the PVPPlayerController's PlaneDelayedNum, in steps of 0.033 seconds. The playback clock
 * t_syn_last then moves toward it. Normally the buffered action plays; after a stall SpeedUp
 * advances in capped steps; TimeSharkBack interpolates when the target falls behind; and SpeedDown
 * coasts at a fading speed when no newer state exists. SpeedDown raises the controller's delay
 * counters, and the update lowers them again when the buffer allows. The code treats buffer index
 * 0 as the newest state.
 */
using System;
using UnityEngine;

public class PlaneTransformSync : TransformSync
{
    /// <summary>
    /// SpeedDown coasts for at most 19 consecutive frames, scaling the last speed by (20 -
    /// speedPercent) / 20; for example, speedPercent 5 gives 75% of it.
    /// </summary>
    const int speedPercentMax = 20;

    private Transform myTransform;
    private Transform modelTransform;

    private PVPPlayerController pvpPlayer;

    /// <summary>
    /// True while the newest buffered state is older than remotePlayerDelayTime before network
    /// time.
    /// </summary>
    private bool remotePlaneDelaying;
    public bool RemotePlaneDelaying
    {
        get
        {
            return remotePlaneDelaying;
        }
    }
    bool isAI = false;
    /// <summary>
    /// isStop is 0 in normal playback and 1 right after a stall. Values of 2 and up are catch-up
    /// steps, each advancing the clock by isStop * 0.1 * deltaTime, with a cap of 15. speedPercent
    /// counts consecutive SpeedDown frames.
    /// </summary>
    private int isStop;
    private int speedPercent;

    protected override void SetPlayAhead()
    {
        playAhead = false;
    }

    public void getPVPPlayerController(PVPPlayerController control)
    {
        pvpPlayer = control;
    }
    
    protected override void OnWake()
    {
        photonView.observed = this;
        // Uses reliable delta compression for human planes and unreliable delivery for AI planes,
        // based on isAI as it stands when this runs.
        if(!isAI) {
            photonView.synchronization = ViewSynchronization.ReliableDeltaCompressed;
        } else {
            photonView.synchronization = ViewSynchronization.Unreliable;
        }
        photonView.onSerializeTransformOption = OnSerializeTransform.PositionAndRotation;
        remotePlaneDelaying = false;
    }

    protected override void Init()
    {
        myTransform = transform;
        // Poses are read from this model child when it exists, falling back to Fighter/Model and
        // then to the root.
        modelTransform = myTransform.FindChild("Fighter/FighterRotate/AeroRotate");

        if (null == modelTransform)
        {
            modelTransform = myTransform.FindChild("Fighter/Model");
        }

        // Any object whose name contains "user" is treated as human; everything else counts as AI.
        if (transform.name.Contains("user"))
        {
            isAI = false;
        } else {
            isAI = true;
        }

        if (null == modelTransform)
        {
            modelTransform = transform;
        }
    }

    /// <summary>
    /// Reads the model child while SetTransform writes the root, so the two can differ when the
    /// model is offset.
    /// </summary>
    protected override void GetTransform(ref Vector3 position, ref Quaternion rotation)
    {
        position = modelTransform.position;
        rotation = modelTransform.rotation;
    }

    protected override void SetTransform(Vector3 position, Quaternion rotation)
    {
        // A position or rotation rejected by AvaliablePosition or AvaliableRotation leaves the
        // current value unchanged.
        if (AvaliablePosition(position))
        {
            myTransform.position = position;
        }
        if (AvaliableRotation(rotation))
        {
            myTransform.rotation = rotation;
        }
    }

    protected override void OnUpdate()
    {
        OnUpdateNotAffectFlyControl();
    }

    protected override TransformSyncType SetTransformSyncType()
    {
        return TransformSyncType.Plane;
    }

    private void OnUpdateNotAffectFlyControl()
    {
        // Does nothing when time is slowed, when offline, when this client owns the plane, or when
        // the base disallows updates.
        if (Time.timeScale < 1)
        {
            return;
        }

        if (!PhotonNetwork.connected)
        {
            return;
        }

        if (photonView.isMine)
        {
            return;
        }

        if (!CanUpdate)
        {
            return;
        }
        
        double curtime = PhotonNetwork.time;
        double t_syn_now = 0;

        float planeDelayTime = 0;
        if (null != pvpPlayer)
        {
            // Each delay step adds 0.033 seconds; for example, PlaneDelayedNum 10 replays 0.33
            // seconds further back.
            planeDelayTime = pvpPlayer.PlaneDelayedNum * 0.033f;
            t_syn_now = curtime - m_InterpolationBackTime - planeDelayTime;

            // Above the threshold, the delay drops by one step, but only if the newest state is
            // still ahead of the earlier target; for example, delay 10 with a threshold of 5 tries
            // 9.
            if (pvpPlayer.PlaneDelayedNum > pvpPlayer.PlaneDelayedNumFloating)
            {
                if (m_BufferedState[0].timestamp > t_syn_now)//能修正
                {
                    int limitnum = pvpPlayer.PlaneDelayedNum - 1;
                    double tmp = curtime - m_InterpolationBackTime - limitnum * 0.033f;
                    if (m_BufferedState[0].timestamp > tmp)
                    {
                        t_syn_now = tmp;
                        pvpPlayer.PlaneDelayedNum = limitnum;
                    }
                }
            }
        }
        else
        {
            t_syn_now = curtime - m_InterpolationBackTime;
        }

        if ((curtime - remotePlayerDelayTime) > m_BufferedState[0].timestamp)
        {
            remotePlaneDelaying = true;
        }
        else
        {
            remotePlaneDelaying = false;
        }
        

        // The first update jumps straight to the target with no smoothing and clears the stall
        // state.
        if (firstupdate)
        {
            playOtherSideAction(t_syn_now);
            this.t_syn_last = t_syn_now;            
            ResetStop();

            firstupdate = false;
            return;
        }


        // A forward-moving target is played by TimeBegin; a target at or behind the clock goes to
        // TimeSharkBack.
        if (t_syn_now > this.t_syn_last)
        {
            TimeBegin(t_syn_now);
        }
        else
        {
            TimeSharkBack();
        }
    }

    private void TimeBegin(double t_syn_now)
    {
        double t_syn_change = t_syn_now - this.t_syn_last;

        float deltaTime = Time.deltaTime;
        // The frame multiples mark thresholds: 1.1 frames is the normal step, up to 4.5 frames is
        // gradual catch-up, and 15 frames is the largest gap to catch up in stall mode.
        float deltaTime1 = deltaTime * 1.1f;
        float deltaTime2 = deltaTime * 4.5f;
        float deltaTime3 = deltaTime * 15;
        if (isStop >= 1)
        {
            if (isStop == 1)//心跳未恢复前的追赶
            {
                if (m_BufferedState[0].timestamp > t_syn_now)//能修正
                {
                    double realstop = 0.1f * Time.deltaTime;
                    // Step size grows with coasting frames left. speedPercent 0 gives isStop 10, a
                    // full deltaTime step; speedPercent 10 gives 5, half a frame; the floor is 1.
                    float percent = (speedPercentMax - (float)(speedPercent)) / speedPercentMax;
                    isStop = (int)(percent * 10);
                    if (isStop < 1)
                    {
                        isStop = 1;
                    }
                    realstop = isStop * 0.1f * Time.deltaTime;

                    // Within 15 frames and larger than one step, the clock advances by only that
                    // step; otherwise it snaps to the target.
                    if((t_syn_change <= deltaTime3) && (t_syn_change > realstop))
                    {
                        double tmp1 = this.t_syn_last + realstop;
                        SpeedUp(tmp1, this.t_syn_last);
                        this.t_syn_last = tmp1;
                        isStop++;
                    }
                    else
                    {
                        playOtherSideAction(t_syn_now);
                        this.t_syn_last = t_syn_now;
                        ResetStop();
                    }
                }
                else if (Math.Abs(this.m_BufferedState[0].timestamp - t_syn_now) <= double.Epsilon)
                {
                    this.t_syn_last = this.m_BufferedState[0].timestamp;
                    SetTransform(m_BufferedState[0].pos, m_BufferedState[0].rot);

                    ResetStop();
                }
                else//不能修正
                {
                    isStop = 1;
                    SpeedDown();
                }
            }
            else
            {
                // The cap of 15 limits a catch-up step to 1.5 frames.
                if (isStop >= 15)
                {
                    isStop = 15;
                }
                double stoptime = isStop * 0.1f * deltaTime;
                if (m_BufferedState[0].timestamp > t_syn_now)//能修正
                {
                    if (t_syn_change > stoptime)
                    {                        
                        double tmp1 = this.t_syn_last + stoptime;
                        SpeedUp(tmp1, this.t_syn_last);
                        this.t_syn_last = tmp1;
                        isStop++;
                    }
                    else
                    {
                        SpeedUp(t_syn_now, this.t_syn_last);
                        this.t_syn_last = t_syn_now;
                        ResetStop();
                    }
                }
                else if (m_BufferedState[0].timestamp > this.t_syn_last)//需要插值
                {
                    if (m_BufferedState[0].timestamp > this.t_syn_last + stoptime)
                    {
                        double tmp = this.t_syn_last + stoptime;
                        SpeedUp(tmp, this.t_syn_last);
                        this.t_syn_last = tmp;
                        isStop++;
                    }
                    else
                    {
                        SpeedUp(m_BufferedState[0].timestamp, this.t_syn_last);
                        this.t_syn_last = m_BufferedState[0].timestamp;
                        ResetStop();
                    }
                }
                else//不能修正
                {
                    isStop = 1;
                    SpeedDown();
                }
            }
        }
        else
        {
            if (m_BufferedState[0].timestamp > t_syn_now)//能修正
            {
                // A lag of 1.1 to 4.5 frames is closed 1.1 frames per update. Smaller or larger
                // lags jump straight to the target.
                if (t_syn_change >= deltaTime1 && t_syn_change <= deltaTime2)
                {
                    double tmp1 = this.t_syn_last + deltaTime1;
                    playOtherSideAction(tmp1);
                    this.t_syn_last = tmp1;
                }
                else
                {
                    playOtherSideAction(t_syn_now);
                    this.t_syn_last = t_syn_now;
                }
            }
            else if (Math.Abs(this.m_BufferedState[0].timestamp - t_syn_now) <= double.Epsilon)
            {
                this.t_syn_last = this.m_BufferedState[0].timestamp;
                SetTransform(m_BufferedState[0].pos, m_BufferedState[0].rot);
            }
            else//不能修正
            {
                isStop = 1;
                SpeedDown();
            }
        }
    }

    //心跳后退，可能的原因是1、网络原因；2、远程角色心跳加速，导致本地角色此刻追赶过度
    private void TimeSharkBack()
    {
        int pos = -1;
        // Scans from the oldest entry (highest index) for the first state newer than the clock.
        for (int i = m_TimestampCount - 1; i >= 0; i--)
        {
            if (m_BufferedState[i].timestamp > this.t_syn_last)
            {
                pos = i;
                break;
            }
        }
        if (pos != -1)//需要插值
        {
            double tmp1 = Time.deltaTime;
            if ((m_BufferedState[pos].timestamp - this.t_syn_last) > tmp1)
            {
                Vector3 pos_now = Vector3.zero;
                Quaternion rot_now = Quaternion.identity;
                GetTransform(ref pos_now, ref rot_now);

                // Covers one frame's share of the gap; for example, a 0.1-second gap with a
                // 0.02-second frame moves 20% of the way.
                double div = Time.deltaTime / (m_BufferedState[pos].timestamp - this.t_syn_last);
                Vector3 tmppos = Vector3.Lerp(pos_now, m_BufferedState[pos].pos, (float)(div));
                Quaternion tmprot = Quaternion.Slerp(rot_now, m_BufferedState[pos].rot, (float)(div));

                SetTransform(tmppos, tmprot);
                this.t_syn_last = this.t_syn_last + tmp1;
            }
            else
            {
                this.t_syn_last = m_BufferedState[pos].timestamp;
                SetTransform(m_BufferedState[pos].pos, m_BufferedState[pos].rot);
            }
            ResetStop();
        }
        else//不能修正
        {
            // With no state newer than the clock, the plane coasts.
            isStop = 1;
            SpeedDown();
        }
    }

    /// <summary>
    /// Finds the first state at or before the target and interpolates toward its newer neighbour
    /// (index i - 1), by fraction (target - last) / (state - last). For example, last 1.00, target
    /// 1.02 and a state at 1.10 give 0.2. The velocity is stored for SpeedDown and set to zero when
    /// the gap is under 0.0001.
    /// </summary>
    private void SpeedUp(double _t_syn_now, double _t_syn_last) {
        for (int i = 0; i < m_TimestampCount; i++) {
            if (m_BufferedState[i].timestamp <= _t_syn_now || i == m_TimestampCount - 1) {
                TransformSync.State state = m_BufferedState[Mathf.Max(i - 1, 0)];
                double diff = state.timestamp - _t_syn_last;
                float div = 0;
                if (diff > 0.0001)
                {
                    div = (float)((_t_syn_now - _t_syn_last) / diff);
                }

                Vector3 pos_now = Vector3.zero;
                Quaternion rot_now = Quaternion.identity;
                GetTransform(ref pos_now, ref rot_now);

                Vector3 tmppos = Vector3.Lerp(pos_now, state.pos, div);
                Quaternion tmprot = Quaternion.Slerp(rot_now, state.rot, div);
                SetTransform(tmppos, tmprot);
                if (diff > 0.0001)
                {
                    speed = (tmppos - pos_now) / (float)(_t_syn_now - _t_syn_last);
                }
                else
                {
                    speed = Vector3.zero;
                }
                break;
            }
        }
    }

    /// <summary>
    /// Returns to normal playback with no coasting history.
    /// </summary>
    private void ResetStop()
    {
        isStop = 0;
        speedPercent = 0;
    }

    private void SpeedDown()
    {
        speedPercent++;
        if (speedPercent < speedPercentMax)
        {
            if (null != pvpPlayer)
            {
                pvpPlayer.PlaneDelayedNum++;
                pvpPlayer.PlaneDelayedNum = pvpPlayer.PlaneDelayedNum > 40 ? 40 : pvpPlayer.PlaneDelayedNum;
                // Both counters are capped at 40. The threshold rises only on the first coasting
                // frame of a stall, when PlaneDelayedNum already exceeds it.
                if (pvpPlayer.PlaneDelayedNum > pvpPlayer.PlaneDelayedNumFloating && speedPercent == 1)
                {
                    pvpPlayer.PlaneDelayedNumFloating++;
                    pvpPlayer.PlaneDelayedNumFloating = pvpPlayer.PlaneDelayedNumFloating > 40 ? 40 : pvpPlayer.PlaneDelayedNumFloating;
                }
            }

            // Once speedPercent reaches 20, nothing in this block runs and the plane stays put.
            Vector3 v = (speedPercentMax - speedPercent) / (float)(speedPercentMax) * speed;

            Vector3 pos_now = Vector3.zero;
            Quaternion rot_now = Quaternion.identity;
            GetTransform(ref pos_now, ref rot_now);
            pos_now += v * Time.deltaTime;
            SetTransform(pos_now, rot_now);
        }
    }
        
    protected override void SetConnectionState(bool isConnectionSteady)
    {
        base.SetConnectionState(isConnectionSteady);

        if (Time.timeScale < 1)
        {
            return;
        }

        if (!PhotonNetwork.connected)
        {
            return;
        }

        // Only planes wired to a controller, those built through the remote creation RPCs, pass
        // steadiness on to MirrorPlaneAction.
        if (null != pvpPlayer)
        {
            MirrorPlaneAction spa = myTransform.GetComponent<MirrorPlaneAction>();
            if (null != spa)
            {
                spa.SetConnectionSteady(isConnectionSteady);
            }
        }
    }
}
