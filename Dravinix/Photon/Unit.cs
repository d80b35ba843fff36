/*
 * Hands out actor numbers for virtual units from a counter shared by all callers, and defines
 * Unit, the base component that holds a unit's identity (actor number, hash code, camp, type) and
 * its battle statistics. Unit.Init must run before a unit's identity is read. IsMirror combines
 * the actor number with the local client's role to decide whether this client simulates the unit
 * or only mirrors it.
 */
using System.Collections.Generic;
using Photon;
using UnityEngine;

/// <summary>
/// Hands out actor numbers above MinActorNr for virtual units; numbers up to MinActorNr belong to
/// real players.
/// </summary>
public static class UnitActorNrMgr
{
    public const int OfflineLocalPlayerActorNr = 1;
    public const int NullActorNr = -1;

    //500及以下为真实玩家
    public const int MinActorNr = 500;
    public const int MaxViewIds = 10000;
    
    /// <summary>
    /// Holds the number handed out last, not the next one; GetActorNr increments it before
    /// returning.
    /// </summary>
    private static int _lastUsedActorNr;

    static UnitActorNrMgr()
    {
        _lastUsedActorNr = MinActorNr;
    }

    public static int GetActorNr()
    {
        // The first number handed out after a reset is MinActorNr + 1, which IsVirtual counts as
        // virtual.
        return ++_lastUsedActorNr;
    }

    public static bool IsVirtual(int actorNr)
    {
        return actorNr > MinActorNr;
    }

    /// <summary>
    /// After a reset the counter restarts at MinActorNr + 1, so numbers handed out before it can be
    /// handed out again.
    /// </summary>
    public static void Reset()
    {
        _lastUsedActorNr = MinActorNr;
    }
}

namespace Photon
{
    using Dravinix;
    public abstract class Unit : MonoBehaviour
    {
        /// <summary>
        /// Starts empty, while ActorProperties stays null unless Init is given a dictionary.
        /// </summary>
        public Dictionary<byte, object> UnitData = new Dictionary<byte, object>();

        public Dictionary<byte, object> ActorProperties;
        [InspectorReadOnly]
        public int ActorNr;
        [InspectorReadOnly]
        public int HashCode;
        
        [ShowInInspector]
        public Camp Camp;
        public UnitType UnitType;

        private int _coreDataSequence;

        /// <summary>
        /// Uses the same threshold as UnitActorNrMgr.IsVirtual: 500 counts as a real player, 501 as
        /// virtual.
        /// </summary>
        public static bool IsVirtual(int actorNr)
        {
            return actorNr > UnitActorNrMgr.MinActorNr;
        }

        /// <summary>
        /// Sets the identity fields and renames the GameObject as "type_actorNr(camp)(hashCode)",
        /// so the name shows these values in the scene hierarchy.
        /// </summary>
        public void Init(int actorNr, int hashCode, Camp camp, UnitType unitType,
            Dictionary<byte, object> actorProperties = null)
        {
            ActorNr = actorNr;
            HashCode = hashCode;
            UnitType = unitType;
            Camp = camp;

            ActorProperties = actorProperties;

            gameObject.name = string.Format("{0}_{1}({2})({3})", unitType, actorNr, camp, hashCode);
        }


        public UnitBridge Bridge { get; protected set; }
        #region PhotonPlayer

        [ShowInInspector]
        public int PhotonPlayerId
        {
            // Returns the local client's player ID, not the ID of this unit's owner, so every Unit
            // on one client reports the same value.
            get
            {
                return PhotonNetwork.player.ID;
            }
        }
        
    #endregion

        #region GameView

        [ShowInInspector]
        public bool IsAlive
        {
            // HP of exactly zero counts as dead, as does any negative HP.
            get { return HP > 0f; }
        }

        [ShowInInspector]
        public float HP { get; private set; }

        [ShowInInspector]
        public float TotalHP { get; private set; }

        [ShowInInspector]
        public float TotalDamage { get; private set; }

        public float HPProgress
        {
            // If TotalHP is zero, the division gives infinity or NaN, so this cannot be relied on
            // before TotalHP is set.
            get { return Mathf.Clamp01(HP / TotalHP); }
        }

        [ShowInInspector]
        public bool IsMaster
        {
            // Reports the local client's role, so every Unit on one client reports the same value.
            get { return PhotonNetwork.isMasterClient; }
        }

        public Dictionary<byte, int> KillsCount { get; private set; }

        [ShowInInspector]
        public int KillCount
        {
            // Sums the kills of every unit type; a null KillsCount gives 0.
            get
            {
                var count = 0;
                if (KillsCount != null)
                {
                    foreach (var i in KillsCount.Values)
                    {
                        count += i;
                    }
                }

                return count;
            }
        }

        public int KillPlaneCount
        {
            get
            {
                var count = 0;
                if (KillsCount != null)
                {
                    foreach (var i in KillsCount)
                    {
                        // KillsCount is keyed by UnitType cast to byte, so each type has at most
                        // one entry and the loop can stop at the first match.
                        if (i.Key == (byte) UnitType.Plane)
                        {
                            count += i.Value;
                            break;
                        }
                    }
                }

                return count;
            }
        }

        public int KillBuildingCount
        {
            // Reads only the Building entry, in the same way KillPlaneCount reads the Plane entry.
            get
            {
                var count = 0;
                if (KillsCount != null)
                {
                    foreach (var i in KillsCount)
                    {
                        if (i.Key == (byte) UnitType.Building)
                        {
                            count += i.Value;
                            break;
                        }
                    }
                }

                return count;
            }
        }

        [ShowInInspector]
        public int AssistCount { get; private set; }

        [ShowInInspector]
        public int DieCount { get; private set; }

        [ShowInInspector]
        public int DieTime { get; private set; }

        [ShowInInspector]
        public Coord Coord { get; private set; }

        [ShowInInspector]
        public int LifeCount { get; private set; }

        [ShowInInspector]
        public int TotalLifeCount { get; private set; }

        #endregion

        #region Mirror/Local
        
        [ShowInInspector]
        public bool IsMyself
        {
            get { return HashCodeMgr.IsPlayer(HashCode); }
        }

        /// <summary>
        /// Virtual units are simulated by the master client and mirrored everywhere else; real
        /// players are simulated only by the owning client.
        /// </summary>
        public bool IsMirror
        {
            // For example, on the master client a virtual unit 501 is simulated locally (false),
            // while on other clients it is mirrored (true); a real player is mirrored whenever it
            // is not this client's player, whichever client is master.
            get
            {
                if (IsVirtual(ActorNr))
                {
                    return !PhotonNetwork.isMasterClient;
                }
                
                return !IsMyself;
            }
        }
        
        protected bool NeedCreateObj
        {
            // Always true, whatever the unit's type or owner.
            get { return true; }
        }
        
        #endregion
    }
}
