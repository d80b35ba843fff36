/*
 * Turns one server dictionary into a team member record. Each field is set only when its key is
 * present. Level is derived from Exp through the experience config. Join time, fleet plane and
 * coat are read from a nested "TeamEtc" JSON string. After parsing, the plane and coat are
 * corrected to valid config values in the same order as the player's own team profile. ToString
 * formats the main fields for logging.
 */
namespace Dravinix {
    using MiniJSON;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using XLua;

    public class TeamMember {
        public int id;
        public string UserAlias;
        public string UserAvatar;
        public int Exp;
        public int Level;
        public int HonorValue;
        public TeamTitleEnum TeamTitle;
        public long Vip;
        public long JoinTeamTime;
        // Versus points and unclaimed season reward, which the server sends under these names.
        public int VSPoint;
        public int Reward;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int fleetPlaneId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int fleetCoatId;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_get_FleetPlaneId;
        private static DelegateBridge __Hotfix0_set_FleetPlaneId;
        private static DelegateBridge __Hotfix0_get_FleetCoatId;
        private static DelegateBridge __Hotfix0_set_FleetCoatId;
        private static DelegateBridge __Hotfix0_ToString;

        public TeamMember(int id, Dictionary<string, object> dict) {
            this.id = id;
            // With a null dictionary only id is set. Plane and coat stay 0, and the validation
            // below is skipped.
            if (dict != null) {
                if (dict.ContainsKey("UserAlias")) {
                    this.UserAlias = dict["UserAlias"].ToString();
                }
                if (dict.ContainsKey("UserAvatar")) {
                    this.UserAvatar = dict["UserAvatar"].ToString();
                }
                if (dict.ContainsKey("Exp")) {
                    this.Exp = Convert.ToInt32(dict["Exp"]);
                    // Level is recomputed from Exp by config, never read from the dictionary.
                    this.Level = CfgDataCollection.GetExpCfgData(true).GetLevel(this.Exp);
                }
                if (dict.ContainsKey("T")) {
                    // The integer is cast to the enum with no range check.
                    this.TeamTitle = (TeamTitleEnum) Convert.ToInt32(dict["T"]);
                }
                if (dict.ContainsKey("HV")) {
                    this.HonorValue = Convert.ToInt32(dict["HV"]);
                }
                if (dict.ContainsKey("VSPoint")) {
                    this.VSPoint = Convert.ToInt32(dict["VSPoint"]);
                }
                if (dict.ContainsKey("Reward")) {
                    this.Reward = Convert.ToInt32(dict["Reward"]);
                }
                if (dict.ContainsKey("Vip")) {
                    this.Vip = DataUtil.TryGetLong(dict, "Vip", 0L);
                }
                if (dict.ContainsKey("TeamEtc")) {
                    // "TeamEtc" holds JSON text, not a nested object. If it is not a JSON object,
                    // join time, plane and coat stay at their defaults.
                    Dictionary<string, object> dictionary = Json.Deserialize(dict["TeamEtc"].ToString()) as Dictionary<string, object>;
                    if (dictionary != null) {
                        this.JoinTeamTime = DataUtil.TryGetLong(dictionary, "jt", 0L);
                        this.FleetPlaneId = DataUtil.TryGetInt(dictionary, "fp", 0);
                        this.FleetCoatId = DataUtil.TryGetInt(dictionary, "fc", 0);
                    }
                }
                // The plane is replaced by the basic plane first, then the coat is checked against
                // the plane that was kept. For example, an unknown plane id 0 becomes the basic
                // plane with its default coat.
                if (!CfgDataCollection.GetPlaneEtcInfoCfgData(true).IsValidPlane(this.FleetPlaneId)) {
                    this.FleetPlaneId = CfgDataCollection.GetPlaneEtcInfoCfgData(true).GetBasicPlane();
                }
                if (!CfgDataCollection.GetCoatCfgData(true).IsSuitCoat(this.FleetPlaneId, this.FleetCoatId)) {
                    this.FleetCoatId = CfgDataCollection.GetCoatCfgData(true).GetDefaultCoat(this.FleetPlaneId);
                }
            }
            // Unlike the other members, the parsing above has already run before the bridge is
            // called, so a bridge here acts in addition to it.
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null) {
                bridge.__Gen_Delegate_Imp192(this, id, dict);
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

        public override string ToString() {
            DelegateBridge bridge = __Hotfix0_ToString;
            if (bridge != null) {
                return bridge.__Gen_Delegate_Imp59(this);
            }
            return string.Format("[TeamMember: id={0}, UserAlias={1}, UserAvatar={2}, Exp={3}, Level={4}, HonorValue={5}, TeamTitle={6}, Vip={7}, JoinTeamTime={8}, FleetPlaneId={9}, FleetCoatId={10}]", new object[] { this.id, this.UserAlias, this.UserAvatar, this.Exp, this.Level, this.HonorValue, this.TeamTitle, this.Vip, this.JoinTeamTime, this.FleetPlaneId, this.FleetCoatId });
        }

        /// <summary>
        /// Gives object's default formatting, bypassing the override above.
        /// </summary>
        private string __callBase_ToString() {
            return base.ToString();
        }
    }
}
