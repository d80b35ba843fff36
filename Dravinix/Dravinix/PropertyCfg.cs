/*
 * Turns configuration tables and a player's or AI unit's modifiers into runtime property objects
 * for planes, missiles, cannons, decoys and ground or warship batteries. For player planes, each
 * stat comes from one Get method that takes a base value from the plane's parameter row and mixes
 * in equipment, technology, coat and per-plane offset bonuses, some as percentage rates and some
 * as flat additions. Premium flags then raise a few results, and missile lock range gets a
 * game-mode pass. NPC planes instead read an AI attribute table and add extra rates chosen by
 * which range the aiID falls in. Everything is static and keeps no state; the only outside state
 * read is CfgDataCollection, ProfileMgr and BattleContext.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using GameFramework;
using DG.Tweening;
using XLua;

namespace Dravinix
{
    /// <summary>
    /// Contain all parameter configure logic.
    /// </summary>
    public static class PropertyCfg
    {
        #region Plane
        /// <summary>
        /// 飞机基础参数
        /// </summary>
        public static PlaneProperty ConfigPlaneProperty(int planeId,
            int coatId,
            EquipmentAttrWrapper eaWrapper,
            TechnologyParaWrapper tpWrapper,
            CoatAttrWrapper coatAttrWrapper,
            PremiumSnapshot premiumSnapshot,
            //--cfg--
            PlaneParameterCfgData planeParameterCfgData,
            PlaneCommonAttrCfgData commonAttr,
            EquipmentAttrCfgData equipmentAttrCfgData,
            PremiumCfgData premiumCfgData
        )
        {
            var ret = new PlaneProperty();
            // The plane row is fetched once and passed to every getter below, so all stats come
            // from the same row. GetPlaneParameter must return a non-null row, because the getters
            // call its methods directly.
            var planePara = planeParameterCfgData.GetPlaneParameter(planeId);

            ret.Id = planeId;
            ret.CoatId = coatId;

            // Agility is stored as the plane's rotation speed.
            ret.RotateSpeed = GetAgility(planeId, planePara, tpWrapper, eaWrapper, coatAttrWrapper, commonAttr, equipmentAttrCfgData);
            ret.HP = GetHP(planeId, planePara, tpWrapper, eaWrapper, coatAttrWrapper, commonAttr, equipmentAttrCfgData);
            ret.NormalSpeed = GetSpeed(planeId, planePara, tpWrapper, eaWrapper, coatAttrWrapper, commonAttr, equipmentAttrCfgData);
            // MaxSpeed is a fixed multiple of the finished NormalSpeed. For example, NormalSpeed
            // 100 with MaxSpeedParam 1.5 gives 150.
            ret.MaxSpeed = ret.NormalSpeed * commonAttr.MaxSpeedParam;
            // MinSpeed falls as NormalSpeed rises because of the division, so NormalSpeed must be
            // set first. For example, Param1 20, Param2 1000 and NormalSpeed 100 give 20 + 10 =
            // 30. A NormalSpeed of 0 gives float infinity here, not an exception.
            ret.MinSpeed = commonAttr.MinSpeedParam1 + commonAttr.MinSpeedParam2 / ret.NormalSpeed;
            ret.EnergyAddPerSec = GetEnergyAddPerSec(planeId, planePara, tpWrapper, eaWrapper, coatAttrWrapper, commonAttr, equipmentAttrCfgData);

            // The armor premium adds the row's Affect as a flat amount on top of whatever a new
            // PlaneProperty holds for ArmorRecoverPerSec. If no premium row is configured, nothing
            // is added and no error is raised.
            if (premiumSnapshot.armor /* 飞机生命恢复 */)
            {
                var premiumData = premiumCfgData.GetPremium(PremiumType.Armor);
                if (premiumData != null)
                {
                    ret.ArmorRecoverPerSec += premiumData.Affect;
                }
            }

            // Damage reduction and the DFM values below come only from the plane row and
            // technology, plus equipment and coat where their getters include them.
            ret.DamageReduce = GetDamageReduce(planeId, planePara, tpWrapper, eaWrapper, coatAttrWrapper, commonAttr, equipmentAttrCfgData);
            ret.DFMFollowTime = GetDFMFollowTime(planeId, planePara, tpWrapper, eaWrapper, coatAttrWrapper, commonAttr, equipmentAttrCfgData);
            // The DFM follow angle is copied straight from common config and gets no plane,
            // technology or equipment modifier.
            ret.DFMFollowAngle = commonAttr.DfmTraceAnglePerSecond;
            ret.DFMMissileAngleAdd = GetDFMMissileAngleAdd(planeId, planePara, tpWrapper, eaWrapper, coatAttrWrapper, commonAttr, equipmentAttrCfgData);

            // MaxEnergy and the motion consumption coefficient use different formulas; see
            // GetEnergy and GetMotionConsumeReduce.
            ret.MaxEnergy = GetEnergy(planeId, planePara, tpWrapper, eaWrapper, coatAttrWrapper, commonAttr, equipmentAttrCfgData);
            ret.MotionConsumeReduce = GetMotionConsumeReduce(planeId, planePara, tpWrapper, eaWrapper, coatAttrWrapper, commonAttr, equipmentAttrCfgData);

            //干扰属性
            ret.AntiInterference = GetAntiInterference(planeId, planePara, tpWrapper, eaWrapper, coatAttrWrapper, commonAttr, equipmentAttrCfgData);
            ret.InterferLockDistance = GetInterferLockDistance(planeId, planePara, tpWrapper, eaWrapper, coatAttrWrapper, commonAttr, equipmentAttrCfgData);
            ret.InterferMissileAngle = GetInterferMissileAngle(planeId, planePara, tpWrapper, eaWrapper, coatAttrWrapper, commonAttr, equipmentAttrCfgData);
            ret.InterferLockSpeed = GetInterferLockSpeed(planeId, planePara, tpWrapper, eaWrapper, coatAttrWrapper, commonAttr, equipmentAttrCfgData);

            return ret;
        }

        /// <summary>
        /// HP is the combined armor attribute, scaled by 1 plus the equipment and technology rates,
        /// and then the coat value is added as a flat amount after the scaling. For example, base
        /// 1000, equipment 0.1, technology 0.05 and coat 50 give 1000 × 1.15 + 50 = 1200. A null
        /// tpWrapper counts as 0, but eaWrapper and coatAttrWrapper are dereferenced, so they must
        /// not be null.
        /// </summary>
        public static float GetHP(int planeId, PlaneParameter planePara, TechnologyParaWrapper tpWrapper, EquipmentAttrWrapper eaWrapper, CoatAttrWrapper coatAttrWrapper, PlaneCommonAttrCfgData commonAttr, EquipmentAttrCfgData equipmentAttrCfgData)
        {
            return planePara.GetCombineAttr(ParameterType.armor, commonAttr) * (1 + eaWrapper.GetEquipmentAttrValue(planeId, ParameterType.armor, equipmentAttrCfgData) + (tpWrapper == null ? 0.0f : tpWrapper.GetAttrOrDefault(ParameterType.armor))) + coatAttrWrapper.GetAttrOrDefault(ParameterType.armor);
        }
        
        /// <summary>
        /// Unlike HP, the coat value is part of the rate sum here, together with technology,
        /// equipment and the plane offset. For example, base 0.2 with rates summing to 0.25 gives
        /// 0.25.
        /// </summary>
        public static float GetDamageReduce(int planeId, PlaneParameter planePara, TechnologyParaWrapper tpWrapper, EquipmentAttrWrapper eaWrapper, CoatAttrWrapper coatAttrWrapper, PlaneCommonAttrCfgData commonAttr, EquipmentAttrCfgData equipmentAttrCfgData)
        {
            return planePara.GetBasicAttr(ParameterType.reducedDamage, commonAttr) * (1 + (tpWrapper == null ? 0.0f : tpWrapper.GetAttrOrDefault(ParameterType.reducedDamage)) + eaWrapper.GetEquipmentAttrValue(planeId, ParameterType.reducedDamage, equipmentAttrCfgData) + planePara.GetOffsetAttrOrDefault(ParameterType.reducedDamage) + coatAttrWrapper.GetAttrOrDefault(ParameterType.reducedDamage));
        }

        /// <summary>
        /// This is a sum of technology, equipment and coat bonuses only. planePara and commonAttr
        /// are accepted but not read by this formula.
        /// </summary>
        public static float GetInterferLockDistance(int planeId, PlaneParameter planePara, TechnologyParaWrapper tpWrapper, EquipmentAttrWrapper eaWrapper, CoatAttrWrapper coatAttrWrapper, PlaneCommonAttrCfgData commonAttr, EquipmentAttrCfgData equipmentAttrCfgData)
        {
            return (tpWrapper == null ? 0.0f : tpWrapper.GetAttrOrDefault(ParameterType.o_missileLockRange)) + eaWrapper.GetEquipmentAttrValue(planeId, ParameterType.o_missileLockRange, equipmentAttrCfgData) + coatAttrWrapper.GetAttrOrDefault(ParameterType.o_missileLockRange);
        }

        /// <summary>
        /// This has the same additive shape as GetInterferLockDistance, but for the missile trace
        /// angle key.
        /// </summary>
        public static float GetInterferMissileAngle(int planeId, PlaneParameter planePara, TechnologyParaWrapper tpWrapper, EquipmentAttrWrapper eaWrapper, CoatAttrWrapper coatAttrWrapper, PlaneCommonAttrCfgData commonAttr, EquipmentAttrCfgData equipmentAttrCfgData)
        {
            return (tpWrapper == null ? 0.0f : tpWrapper.GetAttrOrDefault(ParameterType.o_missileTraceAngle)) + eaWrapper.GetEquipmentAttrValue(planeId, ParameterType.o_missileTraceAngle, equipmentAttrCfgData) + coatAttrWrapper.GetAttrOrDefault(ParameterType.o_missileTraceAngle);
        }

        /// <summary>
        /// Only equipment and coat contribute. tpWrapper is not consulted, so technology has no
        /// effect on this value.
        /// </summary>
        public static float GetInterferLockSpeed(int planeId, PlaneParameter planePara, TechnologyParaWrapper tpWrapper, EquipmentAttrWrapper eaWrapper, CoatAttrWrapper coatAttrWrapper, PlaneCommonAttrCfgData commonAttr, EquipmentAttrCfgData equipmentAttrCfgData)
        {
            return eaWrapper.GetEquipmentAttrValue(planeId, ParameterType.o_missileLockSpeed, equipmentAttrCfgData) + coatAttrWrapper.GetAttrOrDefault(ParameterType.o_missileLockSpeed);
        }

        /// <summary>
        /// Only technology and coat contribute. Equipment is not consulted.
        /// </summary>
        public static float GetAntiInterference(int planeId, PlaneParameter planePara, TechnologyParaWrapper tpWrapper, EquipmentAttrWrapper eaWrapper, CoatAttrWrapper coatAttrWrapper, PlaneCommonAttrCfgData commonAttr, EquipmentAttrCfgData equipmentAttrCfgData)
        {
            return (tpWrapper == null ? 0.0f : tpWrapper.GetAttrOrDefault(ParameterType.o_DZGR)) + coatAttrWrapper.GetAttrOrDefault(ParameterType.o_DZGR);
        }

        /// <summary>
        /// Agility is purely additive, and technology is ignored. For example, combined 50,
        /// equipment 5 and coat 2 give 57.
        /// </summary>
        public static float GetAgility(int planeId, PlaneParameter planePara, TechnologyParaWrapper tpWrapper, EquipmentAttrWrapper eaWrapper, CoatAttrWrapper coatAttrWrapper, PlaneCommonAttrCfgData commonAttr, EquipmentAttrCfgData equipmentAttrCfgData)
        {
            return planePara.GetCombineAttr(ParameterType.agility, commonAttr) + eaWrapper.GetEquipmentAttrValue(planeId, ParameterType.agility, equipmentAttrCfgData) + coatAttrWrapper.GetAttrOrDefault(ParameterType.agility);
        }

        /// <summary>
        /// 飞机速度
        /// </summary>
        public static float GetSpeed(int planeId, PlaneParameter planePara, TechnologyParaWrapper tpWrapper, EquipmentAttrWrapper eaWrapper, CoatAttrWrapper coatAttrWrapper, PlaneCommonAttrCfgData commonAttr, EquipmentAttrCfgData equipmentAttrCfgData)
        {
            // Speed is the basic planeSpeed scaled by 1 plus four rates: equipment, offset,
            // technology and coat. For example, 200 × (1 + 0.1 + 0.05 + 0 + 0.05) = 240.
            return planePara.GetBasicAttr(ParameterType.planeSpeed, commonAttr) * (1 + eaWrapper.GetEquipmentAttrValue(planeId, ParameterType.planeSpeed, equipmentAttrCfgData) + planePara.GetOffsetAttrOrDefault(ParameterType.planeSpeed) + (tpWrapper == null ? 0.0f : tpWrapper.GetAttrOrDefault(ParameterType.planeSpeed)) + coatAttrWrapper.GetAttrOrDefault(ParameterType.planeSpeed));
        }

        /// <summary>
        /// 总能量
        /// </summary>
        public static float GetEnergy(int planeId, PlaneParameter planePara, TechnologyParaWrapper tpWrapper, EquipmentAttrWrapper eaWrapper, CoatAttrWrapper coatAttrWrapper, PlaneCommonAttrCfgData commonAttr, EquipmentAttrCfgData equipmentAttrCfgData)
        {
            // Only technology and the plane offset scale the base energy. Equipment and coat are
            // added flat afterwards. For example, 100 × (1 + 0.1 + 0) + 20 + 5 = 135.
            return planePara.GetBasicAttr(ParameterType.totalEnergy, commonAttr) * (1 + (tpWrapper == null ? 0.0f : tpWrapper.GetAttrOrDefault(ParameterType.totalEnergy)) + planePara.GetOffsetAttrOrDefault(ParameterType.totalEnergy)) + eaWrapper.GetEquipmentAttrValue(planeId, ParameterType.totalEnergy, equipmentAttrCfgData) + coatAttrWrapper.GetAttrOrDefault(ParameterType.totalEnergy);
        }

        public static float GetEnergyAddPerSec(int planeId, PlaneParameter planePara, TechnologyParaWrapper tpWrapper, EquipmentAttrWrapper eaWrapper, CoatAttrWrapper coatAttrWrapper, PlaneCommonAttrCfgData commonAttr, EquipmentAttrCfgData equipmentAttrCfgData)
        {
            // Regeneration scales by equipment, offset and coat rates. tpWrapper is accepted but
            // technology is not part of this formula.
            return planePara.GetBasicAttr(ParameterType.energyRegeneration, commonAttr) * (1.0f + eaWrapper.GetEquipmentAttrValue(planeId, ParameterType.energyRegeneration, equipmentAttrCfgData) + planePara.GetOffsetAttrOrDefault(ParameterType.energyRegeneration) + coatAttrWrapper.GetAttrOrDefault(ParameterType.energyRegeneration));
        }

        /// <summary>
        /// 飞行消耗系数
        /// </summary>
        public static float GetMotionConsumeReduce(int planeId, PlaneParameter planePara, TechnologyParaWrapper tpWrapper, EquipmentAttrWrapper eaWrapper, CoatAttrWrapper coatAttrWrapper, PlaneCommonAttrCfgData commonAttr, EquipmentAttrCfgData equipmentAttrCfgData)
        {
            // The consumption coefficient is additive, basic plus technology plus coat. Equipment
            // and offset are not used.
            return planePara.GetBasicAttr(ParameterType.motionConsumption, commonAttr) + (tpWrapper == null ? 0.0f : tpWrapper.GetAttrOrDefault(ParameterType.motionConsumption)) + coatAttrWrapper.GetAttrOrDefault(ParameterType.motionConsumption);
        }

        /// <summary>
        /// 干扰机最大跟踪时间
        /// </summary>
        public static float GetDFMFollowTime(int planeId, PlaneParameter planePara, TechnologyParaWrapper tpWrapper, EquipmentAttrWrapper eaWrapper, CoatAttrWrapper coatAttrWrapper, PlaneCommonAttrCfgData commonAttr, EquipmentAttrCfgData equipmentAttrCfgData)
        {
            // The basic trace time is scaled by 1 plus the plane offset and the technology rate.
            // Equipment and coat do not affect it.
            return planePara.GetBasicAttr(ParameterType.dfmMaxTraceTime, commonAttr) * (1 + planePara.GetOffsetAttrOrDefault(ParameterType.dfmMaxTraceTime) + (tpWrapper == null ? 0.0f : tpWrapper.GetAttrOrDefault(ParameterType.dfmMaxTraceTime)));
        }

        public static float GetDFMMissileAngleAdd(int planeId, PlaneParameter planePara, TechnologyParaWrapper tpWrapper, EquipmentAttrWrapper eaWrapper, CoatAttrWrapper coatAttrWrapper, PlaneCommonAttrCfgData commonAttr, EquipmentAttrCfgData equipmentAttrCfgData)
        {
            // The base comes from common config rather than the plane row, so without technology
            // every plane gets the same value. For example, 10 × (1 + 0.2) = 12.
            return commonAttr.DfmMissileAngleAdd * (1 + (tpWrapper == null ? 0.0f : tpWrapper.GetAttrOrDefault(ParameterType.dfmMissileTraceAngle)));
        }

        /// <summary>
        /// 诱饵。科技不会增强效果
        /// </summary>
        public static DecoyProperty ConfigDecoyPropery(int planeId,
            int weaponId,
            //--cfg--
            WeaponAttrCfgData weaponAttrCfgData,
            WeaponProfile weaponProfile
            )
        {
            // Decoy values come only from the weapon row and the profile amount. planeId is
            // accepted but not read.
            var ret = new DecoyProperty();
            var weaponAttr = weaponAttrCfgData.GetWeaponAttr(weaponId);

            // Count is the player's owned amount for this weapon id. Cooldown, sustain and effect
            // are read unmodified from the weapon row, which must exist.
            ret.Count = weaponProfile.GetAmount(weaponId);
            ret.ColdTime = weaponAttr.GetAttrValueOrDefault(ParameterType.decoyCoolingdown);
            ret.Sustain = weaponAttr.GetAttrValueOrDefault(ParameterType.decoySustain);
            ret.Effect = weaponAttr.GetAttrValueOrDefault(ParameterType.decoyEffect);
            ret.Id = weaponId;

            return ret;
        }
        #endregion

        #region misssile

        /// <summary>
        /// 飞机导弹参数
        /// </summary>
        public static MissileProperty ConfigMissileProperty(int planeId,
            int weaponId,
            TechnologyParaWrapper tpWrapper,
            CoatAttrWrapper coatAttrWrapper,
            PremiumSnapshot premiumSnapshot,
            //--cfg--
            WeaponAttrCfgData weaponAttrCfgData,
            PlaneParameterCfgData planeParameterCfgData,
            PlaneCommonAttrCfgData planeCommonAttrCfgData,
            PremiumCfgData premiumCfgData,
            MissileColliderSizeCfgData missileColliderSizeCfgData,
            WeaponProfile weaponProfile,
            GameMode gameMode
        )
        {
            var ret = new MissileProperty();

            var weaponAttr = weaponAttrCfgData.GetWeaponAttr(weaponId);
            var planePara = planeParameterCfgData.GetPlaneParameter(planeId);

            // Only Missile and MissileGr are mapped. Any other weapon type leaves TargetType at
            // the value a new MissileProperty starts with.
            switch (weaponAttr.WType)
            {
                case WeaponType.Missile:
                    ret.TargetType = TargetType.Air;
                    break;
                case WeaponType.MissileGr:
                    ret.TargetType = TargetType.Ground;
                    break;
            }

            ret.Id = weaponAttr.Id;
            // Damage is computed first so that the premium below scales the full result, including
            // the coat's flat bonus.
            ret.Damage = GetMissileDamage(planePara, weaponAttr, tpWrapper, coatAttrWrapper, planeCommonAttrCfgData);
            // The attack premium multiplies damage by 1 + Affect. For example, 100 with Affect 0.2
            // gives 120. If no premium row is configured, the damage is unchanged.
            if (premiumSnapshot.attack /* 飞机攻击力 */)
            {
                var premiumData = premiumCfgData.GetPremium(PremiumType.Attack);
                if (premiumData != null)
                {
                    ret.Damage += ret.Damage * premiumData.Affect;
                }
            }
            ret.TraceAbility = GetTraceAbility(planePara, weaponAttr, tpWrapper, coatAttrWrapper, planeCommonAttrCfgData);
            // A weapon without a positive lock range of its own falls back to the common
            // MissileLockRange. This includes a stored 0 and any negative value.
            var lockRange = weaponAttr.GetAttrValueOrDefault(ParameterType.missileLockRange);
            if (lockRange <= 0)
            {
                lockRange = planeCommonAttrCfgData.MissileLockRange;
            }
            // Plane offset, technology and coat scaling happen before the game-mode adjustment.
            // The order matters because the adjustment can multiply and can also add a flat
            // amount.
            ret.LockDistance = GetMissileLockDistance(lockRange, planePara, weaponAttr, tpWrapper, coatAttrWrapper, planeCommonAttrCfgData);
            // isNpc is false, so the online-mode scale may apply to player weapons.
            ret.LockDistance = ModifyMissileLockDisByGameMode(weaponId, ret.LockDistance, gameMode, planeCommonAttrCfgData, false);

            ret.MissileBurnDamage = weaponAttr.GetAttrValueOrDefault(ParameterType.missileBurnDamage);
            // Lock time is the reciprocal of lock speed. For example, speed 2 gives 0.5, and a
            // speed of 0 gives float infinity.
            ret.LockTime = 1.0f / GetMissileLockSpd(planePara, weaponAttr, tpWrapper, coatAttrWrapper, planeCommonAttrCfgData);
            // The reload getter's result is treated as a rate and inverted here. For example, 0.25
            // gives a ReloadTime of 4.
            ret.ReloadTime = 1.0f / GetMissileReloadSpd(planePara, weaponAttr, tpWrapper, coatAttrWrapper, planeCommonAttrCfgData);
            ret.X2DamageProbability = GetCriticalStrike(planePara, weaponAttr, tpWrapper, coatAttrWrapper, planeCommonAttrCfgData);
            ret.Speed = weaponAttr.GetAttrValueOrDefault(ParameterType.missileSpeed);
            ret.SpeedUp = weaponAttr.GetAttrValueOrDefault(ParameterType.missileSpeedUp);
            // Collider size depends only on the game mode, not on the weapon.
            ret.ColliderSize = missileColliderSizeCfgData.GetColliderSize(gameMode);
            // Player missiles get a fixed lifetime of 7. NPC and battery missiles elsewhere in
            // this class use 8.
            ret.LiveTime = 7.0f;
            ret.Count = weaponProfile.GetAmount(weaponId);
            // MaxRotateAngle comes from a separate lookup by weapon id and is independent of
            // TraceAbility.
            ret.MaxRotateAngle = weaponAttrCfgData.GetMissileMaxTraceAngle(weaponId);
            return ret;
        }

        public static float GetMissileDamage(PlaneParameter planePara, WeaponAttr weaponAttr, TechnologyParaWrapper tpWrapper, CoatAttrWrapper coatAttrWrapper, PlaneCommonAttrCfgData planeCommonAttrCfgData)
        {
            // Here the plane offset is a flat amount added to the weapon's damage before
            // technology scaling, and coat is added last. For example, (80 + 20) × 1.1 + 5 = 115.
            return (weaponAttr.GetAttrValueOrDefault(ParameterType.missileDamage) + planePara.GetOffsetAttrOrDefault(ParameterType.missileDamage)) * (1 + (tpWrapper == null ? 0.0f : tpWrapper.GetAttrOrDefault(ParameterType.missileDamage))) + coatAttrWrapper.GetAttrOrDefault(ParameterType.missileDamage);
        }

        /// <summary>
        /// 导弹冷却时间
        /// </summary>
        public static float GetMissileReloadSpd(PlaneParameter planePara, WeaponAttr weaponAttr, TechnologyParaWrapper tpWrapper, CoatAttrWrapper coatAttrWrapper, PlaneCommonAttrCfgData planeCommonAttrCfgData)
        {
            // The basic reload value is scaled by 1 plus the technology, offset and coat rates.
            // weaponAttr is not read.
            return planePara.GetBasicAttr(ParameterType.reloadMissileTime, planeCommonAttrCfgData) * (1.0f + (tpWrapper == null ? 0.0f : tpWrapper.GetAttrOrDefault(ParameterType.reloadMissileTime)) + planePara.GetOffsetAttrOrDefault(ParameterType.reloadMissileTime) + coatAttrWrapper.GetAttrOrDefault(ParameterType.reloadMissileTime));
        }

        /// <summary>
        /// 导弹锁定速度
        /// </summary>
        public static float GetMissileLockSpd(PlaneParameter planePara, WeaponAttr weaponAttr, TechnologyParaWrapper tpWrapper, CoatAttrWrapper coatAttrWrapper, PlaneCommonAttrCfgData planeCommonAttrCfgData)
        {
            // This follows the same rate pattern as the reload getter, applied to the plane's
            // basic lock speed.
            return planePara.GetBasicAttr(ParameterType.missileLockSpeed, planeCommonAttrCfgData) * (1 + (tpWrapper == null ? 0.0f : tpWrapper.GetAttrOrDefault(ParameterType.missileLockSpeed)) + planePara.GetOffsetAttrOrDefault(ParameterType.missileLockSpeed) + coatAttrWrapper.GetAttrOrDefault(ParameterType.missileLockSpeed));
        }

        /// <summary>
        /// lockDis comes from the caller, usually the weapon's range or the common fallback. It is
        /// scaled by the offset, technology and coat rates. For example, 1000 × (1 + 0.1 + 0.05 +
        /// 0) = 1150.
        /// </summary>
        public static float GetMissileLockDistance(float lockDis, PlaneParameter planePara, WeaponAttr weaponAttr, TechnologyParaWrapper tpWrapper, CoatAttrWrapper coatAttrWrapper, PlaneCommonAttrCfgData planeCommonAttrCfgData)
        {
            return lockDis * (1 + planePara.GetOffsetAttrOrDefault(ParameterType.missileLockRange) + (tpWrapper == null ? 0.0f : tpWrapper.GetAttrOrDefault(ParameterType.missileLockRange)) + coatAttrWrapper.GetAttrOrDefault(ParameterType.missileLockRange));
        }

        /// <summary>
        /// 导弹追踪能力（其实是角度）
        /// </summary>
        public static float GetTraceAbility(PlaneParameter planePara, WeaponAttr weaponAttr, TechnologyParaWrapper tpWrapper, CoatAttrWrapper coatAttrWrapper, PlaneCommonAttrCfgData planeCommonAttrCfgData)
        {
            // The base comes from the weapon row, not the plane row, and the plane offset,
            // technology and coat scale it as rates.
            return weaponAttr.GetAttrValueOrDefault(ParameterType.missileTraceAngle) * (1 + planePara.GetOffsetAttrOrDefault(ParameterType.missileTraceAngle) + (tpWrapper == null ? 0.0f : tpWrapper.GetAttrOrDefault(ParameterType.missileTraceAngle)) + coatAttrWrapper.GetAttrOrDefault(ParameterType.missileTraceAngle));
        }

        /// <summary>
        /// 暴击率
        /// </summary>
        public static float GetCriticalStrike(PlaneParameter planePara, WeaponAttr weaponAttr, TechnologyParaWrapper tpWrapper, CoatAttrWrapper coatAttrWrapper, PlaneCommonAttrCfgData planeCommonAttrCfgData)
        {
            // Critical chance is a plain sum of the basic value, offset, technology and coat. For
            // example, 0.05 + 0.02 + 0.03 + 0 = 0.1.
            return planePara.GetBasicAttr(ParameterType.criticalStrike, planeCommonAttrCfgData) + planePara.GetOffsetAttrOrDefault(ParameterType.criticalStrike) + (tpWrapper == null ? 0.0f : tpWrapper.GetAttrOrDefault(ParameterType.criticalStrike)) + coatAttrWrapper.GetAttrOrDefault(ParameterType.criticalStrike);
        }
        #endregion

        #region cannon
        /// <summary>
        /// 飞机机炮参数
        /// </summary>
        public static CannonProperty ConfigCannonProperty(int planeId,
            int weaponId,
            TechnologyParaWrapper tpWrapper,
            CoatAttrWrapper coatAttrWrapper,
            PremiumSnapshot premiumSnapshot,
            //--cfg--
            WeaponAttrCfgData weaponAttrCfgData,
            PlaneParameterCfgData planeParameterCfgData,
            PlaneCommonAttrCfgData planeCommonAttrCfgData,
            PremiumCfgData premiumCfgData,
            WeaponProfile weaponProfile
        )
        {
            var ret = new CannonProperty();

            var weaponAttr = weaponAttrCfgData.GetWeaponAttr(weaponId);
            var planePara = planeParameterCfgData.GetPlaneParameter(planeId);

            // As with missiles, the attack premium scales the finished damage, including the
            // coat's flat bonus.
            ret.Damage = GetCannonDamage(planePara, weaponAttr, tpWrapper, coatAttrWrapper, planeCommonAttrCfgData);
            if (premiumSnapshot.attack /* 飞机攻击力 */)
            {
                var premiumData = premiumCfgData.GetPremium(PremiumType.Attack);
                if (premiumData != null)
                {
                    ret.Damage += ret.Damage * premiumData.Affect;
                }
            }
            // The precision value is stored as the bullet collider size.
            ret.ColliderSize = GetCannonPrecision(planePara, weaponAttr, tpWrapper, coatAttrWrapper, planeCommonAttrCfgData);
            ret.HotTime = GetHotTime(planePara, weaponAttr, tpWrapper, coatAttrWrapper, planeCommonAttrCfgData);
            ret.CannonPierceDamage = weaponAttr.GetAttrValueOrDefault(ParameterType.cannonPierceDamage);
            // This can go negative because the cooling getter subtracts its reduction rates from
            // 1.
            ret.ColdTime = GetCannonCoolingTime(planePara, weaponAttr, tpWrapper, coatAttrWrapper, planeCommonAttrCfgData);
            // The value is clamped at zero. For example, base 2 with reductions 0.6 + 0.3 + 0.2
            // gives 2 × (−0.1) = −0.2, which becomes 0.
            if (ret.ColdTime < 0.0f)
            {
                ret.ColdTime = 0.0f;
            }
            ret.Distance = GetCannonDistance(planePara, weaponAttr, tpWrapper, coatAttrWrapper, planeCommonAttrCfgData);
            ret.Speed = GetCannonSpeed(planePara, weaponAttr, tpWrapper, coatAttrWrapper, planeCommonAttrCfgData);

            ret.Id = weaponAttr.Id;
            ret.Count = weaponProfile.GetAmount(weaponId);
            // The shot interval is the reciprocal of the common cannon frequency. For example,
            // frequency 10 gives 0.1.
            ret.SparkInterval = 1.0f / planeCommonAttrCfgData.CannonFrequency;

            return ret;
        }

        /// <summary>
        /// 机炮伤害
        /// </summary>
        public static float GetCannonDamage(PlaneParameter planePara, WeaponAttr weaponAttr, TechnologyParaWrapper tpWrapper, CoatAttrWrapper coatAttrWrapper, PlaneCommonAttrCfgData planeCommonAttrCfgData)
        {
            // The plane offset and the weapon's base damage are summed, then scaled by technology,
            // and coat is added flat. For example, (5 + 45) × 1.2 + 3 = 63.
            return (planePara.GetOffsetAttrOrDefault(ParameterType.cannonDamage) + weaponAttr.GetAttrValueOrDefault(ParameterType.cannonDamage)) * (1 + (tpWrapper == null ? 0.0f : tpWrapper.GetAttrOrDefault(ParameterType.cannonDamage))) + coatAttrWrapper.GetAttrOrDefault(ParameterType.cannonDamage);
        }

        /// <summary>
        /// 机炮精度
        /// </summary>
        public static float GetCannonPrecision(PlaneParameter planePara, WeaponAttr weaponAttr, TechnologyParaWrapper tpWrapper, CoatAttrWrapper coatAttrWrapper, PlaneCommonAttrCfgData planeCommonAttrCfgData)
        {
            // Precision is scaled by the offset and coat rates. Technology is not part of it.
            return weaponAttr.GetAttrValueOrDefault(ParameterType.cannonPrecision) * (1.0f + planePara.GetOffsetAttrOrDefault(ParameterType.cannonPrecision) + coatAttrWrapper.GetAttrOrDefault(ParameterType.cannonPrecision));
        }

        /// <summary>
        /// 机炮过热阈值时间
        /// </summary>
        public static float GetHotTime(PlaneParameter planePara, WeaponAttr weaponAttr, TechnologyParaWrapper tpWrapper, CoatAttrWrapper coatAttrWrapper, PlaneCommonAttrCfgData planeCommonAttrCfgData)
        {
            // This has the same shape as precision, applied to the overheat threshold.
            return weaponAttr.GetAttrValueOrDefault(ParameterType.cannonOverheatThreshold) * (1.0f + planePara.GetOffsetAttrOrDefault(ParameterType.cannonOverheatThreshold) + coatAttrWrapper.GetAttrOrDefault(ParameterType.cannonOverheatThreshold));
        }

        /// <summary>
        /// 机炮基本距离
        /// </summary>
        public static float GetCannonDistance(PlaneParameter planePara, WeaponAttr weaponAttr, TechnologyParaWrapper tpWrapper, CoatAttrWrapper coatAttrWrapper, PlaneCommonAttrCfgData planeCommonAttrCfgData)
        {
            // Range comes from the plane row, not the weapon, and is scaled by technology and
            // offset only.
            return planePara.GetBasicAttr(ParameterType.cannonRange, planeCommonAttrCfgData) * (1 + (tpWrapper == null ? 0.0f : tpWrapper.GetAttrOrDefault(ParameterType.cannonRange)) + planePara.GetOffsetAttrOrDefault(ParameterType.cannonRange));
        }

        /// <summary>
        /// 机炮冷却时间
        /// </summary>
        public static float GetCannonCoolingTime(PlaneParameter planePara, WeaponAttr weaponAttr, TechnologyParaWrapper tpWrapper, CoatAttrWrapper coatAttrWrapper, PlaneCommonAttrCfgData planeCommonAttrCfgData)
        {
            // Here the three rates are subtracted from 1, so higher bonuses shorten the time. For
            // example, 3 × (1 − 0.1 − 0.1 − 0) = 2.4. The sum can exceed 1, which
            // ConfigCannonProperty clamps at 0.
            return planePara.GetBasicAttr(ParameterType.cannonCoolingTime, planeCommonAttrCfgData) * (1 - (tpWrapper == null ? 0.0f : tpWrapper.GetAttrOrDefault(ParameterType.cannonCoolingTime)) - planePara.GetOffsetAttrOrDefault(ParameterType.cannonCoolingTime) - coatAttrWrapper.GetAttrOrDefault(ParameterType.cannonCoolingTime));
        }

        /// <summary>
        /// 机炮子弹速度
        /// </summary>
        public static float GetCannonSpeed(PlaneParameter planePara, WeaponAttr weaponAttr, TechnologyParaWrapper tpWrapper, CoatAttrWrapper coatAttrWrapper, PlaneCommonAttrCfgData planeCommonAttrCfgData)
        {
            // Bullet speed is the weapon's value scaled only by the technology rate.
            return weaponAttr.GetAttrValueOrDefault(ParameterType.cannonSpeed) * (1 + (tpWrapper == null ? 0.0f : tpWrapper.GetAttrOrDefault(ParameterType.cannonSpeed)));
        }
        #endregion

        /// <summary>
        /// 玩家模式的导弹锁定距离根据游戏速度进行系数修正(修改锁定距离时，遍历MissileProperty.LockDistance 可以找到所有修改点)
        /// </summary>
        private static float ModifyMissileLockDisByGameMode(int weaponId, float sourceDis, GameMode gameMode, PlaneCommonAttrCfgData planeCommonAttrCfgData, bool isNpc)
        {
            // At most one branch can match for a given weaponId: the first needs an id below 30
            // and the second an id above 30. An id of exactly 30 gets neither.
            float ret = sourceDis;
            //只修改战机的导弹，不修改拦截弹
            if (!isNpc && weaponId < 30 && GameModeHelper.IsOnlineMode(gameMode))
            {
                // The online scale is multiplicative. For example, 1000 × 0.8 = 800. It is skipped
                // for NPC callers.
                ret *= planeCommonAttrCfgData.PvpMissileLockDisScale;
            }
            //防守作战导弹锁定距离加成
            if (weaponId > 30 && GameModeHelper.IsBaseDefenseBattle(gameMode))
            {
                // The base-defense bonus is a flat addition and does not check isNpc, so it can
                // apply to NPC missiles too.
                ret += planeCommonAttrCfgData.BDBGrRangeAdd;
            }

            return ret;
        }


        /// <summary>
        /// 基地防守参数-基于基础地面作战设施id的参数配置
        /// </summary>
        public static void ConfigBuilding(int aiID, out UnitProperty unitProperty, BaseGuardBattleUnitAttrCfgData baseGuardBattleUnitAttrCfgData)
        {
            // Only Id and HP are filled. The indexer throws KeyNotFoundException if the armor key
            // is missing for this aiID.
            unitProperty = new UnitProperty();
            unitProperty.Id = aiID;

            Dictionary<ParameterType, float> paraDic = baseGuardBattleUnitAttrCfgData.GetAttrDic(aiID);
            unitProperty.HP = paraDic[ParameterType.armor];
        }

        /// <summary>
        /// 基地防守参数-基于aiId的参数配置
        /// </summary>
        public static void ConfigCannonBattery(int aiID, out UnitProperty unitProperty, out CannonProperty cannonProperty, BaseGuardBattleUnitAttrCfgData baseGuardBattleUnitAttrCfgData)
        {
            unitProperty = new UnitProperty();
            cannonProperty = new CannonProperty();

            // Every key read below must be present in this aiID's dictionary, or the indexer
            // throws.
            Dictionary<ParameterType, float> paraDic = baseGuardBattleUnitAttrCfgData.GetAttrDic(aiID);
            unitProperty.Id = aiID;
            unitProperty.HP = paraDic[ParameterType.armor];

            cannonProperty.Damage = paraDic[ParameterType.cannonDamage];
            cannonProperty.Distance = paraDic[ParameterType.cannonRange];
            // The interval is the reciprocal of the configured frequency. For example, 4 gives
            // 0.25.
            cannonProperty.SparkInterval = 1.0f / paraDic[ParameterType.cannonFrequency];
            cannonProperty.ColdTime = paraDic[ParameterType.cannonCoolingTime];
            cannonProperty.HotTime = paraDic[ParameterType.cannonOverheatThreshold];
            cannonProperty.ColliderSize = paraDic[ParameterType.cannonPrecision];
            // Id and Speed are the same fixed values for every aiID. They are not read from the
            // dictionary.
            cannonProperty.Id = 21;
            cannonProperty.Speed = 800.0f;
        }

        /// <summary>
        /// 基地防守参数-基于aiId的参数配置
        /// </summary>
        public static void ConfigMissileBattery(int aiID, out UnitProperty unitProperty, out MissileProperty missileProperty, BaseGuardBattleUnitAttrCfgData baseGuardBattleUnitAttrCfgData, PlaneCommonAttrCfgData planeCommonAttrCfgData)
        {
            unitProperty = new UnitProperty();
            missileProperty = new MissileProperty();

            Dictionary<ParameterType, float> paraDic = baseGuardBattleUnitAttrCfgData.GetAttrDic(aiID);
            unitProperty.Id = aiID;
            unitProperty.HP = paraDic[ParameterType.armor];

            // Per-unit values come from the dictionary, while speed and lock speed come from
            // common plane config shared by all batteries.
            missileProperty.Damage = paraDic[ParameterType.missileDamage];
            missileProperty.TraceAbility = paraDic[ParameterType.missileTraceAngle];
            missileProperty.ReloadTime = paraDic[ParameterType.reloadMissileTime];
            missileProperty.Speed = planeCommonAttrCfgData.MissileSpeed;
            // Lock time is the reciprocal of the common lock speed, as for player missiles.
            missileProperty.LockTime = 1.0f / planeCommonAttrCfgData.MissileLockSpeed;
            missileProperty.LockDistance = paraDic[ParameterType.missileLockRange];
            missileProperty.MaxRotateAngle = paraDic[ParameterType.maxTraceAngle];
            // Id, lifetime and collider size are fixed for every aiID.
            missileProperty.Id = 11;
            missileProperty.LiveTime = 8.0f;
            missileProperty.ColliderSize = 10.0f;
        }

        /// <summary>
        /// 联赛守摊战军舰炮轴，基于unitLevel
        /// </summary>
        public static void ConfigWarshipCannonBattery(int unitLevel,
            out UnitProperty unitProperty,
            out CannonProperty cannonProperty)
        {
            unitProperty = new UnitProperty();
            cannonProperty = new CannonProperty();

            // Battery data comes from the global CfgDataCollection rather than a parameter, so
            // that collection must be loaded before this is called.
            CannonBatteryData cannonBatteryData = CfgDataCollection.GetLabWeaponAttrCfgData().GetCannonBattery(unitLevel);

            unitProperty.HP = cannonBatteryData.Hp;

            cannonProperty.Damage = cannonBatteryData.Damage;
            cannonProperty.Distance = cannonBatteryData.Range;
            cannonProperty.Speed = CfgDataCollection.GetAppCfgData().CannonBatteryBulletSpeed;
            cannonProperty.ColliderSize = 20;
            cannonProperty.Id = cannonBatteryData.CannonId;
            // The firing interval is the reciprocal of the battery's frequency.
            cannonProperty.SparkInterval = 1.0f / cannonBatteryData.Frequency;
            // The cooldown is the midpoint of the interval range. For example, MinInterval 2 and
            // MaxInterval 4 give 3.
            cannonProperty.ColdTime = (cannonBatteryData.MinInterval + cannonBatteryData.MaxInterval) * 0.5f;
            // Duration becomes the overheat threshold time.
            cannonProperty.HotTime = cannonBatteryData.Duration;
        }

        /// <summary>
        /// 联赛守摊战军舰弹轴，基于unitLevel
        /// </summary>
        public static void ConfigWarshipMissileBattery(int unitLevel,
            out UnitProperty unitProperty,
            out MissileProperty missileProperty,
            MissileColliderSizeCfgData missileColliderSizeCfgData,
            PlaneCommonAttrCfgData planeCommonAttrCfgData,
            WeaponAttrCfgData weaponAttrCfgData,
            GameMode gameMode)
        {
            unitProperty = new UnitProperty();
            missileProperty = new MissileProperty();

            // As with the cannon battery, the row comes from the global configuration collection,
            // looked up by unitLevel.
            MissileBatteryData missileBatteryData = CfgDataCollection.GetLabWeaponAttrCfgData().GetMissileBattery(unitLevel);

            unitProperty.HP = missileBatteryData.Hp;

            missileProperty.Damage = missileBatteryData.Damage;
            missileProperty.TraceAbility = missileBatteryData.TraceAngle;
            // Reload time is the midpoint of the battery's interval range. For example, 1 and 5
            // give 3.
            missileProperty.ReloadTime = (missileBatteryData.MinInterval + missileBatteryData.MaxInterval) * 0.5f;
            missileProperty.LiveTime = 8.0f;
            // The collider size follows the game mode, like player missiles.
            missileProperty.ColliderSize = missileColliderSizeCfgData.GetColliderSize(gameMode);
            missileProperty.Speed = planeCommonAttrCfgData.MissileSpeed;
            missileProperty.LockTime = 1.0f / planeCommonAttrCfgData.MissileLockSpeed;

            int missileId = missileBatteryData.MissileId;
            missileProperty.TraceAbility = missileBatteryData.TraceAngle;
            missileProperty.LockDistance = missileBatteryData.Range;
            missileProperty.Damage = missileBatteryData.Damage;
            missileProperty.Id = missileId;
            // The max rotate angle is looked up with the battery's own missile id, so that id must
            // exist in the weapon table.
            missileProperty.MaxRotateAngle = weaponAttrCfgData.GetMissileMaxTraceAngle(missileId);
        }

        /// <summary>
        /// NPC角色
        /// PlaneProperty
        /// </summary>		
        public static PlaneProperty ConfigNpcPlane_PlaneProperty(int aiID,
            int planeId,
            //--cfg--
            AIPlaneAttrCfgData aiPlaneAttrCfgData,
            PlaneParameterCfgData planeParameterCfgData, // 防御型飞机依赖该数据
            GameMode gameMode
            )
        {
            // The AI row supplies all base values, and the three extra rates below stay 0 unless a
            // branch sets them.
            var ret = new PlaneProperty();
            var aiPlaneAttr = aiPlaneAttrCfgData.GetAIPlaneAttr(aiID);
            float rotateSpeed_extraRate = 0.0f;
            float hp_extraRate = 0.0f;
            float normalSpeed_extraRate = 0.0f;

            // Ordinary NPCs are checked first and level-race NPCs second. Any other aiID, such as
            // a boss, gets no extra rates.
            if (IsOrdinaryNpcPlane(aiID))
            {
                var planePara = planeParameterCfgData.GetPlaneParameter(planeId);
                // The plane's nature picks which stat grows with the last two digits of aiID.
                // Natures other than Blance and Defense add nothing.
                if (planePara.Nature == PlaneNature.Blance)
                {
                    // For example, aiID 11205 gives 5 × 0.02 = 0.1, so RotateSpeed is 10% higher.
                    rotateSpeed_extraRate = 0.02f * (aiID % 100);
                }
                else if (planePara.Nature == PlaneNature.Defense)
                {
                    // For example, aiID 11210 gives 10 × 0.05 = 0.5, so HP is 1.5 times the base.
                    hp_extraRate = 0.05f * (aiID % 100);
                }
            }
            else if (IsLevelRaceNpcPlane(aiID))
            {
                // Level-race rates come from the global weekly profile for the current
                // BattleContext.LevelRaceType. The result therefore depends on state set outside
                // this class.
                var aiDiff = ProfileMgr.WeekInfoProfile.GetAiDifficult(gameMode, BattleContext.LevelRaceType);
                rotateSpeed_extraRate = aiDiff.GetAttrValueOrDefault(ParameterType.agility);
                hp_extraRate = aiDiff.GetAttrValueOrDefault(ParameterType.armor);
                normalSpeed_extraRate = aiDiff.GetAttrValueOrDefault(ParameterType.planeSpeed);
            }

            ret.Id = planeId;
            // Each base attribute is multiplied by 1 plus its extra rate.
            ret.RotateSpeed = aiPlaneAttr.GetAttrValueOrDefault(ParameterType.agility) * (1.0f + rotateSpeed_extraRate);
            ret.HP = aiPlaneAttr.GetAttrValueOrDefault(ParameterType.armor) * (1.0f + hp_extraRate);
            ret.NormalSpeed = aiPlaneAttr.GetAttrValueOrDefault(ParameterType.planeSpeed) * (1.0f + normalSpeed_extraRate);
            // The speed range uses fixed factors of 2.0 and 0.6 instead of the common config used
            // for players. For example, NormalSpeed 100 gives 200 and 60.
            ret.MaxSpeed = ret.NormalSpeed * 2.0f;
            ret.MinSpeed = ret.NormalSpeed * 0.6f;
            ret.CoatId = aiPlaneAttr.CoatID;

            return ret;
        }


        /// <summary>
        /// NPC角色
        /// CannonProperty
        /// </summary>
        public static CannonProperty ConfigNpcPlane_CannonProperty(int aiID,
            int planeId,
            AIPlaneAttrCfgData aiPlaneAttrCfgData,
            PlaneParameterCfgData planeParameterCfgData,
            //--cfg--
            PlaneCommonAttrCfgData planeCommonAttrCfgData,
            GameMode gameMode
            )
        {
            var ret = new CannonProperty();
            var aiPlaneAttr = aiPlaneAttrCfgData.GetAIPlaneAttr(aiID);

            // Unlike the plane rates, this extra value is a flat amount added to damage.
            float cannonDamge_extra = 0.0f;

            if (IsOrdinaryNpcPlane(aiID))
            {
                var planePara = planeParameterCfgData.GetPlaneParameter(planeId);
                if (planePara.Nature == PlaneNature.Attack)
                {
                    // Attack-nature NPCs gain 0.1 damage per unit of aiID's last two digits. For
                    // example, aiID 11207 gains 0.7.
                    cannonDamge_extra = 0.1f * (aiID % 100);
                }
            }
            else if (IsLevelRaceNpcPlane(aiID))
            {
                var aiDiff = ProfileMgr.WeekInfoProfile.GetAiDifficult(gameMode, BattleContext.LevelRaceType);
                // The base damage times the difficulty rate is added, so the final value is base ×
                // (1 + rate). For example, 50 with rate 0.2 gives 60.
                cannonDamge_extra = aiPlaneAttr.GetAttrValueOrDefault(ParameterType.cannonDamage) * aiDiff.GetAttrValueOrDefault(ParameterType.cannonDamage);
            }

            // Only these six fields are set. ColdTime and SparkInterval keep the values a new
            // CannonProperty starts with.
            ret.Id = aiPlaneAttr.CannonID;
            // Range comes from common config, not from the AI row.
            ret.Distance = planeCommonAttrCfgData.CannonRange;
            ret.Speed = aiPlaneAttr.GetAttrValueOrDefault(ParameterType.cannonSpeed);
            ret.ColliderSize = aiPlaneAttr.GetAttrValueOrDefault(ParameterType.cannonPrecision);
            ret.HotTime = aiPlaneAttr.GetAttrValueOrDefault(ParameterType.cannonOverheatThreshold);
            ret.Damage = aiPlaneAttr.GetAttrValueOrDefault(ParameterType.cannonDamage) + cannonDamge_extra;
            return ret;
        }

        /// <summary>
        /// NPC角色
        /// MissileProperty
        /// </summary>
        public static MissileProperty ConfigNpcPlane_MissileProperty(int aiID,
            int planeId,
            bool isMissileGr,
            WeaponAttrCfgData weaponAttrCfgData,
            AIPlaneAttrCfgData aiPlaneAttrCfgData,
            //--cfg--
            MissileColliderSizeCfgData missileColliderSizeCfgData,
            PlaneParameterCfgData planeParameterCfgData,
            PlaneCommonAttrCfgData planeCommonAttrCfgData,
            GameMode gameMode
        )
        {
            var aiPlaneAttr = aiPlaneAttrCfgData.GetAIPlaneAttr(aiID);
            var ret = new MissileProperty();

            // Damage uses a flat extra amount, while trace uses a rate that is applied later.
            float missileDamage_extra = 0.0f;
            float missileTrace_extra = 0.0f;
            if (IsOrdinaryNpcPlane(aiID))
            {
                var planePara = planeParameterCfgData.GetPlaneParameter(planeId);
                if (planePara.Nature == PlaneNature.Attack)
                {
                    // For example, aiID 11204 with Attack nature adds 4 × 0.75 = 3 damage.
                    missileDamage_extra = 0.75f * (aiID % 100);
                }
            }
            else if (IsLevelRaceNpcPlane(aiID))
            {
                var aiDiff = ProfileMgr.WeekInfoProfile.GetAiDifficult(gameMode, BattleContext.LevelRaceType);
                // Damage again ends up as base × (1 + rate). The trace rate is kept for the
                // TraceAbility line below.
                missileDamage_extra = aiPlaneAttr.GetAttrValueOrDefault(ParameterType.missileDamage) * aiDiff.GetAttrValueOrDefault(ParameterType.missileDamage);
                missileTrace_extra = aiDiff.GetAttrValueOrDefault(ParameterType.missileTraceAngle);
            }

            // The flag chooses between the AI row's ground missile id and its air missile id. The
            // chosen id drives the lookups below.
            if (isMissileGr)
            {
                ret.Id = aiPlaneAttr.MissileGrID;
            }
            else
            {
                ret.Id = aiPlaneAttr.MissileID;
            }

            ret.Speed = aiPlaneAttr.GetAttrValueOrDefault(ParameterType.missileSpeed);
            var weaponId = (int)ret.Id;
            ret.LiveTime = 8.0f;
            ret.ColliderSize = missileColliderSizeCfgData.GetColliderSize(gameMode);
            // The max rotate angle is looked up with the chosen id, so both ids in the AI row must
            // exist in the weapon table.
            ret.MaxRotateAngle = weaponAttrCfgData.GetMissileMaxTraceAngle(weaponId);
            ret.LockTime = 1.0f / planeCommonAttrCfgData.MissileLockSpeed;

            ret.LockDistance = aiPlaneAttr.GetAttrValueOrDefault(ParameterType.missileLockRange);
            // isNpc is true, so the online scale is skipped and only the base-defense addition can
            // apply.
            ret.LockDistance = ModifyMissileLockDisByGameMode(weaponId, ret.LockDistance, gameMode, planeCommonAttrCfgData, true);

            // For example, a trace angle of 30 with a rate of 0.1 gives 33.
            ret.TraceAbility = aiPlaneAttr.GetAttrValueOrDefault(ParameterType.missileTraceAngle) * (1 + missileTrace_extra);
            ret.Damage = aiPlaneAttr.GetAttrValueOrDefault(ParameterType.missileDamage) + missileDamage_extra;
            return ret;
        }

        /// <summary>
        /// NPC角色
        /// DecoyProperty
        /// </summary>
        public static DecoyProperty ConfigNpcPlane_DecoyProperty(int aiID,
            AIPlaneAttrCfgData aiPlaneAttrCfgData,
            WeaponAttrCfgData weaponAttrCfgData
            )
        {
            var ret = new DecoyProperty();
            var aiPlaneAttr = aiPlaneAttrCfgData.GetAIPlaneAttr(aiID);
            // A missing AI row falls back to decoy id 41 instead of failing. The weapon row for
            // the resulting id must exist.
            var decoyid = aiPlaneAttr == null ? 41 : aiPlaneAttr.DecoyID;
            var weaponAttr = weaponAttrCfgData.GetWeaponAttr(decoyid);

            // NPC decoys start with a count of 0, unlike the player version, which reads the
            // profile amount.
            ret.Count = 0;
            ret.ColdTime = weaponAttr.GetAttrValueOrDefault(ParameterType.decoyCoolingdown);
            ret.Sustain = weaponAttr.GetAttrValueOrDefault(ParameterType.decoySustain);
            ret.Effect = weaponAttr.GetAttrValueOrDefault(ParameterType.decoyEffect);
            ret.Id = decoyid;

            return ret;
        }

        public static bool IsOrdinaryNpcPlane(int aiId)
        {
            // Removing the last two digits gives the base. For example, 11250 gives 11200 and is
            // ordinary, while 11300 is not. Every id whose base is 11200 or lower counts.
            int baseId = aiId - aiId % 100;
            return baseId <= 11200;
        }

        public static bool IsLevelRaceNpcPlane(int aiId)
        {
            // This drops the last three digits instead. For example, 13456 gives 13000 and 14999
            // gives 14000, so both match.
            int baseId = aiId - aiId % 1000;
            return baseId == 13000 || baseId == 14000;
        }

        public static bool IsBossNpcPlane(int aiId)
        {
            // This matches ids from 11300 to 11499, which lie outside the ordinary range above.
            int baseId = aiId - aiId % 100;
            return baseId == 11300 || baseId == 11400;
        }

        public static bool IsAntiWarshipEnemy(int aiId)
        {
            int baseId = aiId - aiId % 100;
            // This matches ids from 15900 to 15999 only.
            return baseId == 15900;
        }

        public static bool NeedFlameTraceStateNpc(int aiId)
        {
            // It tests the same two bases as IsBossNpcPlane, so the two methods return the same
            // result for every aiId.
            int baseId = aiId - aiId % 100;
            return baseId == 11300 || baseId == 11400;
        }
    }
}
