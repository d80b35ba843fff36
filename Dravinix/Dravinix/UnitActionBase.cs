/*
 * Base unit behaviour that holds obscured HP and life count, decides whether the unit is alive,
 * and reports damage and destruction through Messenger broadcasts. InitUnitAction must run first,
 * because it sets the UnitManager and Keeper that IsAlive, ApplyDamage and DestroyUnit read.
 * ApplyDamage records the attacker, which DestroyUnit later reports.
 */
using DG.Tweening;
using ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;

namespace Dravinix
{
    public abstract partial class UnitActionBase : MonoBehaviour
    {
        #region Public Properties

        public ObscuredInt LifeCount;

        public bool IsAlive
        {
            get
            {
                if ((float)HP > 0)
                {
                    // With no keeper, the component's own GameObject decides; positive HP with an
                    // inactive root still counts as dead.
                    var rootObj = Keeper == null ? gameObject : Keeper.RootObj;
                    return rootObj != null && rootObj.activeInHierarchy;
                }

                return false;
            }
        }

        public ObscuredFloat HP;

        [ShowInInspector]
        public float ReviveLeftTime
        {
            get
            {
                // Every read subtracts the unscaled frame delta, so reading twice in one frame
                // counts down twice.
                _reviveLeftTime -= Time.unscaledDeltaTime;
                return _reviveLeftTime;
            }
            set
            {
                _reviveLeftTime = value;
            }
        }

        public UnitManager UnitManager { get; private set; }

        public float GetHpProgress()
        {
            var progress = Mathf.Clamp((float)HP / UnitProperty.HP, 0, 1);
            // Keeps a sliver visible while alive: HP 5 of 1000 gives 0.005, returned as 0.01.
            if (progress <= 0.01f && HP > 0)
                return 0.01f;
            return progress;
        }

        public UnitProperty UnitProperty { get; protected set; }

        [ShowInInspector]
        public int LastAttackHashCode { get; set; }

        protected UnitHierarchyKeeper Keeper;

        private float _reviveLeftTime = 0;

        #endregion Public Properties

        #region Public Methods

        public virtual void InitUnitAction(UnitManager unitManager, Dictionary<byte, object> parameters)
        {
            UnitManager = unitManager;
            Keeper = unitManager.Keeper;
            UpdateUnitData(parameters);
        }

        public float OriginalHp
        {
            get
            {
                return UnitProperty.HP;
            }
        }

        public virtual void DestroyUnit()
        {
            // Reports the attacker last stored by ApplyDamage, with ApplyResult sent before
            // ApplyResultFinished and UnitDestroy.
            Messenger<int, int>.Broadcast("ApplyResult", LastAttackHashCode, UnitManager.HashCode);
            Messenger<int, int>.Broadcast("ApplyResultFinished", LastAttackHashCode, UnitManager.HashCode);
            Messenger<UnitManager>.Broadcast("UnitDestroy", UnitManager);
        }

        public virtual void ApplyDamage(int attackerHashCode, float damage, DamageSource damageSource, out float damageReduce)
        {
            damageReduce = 0;

            // Hits on a unit at zero HP are ignored, leaving damageReduce at 0.
            if ((float)HP <= 0)
                return;

            if (UnitManager.IsMyself)
            {
                #region HPLost 统计下玩家所受到的伤害信息

                if (!BattleContext.IsOnlineMode)
                {
                    BattleStatus_Offline bs = BattleStatusMgr.BattleStatus as BattleStatus_Offline;
                    if (bs != null)
                    {
                        float totalHp = HP.ToFloat();

                        // Counts only HP actually removed: 30 damage against 20 HP adds 20.
                        bs.totalLostHp += damage < totalHp ? damage : totalHp;
                    }
                }

                //更新生命
                if (damageSource == DamageSource.Missile)
                    Messenger<ObscuredFloat, float>.Broadcast("UpdateArmorIngame", (ObscuredFloat)HP, damage);

                #endregion HPLost 统计下玩家所受到的伤害信息
            }

            // Not clamped, so 30 damage on 20 HP leaves -10.
            HP = (ObscuredFloat)((float)HP - damage);

            LastAttackHashCode = attackerHashCode;
            Messenger<int, int>.Broadcast("ApplyDamage", UnitManager.HashCode, attackerHashCode);
        }

        #endregion Public Methods
    }
}
