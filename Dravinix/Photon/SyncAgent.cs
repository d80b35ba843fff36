/*
 * Photon-observed base for units whose remote copies, the mirrors, are drawn a short delay behind
 * the network clock. The owner writes its state through StreamSend. Mirrors read states into
 * BufferedState, newest at index 0. Update then interpolates between the two states around the
 * draw time, or extrapolates from the newest one once the draw time passes it. BufferedState is
 * never created here and is indexed directly, so a subclass must allocate it before states arrive.
 */
using System;
using UnityEngine;

namespace Photon
{
    public abstract class SyncAgent : OffensiveUnit, IPunObservable
    {
        protected ISyncState[] BufferedState;
        /// <summary>
        /// Count of valid entries in BufferedState, capped at its length and reset to 0 while the
        /// unit is dead.
        /// </summary>
        private int _timestampCount;
        protected PhotonParams Params;
        private float _interpolationDelayVelocity;
        protected int ContinuousExtrapolationTimes;

        [ShowInInspector]
        private double _lastInterpolationDelay = 0.2;
        [ShowInInspector]
        private double _currentInterpolationDelay;
        private double _lastTimestamp;
        public bool ShowLog;

        protected abstract ISyncState StreamGet(PhotonStream stream, PhotonMessageInfo info);
        protected abstract void StreamSend(PhotonStream stream);
        protected abstract void Interpolation(ISyncState lhs, ISyncState rhs, float t);
        protected abstract void Extrapolation(ISyncState last);

        protected virtual void Awake()
        {
            Params = PhotonParams.GetParams();
        }

        private void CheckNetworkHealth()
        {
            // Pings are in milliseconds: the local ping plus the ping the sender reported, divided
            // by 1000 before clamping. The target becomes BaseDelay plus PlayBackModulus times the
            // send interval (0.1 s at 10 sends per second) plus the clamped network time.
            var networkTime = PhotonNetwork.GetPing() + BufferedState[0].ping;
            var delta = 1f / PhotonSettings.GetSendRateOnSerialize(BufferedState[0].ping, Params);
            var baseDelay = Params.BaseDelay;
            _lastInterpolationDelay = baseDelay + Params.PlayBackModulus * delta +
                                      Params.PlayBackPingThreshold.Clamp(networkTime / 1000f);

            // On first use the current delay jumps straight to the target instead of smoothing up
            // from zero.
            if (Math.Abs(_currentInterpolationDelay) < 0.00001f)
            {
                _currentInterpolationDelay = _lastInterpolationDelay;
            }
        }

        #region PhotonView

        public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            if (TimeEx.IsPaused)
                return;
            if (!GameRoomMgr.Inst.IsInBattle)
                return;

            if (!IsAlive)
                return; 
            
            if (Bridge == null || Bridge.Model == null || Bridge.GameObject == null)
            {
                return;
            }

            if (IsMirror)
            {
                if (stream.isReading)
                {
                    // Out-of-order packets older than the newest buffered state are dropped; the
                    // comparison is made only when both timestamps share a sign.
                    if (_timestampCount > 0 && Math.Sign(info.timestamp) == Math.Sign(BufferedState[0].timestamp) &&
                        info.timestamp < BufferedState[0].timestamp)
                    {
                        return;
                    }

                    //protect last die info
                    var lastDieCount = (byte)stream.ReceiveNext();
                    // The sender must write its die count as the first value; states from a
                    // different life are discarded before the rest of the stream is read.
                    if (lastDieCount != DieCount)
                    {
                        return;
                    }
                    var current = StreamGet(stream, info);

                    // Shifts every state one slot older, dropping the oldest, so index 0 is free
                    // for the new one.
                    for (var i = BufferedState.Length - 1; i >= 1; i--)
                    {
                        BufferedState[i] = BufferedState[i - 1];
                    }

                    BufferedState[0] = current;
                    _timestampCount = Mathf.Min(_timestampCount + 1, BufferedState.Length);

                    CheckNetworkHealth();
                }
            }
            else
            {
                if (stream.isWriting)
                {
                    StreamSend(stream);
                }
            }
        }

        #endregion

        private void Update()
        {
            if (TimeEx.IsPaused)
                return;
            if (PhotonNetwork.offlineMode)
                return;
            if (!GameRoomMgr.Inst.IsInBattle)
                return;
            // Resetting the count makes the next life start with an empty buffer instead of
            // blending with states from before death.
            if (!IsAlive)
            {
                _timestampCount = 0;
                return;
            }
            
            if (Bridge == null || Bridge.Model == null || Bridge.GameObject == null)
            {
                return;
            }

            if (IsMirror)
            {
                UpdateMirrorState();
            }
        }

        private void UpdateMirrorState()
        {
            if (Bridge == null)
                return;
            if (_timestampCount <= 0)
                return;

            //last data time
            var last = BufferedState[0];
            if (Math.Abs(last.timestamp) < 0.001f)
            {
                return;
            }

            var now = PhotonNetwork.time;
            // SmoothDamp eases the delay so jitter in the target shifts playback gradually rather
            // than jumping.
            _currentInterpolationDelay = Mathf.SmoothDamp((float) _currentInterpolationDelay,
                (float) _lastInterpolationDelay, ref _interpolationDelayVelocity,
                Params.InterpolationDelaySmoothTime);
            var drawTime = now - _currentInterpolationDelay;
            if (last.timestamp > drawTime)
            {
                ContinuousExtrapolationTimes = 0;

                // Walks from newest to oldest to the first state at or before drawTime, and pairs
                // it with the next newer one. With timestamps 10.3, 10.2, 10.1 and drawTime 10.15,
                // lhs is 10.1, rhs is 10.2 and t is 0.5. If no state is old enough, the oldest is
                // used and t comes out negative.
                for (var i = 0; i < _timestampCount; i++)
                {
                    if (BufferedState[i].timestamp <= drawTime || i == _timestampCount - 1)
                    {
                        var rhs = BufferedState[Mathf.Max(i - 1, 0)];
                        var lhs = BufferedState[i];

                        var length = rhs.timestamp - lhs.timestamp;
                        var t = 0f;
                        // A single buffered state gives rhs equal to lhs and length 0, so t stays
                        // 0 and no division by zero happens.
                        if (length > 0.0001f)
                        {
                            t = (float) ((drawTime - lhs.timestamp) / length);
                        }

                        Interpolation(lhs, rhs, t);
                        return;
                    }
                }
            }
            else
            {
                // Counts consecutive extrapolated frames for subclasses; each interpolated frame
                // resets the count.
                ContinuousExtrapolationTimes++;

                // _lastTimestamp limits the warning to once per new received state rather than
                // once per frame.
                if (last.timestamp > _lastTimestamp && ShowLog)
                {
                    
                    Debug.LogWarning("外插 : lastInterpolationDelay : " + _lastInterpolationDelay.ToString("F4") + " currentInterpolationDelay " + _currentInterpolationDelay.ToString("F4") + (drawTime - last.timestamp).ToString("F4"));
                }
                
                Extrapolation(last);

                _lastTimestamp = last.timestamp;
            }
        }
    }
}
