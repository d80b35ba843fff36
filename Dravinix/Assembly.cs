/*
 * Builds the combat stats of a player plane from static tables. AssemblyPlane wraps the equipment
 * list and the technology levels, then fills three outputs through ref parameters: flight stats,
 * missile stats and cannon stats. Each figure mixes a per-plane basic value, a per-plane offset,
 * equipment bonuses and technology bonuses, in a formula that differs per stat. Premium flags can
 * add armor recovery or scale weapon damage.
 */
using System;
using System.Collections.Generic;

public class Assembly
{
	//只用客户端
	public static void AssemblyPlane(
		ref PlaneProperty planeProperty,
		ref MissileProperty missileProperty,
		ref CannonProperty cannonProperty,
		ref TechnologyParaWrapper tpWrapper,
		string planeName,
		string missileName,
		string cannonName,
		List<string> equipList,
		Dictionary<string, int> technology,
		PremiumSnapshot premiumSnapshot)
	{
		// The technology wrapper is created here and handed back through tpWrapper, so the caller
		// receives the same bonus table used for every stat below.
		EquipmentAttrWrapper eaWrapper = new EquipmentAttrWrapper(equipList);
		tpWrapper = new TechnologyParaWrapper(technology);
		planeProperty = AssemblyPlaneAvionic(planeName, eaWrapper, tpWrapper, premiumSnapshot);
		missileProperty = AssemblyMissileProperty(planeName, tpWrapper, missileName, premiumSnapshot);
		cannonProperty = AssemblyCannonProperty(planeName, tpWrapper, cannonName, premiumSnapshot);
	}

	private static PlaneProperty AssemblyPlaneAvionic(string planeName, EquipmentAttrWrapper eaWrapper, TechnologyParaWrapper tpWrapper, PremiumSnapshot premiumSnapshot)
    {
        PlaneProperty planeProperty = new PlaneProperty();

        PlaneParameter param = DataMgrSingleton<PlaneParameterMgr>.Inst.GetPlaneParameter(planeName);
        PlaneCommonAttr commonAttr = DataMgrSingleton<PlaneCommonAttr>.Inst;
        //这个是动作性能参数
        //基础性能+装备（基础性能+gm）
        planeProperty.rotateSpeed = param.GetCombineAttr(ParameterType.agility) + eaWrapper.GetEquipmentAttrValue(ParameterType.agility);
        //基础性能*（1+装备提升 + gm）
        planeProperty.OriginalHP = param.GetCombineAttr(ParameterType.armor) * (1 + eaWrapper.GetEquipmentAttrValue(ParameterType.armor)); 
        planeProperty.HP = planeProperty.OriginalHP;

        // Speed is the basic value times one plus the equipment bonus plus the plane offset, so
        // both bonuses are fractions of the basic speed.
        planeProperty.normalSpeed = param.GetBasicAttr(ParameterType.planeSpeed) * (1 + eaWrapper.GetEquipmentAttrValue(ParameterType.planeSpeed) + param.GetOffsetAttrOrDefault(ParameterType.planeSpeed));
        //加速时的速度
        planeProperty.maxSpeed = planeProperty.normalSpeed + planeProperty.normalSpeed * planeProperty.normalSpeed / 360;
        //减速时的速度
        planeProperty.minSpeed = planeProperty.normalSpeed - planeProperty.normalSpeed * planeProperty.normalSpeed / 360;
		
        planeProperty.nowSpeed = planeProperty.normalSpeed;

        planeProperty.energyAddPerSec = param.GetBasicAttr(ParameterType.energyRegeneration) * (1 + eaWrapper.GetEquipmentAttrValue(ParameterType.energyRegeneration) + param.GetOffsetAttrOrDefault(ParameterType.energyRegeneration));

        // Armor recovery is only raised when the snapshot flag is set and the premium table has an
        // Armor entry. Otherwise the field keeps its default from the constructor.
        if (premiumSnapshot.armor)
        {
            Premium premiumArmor = DataMgrSingleton<PremiumDataMgr>.Inst.GetPremium(PremiumType.Armor);
            if (premiumArmor != null)
            {
                planeProperty.armorRecoverPerSec += premiumArmor.affect;
            }
        }

		planeProperty.lostSpeedSpeed = commonAttr.LostSpeedSpeed;
		// Damage reduction is the only plane stat here that stacks the technology, equipment and
		// offset bonuses together as fractions of the basic value.
		planeProperty.damageReduce = param.GetBasicAttr(ParameterType.reducedDamage) * (1 + tpWrapper.GetAttrOrDefault(TechParaType.reducedDamage) + eaWrapper.GetEquipmentAttrValue(ParameterType.reducedDamage) + param.GetOffsetAttrOrDefault(ParameterType.reducedDamage));
		planeProperty.dfmStorageDistance = commonAttr.DfmDistance;
		// The storage time is floored at 0.01, so it is never zero or negative whatever the table
		// holds.
		planeProperty.dfmStorageTime = Math.Max(commonAttr.DfmStorageEnergyTime, 0.01f);
        planeProperty.dfmFollowTime = param.GetBasicAttr(ParameterType.dfmMaxTraceTime) * (1 + param.GetOffsetAttrOrDefault(ParameterType.dfmMaxTraceTime));
		planeProperty.dfmFollowAngle = commonAttr.DfmTraceAnglePerSecond;
		// The technology value scales the common angle, so a level of 0.5 on an added angle of 10
		// gives 15.
		planeProperty.dfmMissileAngleAdd = commonAttr.DfmMissileAngleAdd + tpWrapper.GetAttrOrDefault(TechParaType.dfmMissileTraceAngle) * commonAttr.DfmMissileAngleAdd;
        planeProperty.antiInterference = tpWrapper.GetAttrOrDefault(TechParaType.o_DZGR);
        planeProperty.interferLockDistance = tpWrapper.GetAttrOrDefault(TechParaType.o_missileLockRange);
        planeProperty.interferMissileAngle = tpWrapper.GetAttrOrDefault(TechParaType.o_missileTraceAngle);
		planeProperty.flameTracerAmount = (int)commonAttr.FlameTracerAmount;
		planeProperty.flameTracerColdTime = commonAttr.FlameTracerColdTime;
        planeProperty.maxEnergy = param.GetBasicAttr(ParameterType.totalEnergy) * (1 + tpWrapper.GetAttrOrDefault(TechParaType.totalEnergy) + param.GetOffsetAttrOrDefault(ParameterType.totalEnergy));
		planeProperty.nowEnergy = planeProperty.maxEnergy;
		// The technology value here is added after the multiplication, so it acts as a flat amount
		// rather than a percentage.
		planeProperty.motionConsumeReduce = param.GetBasicAttr(ParameterType.motionConsumption) * (1 + param.GetOffsetAttrOrDefault(ParameterType.motionConsumption)) + tpWrapper.GetAttrOrDefault(TechParaType.motionConsumption);
		// Sniper and auto-cannon features start disabled with zero angle and distance.
		planeProperty.sniperEnable = false;
		planeProperty.sniperAngle = 0;
		planeProperty.autoCannonEnable = false;
		planeProperty.autoCannonDistance = 0;
		
		return planeProperty;
	}

