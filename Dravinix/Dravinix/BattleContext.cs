/*
 * Holds the state of the current battle in static members shared by all callers: the mode, terrain
 * and mission values set from outside, and the registries of units, display records, missiles and
 * AI plane entities. Units enter through AddUnit and leave through RemoveUnit, but their display
 * record stays until Clear, so names of removed units can still be shown. The player helpers all
 * start from FindCurrentPlayerUnit, a linear scan for the unit flagged IsMyself. So each call
 * costs one pass over the units, and they fall back to null, Vector3.zero or Camp.Null when no
 * player unit exists. Clear leaves the mode, terrain and mission values as they are.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Dravinix
{
    /// <summary>
    /// What the current battle is (mode, terrain, mission) and who takes part: the units, the AI
    /// planes and the missiles in flight. Units register when they are built.
    /// </summary>
    public static class BattleContext
    {
        public static GameMode GameMode { get; set; }
        public static TerrainName TerrainName { get; set; }
        public static int MissionIndex { get; set; }
        public static LevelRaceType LevelRaceType { get; set; }
        public static UnitManager GlobalTarget { get; set; }

        private static readonly List<UnitManager> units = new List<UnitManager>();
        private static readonly Dictionary<int, BattleDisplayUnit> displayUnits = new Dictionary<int, BattleDisplayUnit>();
        private static readonly List<MissileTrace> missiles = new List<MissileTrace>();
        private static readonly List<AIPlaneEntity> aiPlaneEntities = new List<AIPlaneEntity>();
        private static BattleFlag[] captureFlags;

        public static bool IsOnlineMode
        {
            get { return GameModeHelper.IsOnlineMode(GameMode); }
        }

        public static bool IsPvpMode
        {
            get { return GameModeHelper.IsPVPMode(GameMode); }
        }

        public static bool IsTimeLimitMode
        {
            get { return GameModeHelper.IsTimeLimitMode(GameMode); }
        }

        /// <summary>
        /// Every plane for itself: no camps.
        /// </summary>
        public static bool IsMeleeMode
        {
            get { return GameModeHelper.IsNullCampMode(GameMode); }
        }

        /// <summary>
        /// An online battle goes on while the local player looks at a pause page.
        /// </summary>
        public static bool IgnorePauseMode
        {
            get { return IsOnlineMode; }
        }

        /// <summary>
        /// Offline the local game simulates every unit itself.
        /// </summary>
        public static bool IsMasterClient
        {
            get { return !IsOnlineMode || PhotonNetwork.isMasterClient; }
        }

        public static bool HasBattleFlag
        {
            // A flag array that is set but empty counts as no flags.
            get { return captureFlags != null && captureFlags.Length > 0; }
        }

        public static void SetCaptureFlag(BattleFlag[] flags)
        {
            captureFlags = flags;
        }

        public static UnitManager PlayerUnitManager
        {
            get { return FindCurrentPlayerUnit(); }
        }

        public static GameObject Player
        {
            get
            {
                var unit = FindCurrentPlayerUnit();
                if (unit == null)
                    return null;
                // A unit with a Keeper is represented by the keeper's root object rather than by
                // the unit's own game object.
                return unit.Keeper != null ? unit.Keeper.RootObj : unit.gameObject;
            }
        }

        public static Vector3 PlayerPosition
        {
            get
            {
                var player = Player;
                return player != null ? player.transform.position : Vector3.zero;
            }
        }

        public static Camp PlayerCamp
        {
            get
            {
                var unit = FindCurrentPlayerUnit();
                return unit != null ? unit.Camp : Camp.Null;
            }
        }

        public static UnitManager FindCurrentPlayerUnit()
        {
            for (int i = 0; i < units.Count; i++)
            {
                if (units[i] != null && units[i].IsMyself)
                    return units[i];
            }
            return null;
        }

        public static bool IsCurrentPlayer(int hashCode)
        {
            // Hash code 0 is rejected here and in GetUnit without any lookup.
            return hashCode != 0 && HashCodeMgr.IsPlayer(hashCode);
        }

        public static void AddUnit(UnitManager unit)
        {
            if (!units.Contains(unit))
                units.Add(unit);
            // A unit added again gets a fresh display record, replacing the earlier one under the
            // same hash code.
            displayUnits[unit.HashCode] = new BattleDisplayUnit(unit);
        }

        public static void RemoveUnit(UnitManager unit)
        {
            units.Remove(unit);
        }

        public static List<UnitManager> GetAllUnits()
        {
            // Entries that compare equal to null are purged before returning. The list returned is
            // the registry itself, so a caller that adds or removes units while iterating changes
            // the registry.
            units.RemoveAll(u => u == null);
            return units;
        }

        public static UnitManager GetUnit(int hashCode)
        {
            if (hashCode == 0)
                return null;
            for (int i = 0; i < units.Count; i++)
            {
                if (units[i] != null && units[i].HashCode == hashCode)
                    return units[i];
            }
            return null;
        }

        /// <summary>
        /// What the kill lines show of a unit, kept after the unit is gone.
        /// </summary>
        public static BattleDisplayUnit GetDisplayUnit(int hashCode)
        {
            BattleDisplayUnit unit;
            displayUnits.TryGetValue(hashCode, out unit);
            return unit;
        }

        public static string GetNickName(int hashCode)
        {
            var unit = GetDisplayUnit(hashCode);
            return unit != null ? unit.NickName : string.Empty;
        }

        public static bool IsPlayerTeamate(Camp camp)
        {
            // In melee mode nobody is a teammate. With no player unit, PlayerCamp is Camp.Null, so
            // then any unit whose camp is Camp.Null counts as a teammate.
            return !IsMeleeMode && camp == PlayerCamp;
        }

        /// <summary>
        /// Without camps every other unit is an enemy.
        /// </summary>
        public static bool IsEnemyCampCur(Camp camp, Camp other)
        {
            return IsMeleeMode || camp != other;
        }

        public static bool IsPlayerEnemyExist()
        {
            var player = FindCurrentPlayerUnit();
            foreach (var unit in GetAllUnits())
            {
                // The player unit itself is skipped. In melee mode every other living unit counts
                // as an enemy, because IsPlayerTeamate is then false.
                if (unit != player && unit.IsAlive && !IsPlayerTeamate(unit.Camp))
                    return true;
            }
            return false;
        }

        public static bool IsGroundUnit(UnitType unitType)
        {
            // Every unit type other than Plane counts as ground, so a newly added unit type is
            // ground unless it is handled here.
            return unitType != UnitType.Plane;
        }

        public static void AddMissile(MissileTrace missile)
        {
            // Missiles are deduplicated. AI plane entities below are not: a repeated Add leaves
            // two entries, and one Remove drops only the first.
            if (!missiles.Contains(missile))
                missiles.Add(missile);
        }

        public static void RemoveMissile(MissileTrace missile)
        {
            missiles.Remove(missile);
        }

        public static List<MissileTrace> GetMissileList()
        {
            // Returns the live registry, not a copy.
            return missiles;
        }

        public static List<AIPlaneEntity> AiPlaneEntityList
        {
            get { return aiPlaneEntities; }
        }

        public static void AddAiPlaneEntity(AIPlaneEntity entity)
        {
            aiPlaneEntities.Add(entity);
        }

        public static void RemoveAiPlaneEntity(AIPlaneEntity entity)
        {
            aiPlaneEntities.Remove(entity);
        }

        /// <summary>
        /// Forgets the last battle's units, missiles and flags.
        /// </summary>
        public static void Clear()
        {
            units.Clear();
            displayUnits.Clear();
            missiles.Clear();
            aiPlaneEntities.Clear();
            // Dropping the flags makes HasBattleFlag false until SetCaptureFlag is called again.
            captureFlags = null;
            GlobalTarget = null;
        }
    }
}
