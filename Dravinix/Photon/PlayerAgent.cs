using System;
using UnityEngine;

namespace Photon
{
    /// <summary>
    /// A player in an online battle: who the player is (from the actor properties sent on
    /// joining) and the synced flight of the player's plane, which mirrors draw from the states
    /// received.
    /// </summary>
    public class PlayerAgent : SyncAgent
    {
        /// <summary>
        /// Place in the mode's ranking, set by the mode's controller.
        /// </summary>
        public int Rank { get; set; }

        public string NickName
        {
            get { return GetProperty(PlayerPropertiesKey.UserName, string.Empty); }
        }

        public int Level
        {
            get { return Convert.ToInt32(GetProperty<object>(PlayerPropertiesKey.PlayerLevel, 0)); }
        }

        public string TeamName
        {
            get { return GetProperty(PlayerPropertiesKey.TeamName, string.Empty); }
        }

        public string TeamAvatar
        {
            get { return GetProperty(PlayerPropertiesKey.TeamAvatar, string.Empty); }
        }

        public string PlayerTag
        {
            get { return GetProperty(PlayerPropertiesKey.PlayerTag, string.Empty); }
        }

        public int Medal
        {
            get { return Convert.ToInt32(GetProperty<object>(CloudMsgKey.Medal, 0)); }
        }

        public float Score
        {
            get { return Convert.ToSingle(GetProperty<object>(CloudMsgKey.Score, 0f)); }
        }

        /// <summary>
        /// A real player who has left the room.
        /// </summary>
        public bool IsInactive
        {
            get { return !IsVirtual(ActorNr) && !PhotonNetwork.offlineMode && PhotonPlayer.Find(ActorNr) == null; }
        }

        /// <summary>
        /// The mirror is drawn ahead of the last state received.
        /// </summary>
        public bool IsExtrapolation
        {
            get { return ContinuousExtrapolationTimes > 0; }
        }

        private T GetProperty<T>(byte key, T defaultValue)
        {
            object value;
            if (ActorProperties != null && ActorProperties.TryGetValue(key, out value) && value is T)
                return (T)value;
            return defaultValue;
        }

        private class FlightState : ISyncState
        {
            public double timestamp { get; set; }
            public int ping { get; set; }
            public Vector3 position;
            public Quaternion rotation;
            public float speed;
        }

        protected override void Awake()
        {
            base.Awake();
            BufferedState = new ISyncState[20];
        }

        /// <summary>
        /// Sends the life (which the receiver checks first), the ping, and the flight.
        /// </summary>
        protected override void StreamSend(PhotonStream stream)
        {
            stream.SendNext((byte)DieCount);
            stream.SendNext(PhotonNetwork.GetPing());
            stream.SendNext(Bridge.Model.position);
            stream.SendNext(Bridge.Model.rotation);
            stream.SendNext(Bridge.Unit.GetSpeed());
        }

        protected override ISyncState StreamGet(PhotonStream stream, PhotonMessageInfo info)
        {
            return new FlightState
            {
                timestamp = info.timestamp,
                ping = (int)stream.ReceiveNext(),
                position = (Vector3)stream.ReceiveNext(),
                rotation = (Quaternion)stream.ReceiveNext(),
                speed = (float)stream.ReceiveNext(),
            };
        }

        protected override void Interpolation(ISyncState lhs, ISyncState rhs, float t)
        {
            var from = (FlightState)lhs;
            var to = (FlightState)rhs;
            Bridge.Model.position = Vector3.LerpUnclamped(from.position, to.position, t);
            Bridge.Model.rotation = Quaternion.Slerp(from.rotation, to.rotation, t);
        }

        /// <summary>
        /// Flies on straight from the last state at its speed.
        /// </summary>
        protected override void Extrapolation(ISyncState last)
        {
            var state = (FlightState)last;
            float elapsed = (float)(PhotonNetwork.time - state.timestamp);
            Bridge.Model.rotation = state.rotation;
            Bridge.Model.position = state.position + state.rotation * Vector3.forward * state.speed * elapsed;
        }
    }
}