	public static MissileProperty AssemblyMissileProperty(string planeName, TechnologyParaWrapper tpWrapper, string missileName, PremiumSnapshot premiumSnapshot)
    {
        MissileProperty missileProperty = new MissileProperty();

        WeaponAttr weaponAttr = DataMgrSingleton<WeaponAttrMgr>.Inst.GetWeaponAttr(missileName);
        PlaneParameter param = DataMgrSingleton<PlaneParameterMgr>.Inst.GetPlaneParameter(planeName);
        PlaneCommonAttr planeCommonAttr = DataMgrSingleton<PlaneCommonAttr>.Inst;

        missileProperty.targetType = TargetType.BOTH;
        missileProperty.name = weaponAttr.Code;
        // The weapon's base damage is raised by a flat plane offset and by the technology fraction
        // of itself. For example, base 100, offset 10 and technology 0.2 give 130.
        missileProperty.damage = weaponAttr.GetAttrValueOrDefault(WeaponEffectAttr.missileDamage) + param.GetOffsetAttrOrDefault(ParameterType.missileDamage) + tpWrapper.GetAttrOrDefault(TechParaType.missileDamage) * weaponAttr.GetAttrValueOrDefault(WeaponEffectAttr.missileDamage);

        if (premiumSnapshot.attack)
        {
            Premium premiumAttack = DataMgrSingleton<PremiumDataMgr>.Inst.GetPremium(PremiumType.Attack);
            if (premiumAttack != null)
            {
                // The premium multiplies the already combined damage. With an affect of 0.1, the
                // 130 from above becomes 143.
                missileProperty.damage += missileProperty.damage * premiumAttack.affect;
            }
        }

        missileProperty.limitRotateAngle1 = weaponAttr.GetAttrValueOrDefault(WeaponEffectAttr.missileTraceAngle) * (1 + param.GetOffsetAttrOrDefault(ParameterType.missileTraceAngle) + tpWrapper.GetAttrOrDefault(TechParaType.missileTraceAngle));
        missileProperty.lockDistance = planeCommonAttr.MissileLockRange * (1 + param.GetOffsetAttrOrDefault(ParameterType.missileLockRange) + tpWrapper.GetAttrOrDefault(TechParaType.missileLockRange));
        missileProperty.lockDistanceGr = missileProperty.lockDistance;
        missileProperty.missileBurnDamage = weaponAttr.GetAttrValueOrDefault(WeaponEffectAttr.missileBurnDamage);
        // Lock time is the inverse of a lock-speed rate. A basic rate of 0.5 with no bonuses gives
        // 2 seconds, and bonuses raise the rate and so shorten the time.
        missileProperty.lockTime = 1 / (param.GetBasicAttr(ParameterType.missileLockSpeed) * (1 + tpWrapper.GetAttrOrDefault(TechParaType.missileLockSpeed) + param.GetOffsetAttrOrDefault(ParameterType.missileLockSpeed)));
        // Reload time uses the same inverse-of-rate rule as lock time.
        missileProperty.reloadTime = 1 / (param.GetBasicAttr(ParameterType.reloadMissileTime) * (1 + tpWrapper.GetAttrOrDefault(TechParaType.reloadMissileTime) + param.GetOffsetAttrOrDefault(ParameterType.reloadMissileTime)));
        missileProperty.x2DamageProbability = param.GetBasicAttr(ParameterType.criticalStrike) + param.GetOffsetAttrOrDefault(ParameterType.criticalStrike) + tpWrapper.GetAttrOrDefault(TechParaType.criticalStrike);
        missileProperty.speed = planeCommonAttr.MissileSpeed;
        missileProperty.maxRotateAngle = planeCommonAttr.MissileMaxAngle;
        missileProperty.colliderSize = planeCommonAttr.MissilePrecision;
        missileProperty.canLockCount = 1;

        missileProperty.maxHangCount = 2;
        missileProperty.liveTime = 7;
        // Missile count is set to Int32.MaxValue.
        missileProperty.count = Int32.MaxValue;
		
        // Only the missile whose name matches the first entry of MissileNames gets one hang point
        // on each side. Other missiles keep the default hang counts of MissileProperty.
        if (missileProperty.name == DataMgrSingleton<WeaponAttrMgr>.Inst.MissileNames[0])
        {
            missileProperty.leftHangCount = 1;
            missileProperty.rightHangCount = 1;
        }
        return missileProperty;
    }

