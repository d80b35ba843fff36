/*
 * Keeps team-related account data loaded from JSON: when the player last left a team, when the
 * account was created, and the plane and coat shown in the team fleet. Load parses the JSON and
 * then forces the plane and coat back to valid config values. CanJoinOrCreatTeam turns the stored
 * times into a cooldown check that is shorter during the first days after account creation.
 * SetTeamFleetPlane updates the local choice and notifies the server without waiting for a reply.
 */
namespace Dravinix {
    using MiniJSON;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using XLua;

    public class TeamEtcProfile: JsonProfile {
        /// <summary>
        /// Cooldown in seconds after leaving a team that applies during the newbie window.
        /// </summary>
        private static readonly long _limitForNewbie = 600L;
        /// <summary>
        /// Length of the newbie window in days, multiplied by 86400 where it is used.
        /// </summary>
        private static readonly long _newBieDay = 3L;
        /// <summary>
        /// Cooldown in seconds after leaving a team outside the newbie window.
        /// </summary>
        private static readonly long _limitForExpert = 86400L;
        /// <summary>
        /// Server seconds when the player last left a team ("lt").
        /// </summary>
        private long _leftTeamTime;
        /// <summary>
        /// Server seconds of account creation ("ct"), measured against the newbie window.
        /// </summary>
        private long _createTime;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int fleetPlaneId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int fleetCoatId;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_get_FleetPlaneId;
        private static DelegateBridge __Hotfix0_set_FleetPlaneId;
        private static DelegateBridge __Hotfix0_get_FleetCoatId;
        private static DelegateBridge __Hotfix0_set_FleetCoatId;
        private static DelegateBridge __Hotfix0_Load;
        private static DelegateBridge __Hotfix0_CanJoinOrCreatTeam;
        private static DelegateBridge __Hotfix0_IsNewbie;
        private static DelegateBridge __Hotfix0_SetTeamFleetPlane;

        public TeamEtcProfile() {
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null) {
                bridge.__Gen_Delegate_Imp70(this);
            }
        }

        public int FleetPlaneId {
            get {
                DelegateBridge bridge = __Hotfix0_get_FleetPlaneId;
                if (bridge != null) {
                    return bridge.__Gen_Delegate_Imp57(this);
                }
                return this.fleetPlaneId;
            }
            private set {
                DelegateBridge bridge = __Hotfix0_set_FleetPlaneId;
                if (bridge != null) {
                    bridge.__Gen_Delegate_Imp58(this, value);
                } else {
                    this.fleetPlaneId = value;
                }
            }
        }

        public int FleetCoatId {
            get {
                DelegateBridge bridge = __Hotfix0_get_FleetCoatId;
                if (bridge != null) {
                    return bridge.__Gen_Delegate_Imp57(this);
                }
                return this.fleetCoatId;
            }
            private set {
                DelegateBridge bridge = __Hotfix0_set_FleetCoatId;
                if (bridge != null) {
                    bridge.__Gen_Delegate_Imp58(this, value);
                } else {
                    this.fleetCoatId = value;
                }
            }
        }

        protected override void Load(string jsonContent) {
            DelegateBridge bridge = __Hotfix0_Load;
            if (bridge != null) {
                bridge.__Gen_Delegate_Imp60(this, jsonContent);
            } else {
                // Content that is not a JSON object deserializes to null. The stored values are
                // then kept, but the validation below still runs.
                Dictionary<string, object> dictionary = Json.Deserialize(jsonContent) as Dictionary<string, object>;
                if (dictionary != null) {
                    // "lt" and "ct" keep their previous values when absent, while "fp" and "fc"
                    // fall back to 0.
                    if (dictionary.ContainsKey("lt")) {
                        this._leftTeamTime = Convert.ToInt64(dictionary["lt"]);
                    }
                    if (dictionary.ContainsKey("ct")) {
                        this._createTime = Convert.ToInt64(dictionary["ct"]);
                    }
                    this.FleetPlaneId = DataUtil.TryGetInt(dictionary, "fp", 0);
                    this.FleetCoatId = DataUtil.TryGetInt(dictionary, "fc", 0);
                }
                // Plane is fixed first because the coat check depends on it. An invalid plane
                // becomes the basic plane, and then a coat not suited to that plane becomes its
                // default coat.
                if (!CfgDataCollection.GetPlaneEtcInfoCfgData(true).IsValidPlane(this.FleetPlaneId)) {
                    this.FleetPlaneId = CfgDataCollection.GetPlaneEtcInfoCfgData(true).GetBasicPlane();
                }
                if (!CfgDataCollection.GetCoatCfgData(true).IsSuitCoat(this.FleetPlaneId, this.FleetCoatId)) {
                    this.FleetCoatId = CfgDataCollection.GetCoatCfgData(true).GetDefaultCoat(this.FleetPlaneId);
                }
            }
        }

        public bool CanJoinOrCreatTeam(out long leftTime) {
            DelegateBridge bridge = __Hotfix0_CanJoinOrCreatTeam;
            if (bridge != null) {
                return bridge.__Gen_Delegate_Imp958(this, out leftTime);
            }
            // Example: left 1000 s ago gives 86400 - 1000 = 85400 > 0, so the check continues.
            leftTime = _limitForExpert - ((long) MonoSingleton<TimeManager>.Inst.ServerTimestamp - this._leftTeamTime);
            if (leftTime <= 0L) {
                return true;
            }
            // Outside the 3-day window the expert wait stands, and leftTime keeps the 85400 from
            // above.
            if ((MonoSingleton<TimeManager>.Inst.ServerTimestamp - this._createTime) > (86400L * _newBieDay)) {
                return false;
            }
            // Inside the window, 600 - 1000 = -400, so joining is allowed. Left 300 s ago would
            // give 300 s still to wait.
            leftTime = _limitForNewbie - ((long) MonoSingleton<TimeManager>.Inst.ServerTimestamp - this._leftTeamTime);
            return (leftTime <= 0L);
        }

        public bool IsNewbie() {
            DelegateBridge bridge = __Hotfix0_IsNewbie;
            if (bridge != null) {
                return bridge.__Gen_Delegate_Imp67(this);
            }
            // True for accounts created less than 3 × 86400 = 259200 seconds ago.
            return (MonoSingleton<TimeManager>.Inst.ServerTimestamp - this._createTime) < (86400L * _newBieDay);
        }

        public void SetTeamFleetPlane(int planeId, int coatId) {
            DelegateBridge bridge = __Hotfix0_SetTeamFleetPlane;
            if (bridge != null) {
                bridge.__Gen_Delegate_Imp73(this, planeId, coatId);
            } else {
                // The local values change at once and are not validated. The request result is not
                // observed, so a server rejection does not revert them.
                this.FleetPlaneId = planeId;
                this.FleetCoatId = coatId;
                Client.Request("SetTeamFleetPlane", new object[] { planeId, coatId });
            }
        }
    }
}
