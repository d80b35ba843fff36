/*
 * Tracks capture-the-flag state for each camp: flags, their fixed bases, and Unity views that copy
 * their positions onto primitive GameObjects. A static manager sends every call to one active
 * context. The offline context owns the lists and runs the pickup, carry, return and scoring
 * rules. The online context only reads arrays held by a Photon.CFBController. Callers pick a mode
 * with StartOffline or StartOnline, sync the flag and base lists, call UpdateFlag repeatedly, and
 * finish with Clear. Views hold the same BattleFlag and BattleFlagBase objects the context
 * changes, so every position change shows on screen without further calls.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Dravinix
{
    [System.Serializable]
    public class BattleFlag
    {
        public Camp camp;
        public Vector3 position;
        /// <summary>
        /// Hash code of the unit carrying the flag while it is Moving; UpdateFlag finds the carrier
        /// by it and IsUnitCapturingFlag compares against it.
        /// </summary>
        public int hashCode;
        public BattleFlagStatus flagStatus;

        public BattleFlag(Camp camp, Vector3 position)
        {
            this.camp = camp;
            this.position = position;
        }

        public BattleFlag()
        {
        }
    }

    /// <summary>
    /// Fixed anchor for a camp: a flag that returns home is placed 50 units above this position,
    /// and a carrier scores within 30 units of its own camp's base.
    /// </summary>
    [System.Serializable]
    public class BattleFlagBase
    {
        public Camp camp;
        public Vector3 position;

        public BattleFlagBase(Camp camp, Vector3 position)
        {
            this.camp = camp;
            this.position = position;
        }

        public BattleFlagBase()
        {
        }
    }

    /// <summary>
    /// Copies the bound base's position onto this GameObject every frame and does nothing until
    /// BindFlagBase has been called.
    /// </summary>
    public class BattleFlagBaseView : MonoBehaviour
    {
        BattleFlagBase flagBase;

        public void BindFlagBase(BattleFlagBase flagBase)
        {
            this.flagBase = flagBase;
        }

        void Update()
        {
            if (flagBase != null) {
                transform.position = flagBase.position;
            }
        }
    }

    /// <summary>
    /// Positions the flag in LateUpdate, which runs after every Update in the frame, so a position
    /// set during that frame's Update phase is shown the same frame.
    /// </summary>
    public class BattleFlagView : MonoBehaviour {
        BattleFlag flag;

        public void BindFlag(BattleFlag flag)
        {
            this.flag = flag;
        }

        void LateUpdate()
        {
            if (flag != null) {
                transform.position = flag.position;
            }
        }
    }

    public class BattleFlagContext_Offline : IBattleFlagContext
    {
        List<BattleFlag> flagList;
        List<BattleFlagBase> flagBaseList;

        /// <summary>
        /// Squared radius for pickup, return and scoring, so distances compare without a square
        /// root. 30*30 = 900: a unit 20 along x and 20 along z from a flag (800) is in range, but
        /// one 22 and 22 away (968) is not.
        /// </summary>
        float NearFlagSqrDis;

        public BattleFlagContext_Offline()
        {
            flagList = new List<BattleFlag> ();
            flagBaseList = new List<BattleFlagBase> ();
            NearFlagSqrDis = 30f * 30f;
        }

        List<BattleFlag> FlagList {
            get { return flagList; }
        }

        List<BattleFlagBase> FlagBaseList {
            get { return flagBaseList; }
        }

        /// <summary>
        /// Keeps the given list itself, so the caller and this context share it, and Clear empties
        /// the caller's list too. Each flag gets a primitive: a sphere for BattleContext.PlayerCamp
        /// and a capsule for any other camp, scaled to 20 and bound to a BattleFlagView.
        /// </summary>
        public void SyncFlagList(List<BattleFlag> flagList)
        {
            this.flagList = flagList;
            foreach (var flag in flagList) {
                GameObject flagObj = GameObject.CreatePrimitive (flag.camp == BattleContext.PlayerCamp ? PrimitiveType.Sphere : PrimitiveType.Capsule);
                var flagView = flagObj.AddComponent<BattleFlagView> ();
                flagView.BindFlag (flag);
                flagObj.transform.localScale = new Vector3 (20, 20, 20);
            }
        }

        /// <summary>
        /// Same as SyncFlagList, using a cube for the player camp's base and a cylinder for the
        /// others, each bound to a BattleFlagBaseView.
        /// </summary>
        public void SyncFlagBaseList(List<BattleFlagBase> flagBaseList)
        {
            this.flagBaseList = flagBaseList;
            foreach (var flagBase in flagBaseList) {
                GameObject flagBaseObj = GameObject.CreatePrimitive (flagBase.camp == BattleContext.PlayerCamp ? PrimitiveType.Cube : PrimitiveType.Cylinder);
                var flagBaseView = flagBaseObj.AddComponent<BattleFlagBaseView> ();
                flagBaseView.BindFlagBase (flagBase);
                flagBaseObj.transform.localScale = new Vector3 (20, 20, 20);
            }
        }

        /// <summary>
        /// Linear scan that returns the first flag of the camp, or null when none matches.
        /// </summary>
        public BattleFlag GetBattleFlag(Camp camp)
        {
            foreach (var flag in flagList) {
                if (flag.camp == camp) {
                    return flag;
                }
            }
            return null;
        }

        public BattleFlagBase GetBattleFlagBase(Camp camp)
        {
            foreach (var flagBase in flagBaseList) {
                if (flagBase.camp == camp) {
                    return flagBase;
                }
            }
            return null;
        }

        public void Clear()
        {
            flagList.Clear ();
            flagBaseList.Clear ();
        }

        /// <summary>
        /// Moves each flag through its Idle, AtTheBase and Moving states once per call. A unit
        /// counts only if it is alive, an NPC only on the master client, and a player unit only if
        /// it is this client's own, so each client decides for the units it controls.
        /// GetBattleFlagBase(flag.camp) is used without a null check, so every flag's camp needs a
        /// base in the list.
        /// </summary>
        public void UpdateFlag()
        {
            for (int i = 0; i < flagList.Count; i++) {
                var flag = flagList [i];

                if (flag.flagStatus == BattleFlagStatus.Moving) {

                    // The carrier is found by hashCode; if it is gone or dead, the else branch
                    // drops the flag.
                    UnitManager unit = BattleContext.GetUnit (flag.hashCode);
                    if (unit != null && unit.IsAlive) {
                        var unitPositon = unit.Keeper.Root.position;
                        // The flag floats 15 units above the carrier's root.
                        flag.position = unitPositon + new Vector3 (0, 15, 0);

                        // These lookups use the carrier's own camp, not the flag's: a score needs
                        // the carrier within range of its own base while its own camp's flag sits
                        // AtTheBase.
                        var playerBase = GetBattleFlagBase (unit.Camp);
                        if (playerBase != null) {
                            if (Vector3.SqrMagnitude (playerBase.position - unitPositon) < NearFlagSqrDis) {
                                var enemyFlag = GetBattleFlag (unit.Camp);
                                if (enemyFlag != null) {
                                    if (enemyFlag.flagStatus == BattleFlagStatus.AtTheBase) {
                                        // The captured flag goes back to its own camp's base, 50
                                        // units up, and is AtTheBase again.
                                        flag.position = GetBattleFlagBase (flag.camp).position + Vector3.up * 50;
                                        flag.flagStatus = BattleFlagStatus.AtTheBase;
                                        TextManager.Inst.ShowCommandInfo (unit.Camp + " 完成一次得分!");
                                    }
                                }
                            }
                        }
                    } else {
                        // Position is left as it is, so the dropped flag stays 15 units above
                        // where the carrier was last seen.
                        flag.flagStatus = BattleFlagStatus.Idle;
                        TextManager.Inst.ShowCommandInfo (flag.camp + " 方旗帜散落战场!");
                    }
                } else if (flag.flagStatus == BattleFlagStatus.AtTheBase) {

                    // Only units of another camp can take a flag from its base, and each one in
                    // range is checked against the flag's current position.
                    var allUnits = BattleContext.GetAllUnits();
                    for (int j = 0; j < allUnits.Count; j++) {
                        var unit = allUnits [j];
                        if (!unit.IsAlive)
                            continue;

                        if (unit.Camp == flag.camp)
                            continue;

                        if (unit.UnitManType == UnitManType.Npc) {
                            if (false == BattleContext.IsMasterClient)
                                continue;
                        } else if (unit.IsMyself == false) {
                            continue;
                        }

                        if (Vector3.SqrMagnitude (unit.Keeper.Root.position - flag.position) < NearFlagSqrDis) {
                            flag.flagStatus = BattleFlagStatus.Moving;
                            flag.hashCode = unit.HashCode;
                            flag.position = unit.Keeper.Root.position;
                            TextManager.Inst.ShowCommandInfo (flag.camp + " 方旗帜被夺取!");
                        }
                    }
                } else if (flag.flagStatus == BattleFlagStatus.Idle) {

                    // Any camp can reach a dropped flag: a unit of the flag's own camp sends it
                    // back to base, and a unit of another camp picks it up.
                    var allUnits = BattleContext.GetAllUnits();
                    for (int j = 0; j < allUnits.Count; j++) {
                        var unit = allUnits [j];
                        if (!unit.IsAlive)
                            continue;

                        if (unit.UnitManType == UnitManType.Npc) {
                            if (false == BattleContext.IsMasterClient)
                                continue;
                        } else if (unit.IsMyself == false) {
                            continue;
                        }

                        if (Vector3.SqrMagnitude (unit.Keeper.Root.position - flag.position) < NearFlagSqrDis) {
                            if (unit.Camp == flag.camp) {
                                flag.flagStatus = BattleFlagStatus.AtTheBase;
                                flag.hashCode = unit.HashCode;
                                flag.position = GetBattleFlagBase (flag.camp).position + Vector3.up * 50;
                                TextManager.Inst.ShowCommandInfo (flag.camp + " 方旗帜回到基座!");
                            } else {
                                flag.flagStatus = BattleFlagStatus.Moving;
                                flag.hashCode = unit.HashCode;
                                flag.position = unit.Keeper.Root.position;
                                TextManager.Inst.ShowCommandInfo (flag.camp + " 方旗帜被敌人捡起!");
                            }
                            // Stops at the first unit in range, so that unit alone decides the
                            // flag's new state for this call.
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reads flags and bases straight from the controller's arrays; the sync methods and UpdateFlag
    /// do nothing here, so this context never changes flag state itself.
    /// </summary>
    public class BattleFlagContext_Online : IBattleFlagContext
    {
        Photon.CFBController cfbController;

        public BattleFlagContext_Online(Photon.CFBController cfbController)
        {
            this.cfbController = cfbController;
        }

        public void SyncFlagList(List<BattleFlag> flagList)
        {
        }

        public void SyncFlagBaseList(List<BattleFlagBase> flagBaseList)
        {
        }

        public BattleFlag GetBattleFlag(Camp camp)
        {
            for (int i = 0; i < cfbController.Flags.Length; i++) {
                if (cfbController.Flags [i].camp == camp) {
                    return cfbController.Flags [i];
                }
            }
            return null;
        }

        public BattleFlagBase GetBattleFlagBase(Camp camp)
        {
            for (int i = 0; i < cfbController.FlagBases.Length; i++) {
                if (cfbController.FlagBases [i].camp == camp) {
                    return cfbController.FlagBases [i];
                }
            }
            return null;
        }

        /// <summary>
        /// Drops the controller reference; the getters use it without a check, so they must not be
        /// called after Clear.
        /// </summary>
        public void Clear()
        {
            cfbController = null;
        }

        public void UpdateFlag()
        {
        }
    }

    /// <summary>
    /// Static entry point holding one active context. The Sync and Get methods use flagContext
    /// directly, so StartOffline or StartOnline must run first; Clear and UpdateFlag do nothing
    /// when no context is set.
    /// </summary>
    public class BattleFlagMgr
    {
        static IBattleFlagContext flagContext;

        public static void StartOffline()
        {
            flagContext = new BattleFlagContext_Offline ();
        }

        public static void StartOnline(Photon.CFBController cfbController)
        {
            flagContext = new BattleFlagContext_Online (cfbController);
        }

        public static void SyncFlagList(List<BattleFlag> flagList)
        {
            flagContext.SyncFlagList (flagList);
        }

        public static void SyncFlagBaseList(List<BattleFlagBase> flagBaseList)
        {
            flagContext.SyncFlagBaseList (flagBaseList);
        }
            
        public static BattleFlag GetBattleFlag(Camp camp)
        {
            return flagContext.GetBattleFlag (camp);
        }

        public static BattleFlagBase GetBattleFlagBase(Camp camp)
        {
            return flagContext.GetBattleFlagBase (camp);
        }

        /// <summary>
        /// Blue maps to Red, and every other camp maps to Blue.
        /// </summary>
        public static BattleFlag GetEnemyBattleFlag(Camp myCamp)
        {
            return GetBattleFlag (myCamp == Camp.Blue ? Camp.Red : Camp.Blue);
        }

        public static BattleFlagBase GetEnemyBattleFlagBase(Camp myCamp)
        {
            return GetBattleFlagBase (myCamp == Camp.Blue ? Camp.Red : Camp.Blue);
        }

        /// <summary>
        /// True only when the unit's enemy flag is Moving and records this unit's hash code as its
        /// carrier; a null unit gives false.
        /// </summary>
        public static bool IsUnitCapturingFlag(UnitManager unitManager)
        {
            if (unitManager == null)
                return false;

            var enemyFlag = BattleFlagMgr.GetEnemyBattleFlag (unitManager.Camp);
            if (enemyFlag != null && enemyFlag.flagStatus == BattleFlagStatus.Moving && enemyFlag.hashCode == unitManager.HashCode) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Clears the context before dropping it, which for the offline context also empties the
        /// lists that were synced in.
        /// </summary>
        public static void Clear()
        {
            if (flagContext != null) {
                flagContext.Clear ();
                flagContext = null;
            }
        }

        public static void UpdateFlag()
        {
            if (flagContext != null) {
                flagContext.UpdateFlag ();
            }
        }
    }
}