    public static CannonProperty AssemblyCannonProperty(string planeName, TechnologyParaWrapper tpWrapper, string cannonName, PremiumSnapshot premiumSnapshot)
    {
        CannonProperty cannonProperty = new CannonProperty();
        WeaponAttr cannonAttr = DataMgrSingleton<WeaponAttrMgr>.Inst.GetWeaponAttr(cannonName);
        PlaneParameter param = DataMgrSingleton<PlaneParameterMgr>.Inst.GetPlaneParameter(planeName);
        PlaneCommonAttr commonAttr = DataMgrSingleton<PlaneCommonAttr>.Inst;

        // This follows the same pattern as missile damage: base plus flat offset plus technology
        // fraction of the base.
        cannonProperty.damage = cannonAttr.GetAttrValueOrDefault(WeaponEffectAttr.cannonDamage) + param.GetOffsetAttrOrDefault(ParameterType.cannonDamage) + cannonAttr.GetAttrValueOrDefault(WeaponEffectAttr.cannonDamage) * tpWrapper.GetAttrOrDefault(TechParaType.cannonDamage);

        if (premiumSnapshot.attack)
        {
            Premium premiumAttack = DataMgrSingleton<PremiumDataMgr>.Inst.GetPremium(PremiumType.Attack);
            if (premiumAttack != null)
            {
                cannonProperty.damage += cannonProperty.damage * premiumAttack.affect;
            }
        }

        cannonProperty.colliderSize = cannonAttr.GetAttrValueOrDefault(WeaponEffectAttr.cannonPrecision) + param.GetOffsetAttrOrDefault(ParameterType.cannonPrecision);
        cannonProperty.hotTime = cannonAttr.GetAttrValueOrDefault(WeaponEffectAttr.cannonOverheatThreshold) * (1 + param.GetOffsetAttrOrDefault(ParameterType.cannonOverheatThreshold));
        cannonProperty.cannonPierceDamage = cannonAttr.GetAttrValueOrDefault(WeaponEffectAttr.cannonPierceDamage);
        // Technology and offset reduce cooling time as fractions of the basic value. Basic 2,
        // technology 0.3 and offset 0.8 give 2*(1-1.1) = -0.2, which the clamp below raises to 0.
        cannonProperty.coldTime = param.GetBasicAttr(ParameterType.cannonCoolingTime) * (1 - tpWrapper.GetAttrOrDefault(TechParaType.cannonCoolingTime) - param.GetOffsetAttrOrDefault(ParameterType.cannonCoolingTime));
        if (cannonProperty.coldTime < 0)
        {
            cannonProperty.coldTime = 0;
        }
        cannonProperty.distance = param.GetBasicAttr(ParameterType.cannonRange) * (1 + tpWrapper.GetAttrOrDefault(TechParaType.cannonRange) + param.GetOffsetAttrOrDefault(ParameterType.cannonRange));
        cannonProperty.speed = param.GetBasicAttr(ParameterType.cannonSpeed) * (1 + tpWrapper.GetAttrOrDefault(TechParaType.cannonSpeed) + param.GetOffsetAttrOrDefault(ParameterType.cannonSpeed));
        cannonProperty.name = cannonAttr.Code;

        cannonProperty.count = Int32.MaxValue;

        // The interval is the time between shots. A CannonFrequency of 10 gives 0.1 seconds.
        cannonProperty.interval = 1f / commonAttr.CannonFrequency;

        return cannonProperty;
    }
}
