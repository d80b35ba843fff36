/*
 * Computes a rating for a set of planes from their configured stats and the player's medal count,
 * and a per-plane combat power for display. GetMatchFactor and GetDisplayCombatPower build
 * equipment, technology and coat wrappers from the player profiles and pass them to CombatPower.
 * CombatPower combines four sub-factors: missile, cannon, armor and agility. Each sub-factor reads
 * derived stats through PropertyCfg and multiplies terms shaped like 1 + (stat - baseline) /
 * scale, with separate weights for PHOTON_VER_1V1 and for every other game mode. The config tables
 * are cached in static fields by the static constructor and shared by all methods.
 */
using Dravinix;
using System.Collections.Generic;
using Photon;
using UnityEngine;

public static class MatchFactorCalc
{
  /// <summary>
  /// Config tables loaded once by the static constructor and read by every factor method; the
  /// weapon price table is instead looked up through CfgDataCollection on each CombatPower call.
  /// </summary>
  private static WeaponAttrCfgData _weaponAttrCfgData;
  private static PlaneParameterCfgData _planeParameterCfgData;
  private static PlaneCommonAttrCfgData _planeCommonAttrCfgData;
  private static EquipmentAttrCfgData _equipmentAttrCfgData;
  private static TechAttrCfgData _techAttrCfgData;
  private static ICoatAttrCfgData _coatAttrCfgData;
  public static bool ShowLog = false;
  /// <summary>
  /// Runs once before the class is first used, so every calculation sees these tables already
  /// loaded.
  /// </summary>
  static MatchFactorCalc()
  {
    _weaponAttrCfgData = CfgDataCollection.GetWeaponAttrCfgData(true);
    _planeParameterCfgData = CfgDataCollection.GetPlaneParameterCfgData(true);
    _planeCommonAttrCfgData = CfgDataCollection.GetPlaneCommonAttrCfgData(true);
    _equipmentAttrCfgData = CfgDataCollection.GetEquipmentAttrCfgData(true);
    _coatAttrCfgData = CfgDataCollection.GetCoatAttrCfgData(true);
    _techAttrCfgData = CfgDataCollection.GetTechAttrCfgData(true);
  }
  /// <summary>
  /// Returns 0 for a null or empty list, or for one holding only zero ids. Otherwise it averages
  /// CombatPower over the non-zero ids and scales the average by medal. Zero ids are skipped and
  /// not counted, so [a, 0, b] averages over two planes.
  /// </summary>
  public static float GetMatchFactor(List<int> planeIds, int medal, GameMode gameMode)
  {
    if (planeIds == null || planeIds.Count == 0)
    {
      return 0;
    }
    float power = 0;
    int planeCount = 0;
    // One equipment wrapper is shared by all planes, while technology and coat wrappers are built
    // per plane from that plane's records and active coat.
    var eaWrapper = new Dravinix.EquipmentAttrWrapper(ProfileMgr.EquipmentProfile.GetEquipmentRecordDic());
    for (int i = 0; i < planeIds.Count; i++)
    {
      int planeId = planeIds[i];
      if (planeId != 0)
      {
        var tpWrapper = new Dravinix.TechnologyParaWrapper(ProfileMgr.TechnologyProfile.GetTechRecordDic
            (planeId), _techAttrCfgData);
        var coatAttrWrapper = new CoatAttrWrapper(ProfileMgr.CoatProfile.GetActiveCoat(planeId), _coatAttrCfgData);
        power += CombatPower(planeId, tpWrapper, eaWrapper, coatAttrWrapper, gameMode);
        planeCount++;
      }
    }
    if (planeCount == 0)
    {
      return 0;
    }
    power /= planeCount;
    // Negative medal counts are treated as zero so the fractional power below stays defined.
    if (medal < 0)
    {
      medal = 0;
    }
    // The multiplier runs from 1 at medal 0 to 2 at medal 12000 and above. For example, medal 6000
    // gives 1 + 0.5^0.7 ≈ 1.616, so an average power of 5000 yields about 8078; the result is then
    // clamped to 1500..16500.
    float factor = Mathf.Clamp((1 + Mathf.Pow(Mathf.Min(medal / 12000f, 1), 0.7f)) * power, 1500, 16500);
    return factor * 1;
  }
  /// <summary>
  /// Extension on a plane id that averages the PHOTON_VER_1V1 and PHOTON_VER_2V2 combat powers and
  /// truncates the result to a whole number, so 900.6 and 1000.2 average to 950.4 and return 950. A
  /// coatId of 0 means the plane's active coat.
  /// </summary>
  public static float GetDisplayCombatPower(this int planeId, int coatId = 0)
  {
    var eaWrapper = new Dravinix.EquipmentAttrWrapper(ProfileMgr.EquipmentProfile.GetEquipmentRecordDic());
    var tpWrapper = new Dravinix.TechnologyParaWrapper(ProfileMgr.TechnologyProfile.GetTechRecordDic(planeId),
        CfgDataCollection.GetTechAttrCfgData(true));
    if (coatId == 0)
    {
      coatId = ProfileMgr.CoatProfile.GetActiveCoat(planeId);
    }
    var coatAttrWrapper = new CoatAttrWrapper(coatId, _coatAttrCfgData);
    return (int)((CombatPower(planeId, tpWrapper, eaWrapper, coatAttrWrapper, GameMode.PHOTON_VER_1V1) +  CombatPower(planeId, tpWrapper, eaWrapper, coatAttrWrapper, GameMode.PHOTON_VER_2V2)) * 0.5f); 
  }
  /// <summary>
  /// Rates the plane with the weapon ids GetFreeWeapon returns for missiles and cannons, so only
  /// the plane, its technology, its equipment and its coat vary between calls.
  /// </summary>
  private static float CombatPower(int planeId, Dravinix.TechnologyParaWrapper tpWrapper, Dravinix.EquipmentAttrWrapper eaWrapper, CoatAttrWrapper coatAttrWrapper, GameMode gameMode)
  {
    int missileWeaponid = CfgDataCollection.GetWeaponPriceCfgData(true).GetFreeWeapon(Dravinix.WeaponType.Missile);
    float missileFactor = GetMissileFactor(planeId, missileWeaponid, tpWrapper, eaWrapper, coatAttrWrapper, gameMode);
    int cannonWeaponid = CfgDataCollection.GetWeaponPriceCfgData(true).GetFreeWeapon(Dravinix.WeaponType.Cannon);
    float cannonFactor = GetCannonFactor(planeId, cannonWeaponid, tpWrapper, eaWrapper, coatAttrWrapper, gameMode);
    float agilityFactor = GetAgilityFactor(planeId, tpWrapper, eaWrapper, coatAttrWrapper, gameMode);
    float armorFactor = GetArmorFactor(planeId, tpWrapper, eaWrapper, coatAttrWrapper, gameMode);
    float power;
    // In 1v1 the stronger of missile and cannon takes 0.6 of the weight and the weaker takes 0.4;
    // every other mode weights missile 0.7 and cannon 0.3. The 0.3 power compresses the product: a
    // product of 1,000,000 gives 10^1.8 ≈ 63.1, and times 120 that is about 7571.
    if (gameMode == GameMode.PHOTON_VER_1V1)
    {
      power = Mathf.Pow(
          ((Mathf.Max(missileFactor, cannonFactor) * 0.6f + Mathf.Min(missileFactor, cannonFactor) * 0.4f) * armorFactor *
           agilityFactor), 0.3f) * 120;
    }
    else
    {
      power = Mathf.Pow((missileFactor * 0.7f + cannonFactor * 0.3f) * armorFactor * agilityFactor, 0.3f) * 120;
    }
    return power;
  }
  /// <summary>
  /// Each stat enters as 1 + (stat - baseline) / scale, so a stat at its baseline contributes 1 and
  /// the product starts from missileDamage * 2. For example, in 1v1 a reload speed of 0.4 gives 1 +
  /// 0.15 / 1.5 = 1.1.
  /// </summary>
  private static float GetMissileFactor(int planeId, int weaponId, Dravinix.TechnologyParaWrapper tpWrapper, Dravinix.EquipmentAttrWrapper eaWrapper, CoatAttrWrapper coatAttrWrapper, GameMode gameMode)
  {
    PlaneParameter parameter = _planeParameterCfgData.GetPlaneParameter(planeId);
    Dravinix.WeaponAttr weaponAttr = _weaponAttrCfgData.GetWeaponAttr(weaponId);
    float missileDamage = PropertyCfg.GetMissileDamage(parameter, weaponAttr, tpWrapper, coatAttrWrapper, _planeCommonAttrCfgData);
    float missileReloadSpd = PropertyCfg.GetMissileReloadSpd(parameter, weaponAttr, tpWrapper, coatAttrWrapper, _planeCommonAttrCfgData);
    float missileLockSpd = PropertyCfg.GetMissileLockSpd(parameter, weaponAttr, tpWrapper, coatAttrWrapper, _planeCommonAttrCfgData);
    float missileLockDistance = PropertyCfg.GetMissileLockDistance(_planeCommonAttrCfgData.MissileLockRange, parameter, weaponAttr, tpWrapper, coatAttrWrapper, _planeCommonAttrCfgData);
    float traceAbility = PropertyCfg.GetTraceAbility(parameter, weaponAttr, tpWrapper, coatAttrWrapper, _planeCommonAttrCfgData);
    float guideTime = PropertyCfg.GetDFMFollowTime(planeId, parameter, tpWrapper, eaWrapper, coatAttrWrapper, _planeCommonAttrCfgData, _equipmentAttrCfgData);
    float guideAngelAdd = PropertyCfg.GetDFMMissileAngleAdd(planeId, parameter, tpWrapper, eaWrapper, coatAttrWrapper, _planeCommonAttrCfgData, _equipmentAttrCfgData);
    float criticalStrike = PropertyCfg.GetCriticalStrike(parameter, weaponAttr, tpWrapper, coatAttrWrapper, _planeCommonAttrCfgData);
    float power;
    if (gameMode == GameMode.PHOTON_VER_1V1)
    {
      power =
          missileDamage * 2 *
          (1 + (missileReloadSpd - 0.25f) / 1.5f) *
          (1 + (missileLockSpd - 0.85f) / 2.3f) *
          (1 + (missileLockDistance - 2500) / 25000f) *
          (1 + (traceAbility - 25f) / 60f) *
          (1 + (guideTime - 8) / 40f) *
          (1 + (guideAngelAdd - 2.5f) / 7.5f) *
          (1 + (criticalStrike - 0.05f) / 3f);
    }
    else
    {
      // Outside 1v1, reload speed, lock distance and trace ability use smaller scales and so swing
      // the result more. Lock speed, guide time, guide angle and critical strike use larger scales
      // and matter less.
      power =
          missileDamage * 2 *
          (1 + (missileReloadSpd - 0.25f) / 0.5f) *
          (1 + (missileLockSpd - 0.85f) / 6.9f) *
          (1 + (missileLockDistance - 2500) / 6250f) *
          (1 + (traceAbility - 25f) / 48f) *
          (1 + (guideTime - 8) / 80f) *
          (1 + (guideAngelAdd - 2.5f) / 15f) *
          (1 + (criticalStrike - 0.05f) / 6f);
    }
    return power;
  }


  /// <summary>
  /// Uses the same baseline-and-scale terms as the missile factor, starting from cannonDamage * 26.
  /// Cooling time is subtracted from its baseline of 3, so a shorter cooldown raises the result; a
  /// cooling time of 1.5 gives 1 + 1.5 / 30 = 1.05.
  /// </summary>
  private static float GetCannonFactor(int planeId, int weaponId, Dravinix.TechnologyParaWrapper tpWrapper, Dravinix.EquipmentAttrWrapper eaWrapper, CoatAttrWrapper coatAttrWrapper,
      GameMode gameMode)
  {
    PlaneParameter parameter = _planeParameterCfgData.GetPlaneParameter(planeId);
    Dravinix.WeaponAttr weaponAttr = _weaponAttrCfgData.GetWeaponAttr(weaponId);
    float cannonDamage = PropertyCfg.GetCannonDamage(parameter, weaponAttr, tpWrapper, coatAttrWrapper, _planeCommonAttrCfgData);
    float cannonPrecision = PropertyCfg.GetCannonPrecision(parameter, weaponAttr, tpWrapper, coatAttrWrapper, _planeCommonAttrCfgData);
    float hotTime = PropertyCfg.GetHotTime(parameter, weaponAttr, tpWrapper, coatAttrWrapper, _planeCommonAttrCfgData);
    float cannonDistance = PropertyCfg.GetCannonDistance(parameter, weaponAttr, tpWrapper, coatAttrWrapper, _planeCommonAttrCfgData);
    float cannonCoolingTime = PropertyCfg.GetCannonCoolingTime(parameter, weaponAttr, tpWrapper, coatAttrWrapper, _planeCommonAttrCfgData);
    float guideTime = PropertyCfg.GetDFMFollowTime(planeId, parameter, tpWrapper, eaWrapper, coatAttrWrapper, _planeCommonAttrCfgData, _equipmentAttrCfgData);
    float cannonSpeed = PropertyCfg.GetCannonSpeed(parameter, weaponAttr, tpWrapper, coatAttrWrapper, _planeCommonAttrCfgData);
    float power;
    if (gameMode == GameMode.PHOTON_VER_1V1)
    {
      power =
          cannonDamage * 26 *
          (1 + (cannonPrecision - 35) / 20f) *
          (1 + (hotTime - 3) / 10f) *
          (1 + (cannonDistance - 1500) / 3000f) *
          (1 + (3 - cannonCoolingTime) / 30f) *
          (1 + (guideTime - 8) / 80f) *
          (1 + (cannonSpeed - 2000) / 4000f);
    }
    else
    {
      // Differs from the 1v1 branch only in the precision scale (25 instead of 20) and the
      // distance scale (1000 instead of 3000), so each unit of range weighs three times as much.
      power =
          cannonDamage * 26 *
          (1 + (cannonPrecision - 35) / 25f) *
          (1 + (hotTime - 3) / 10f) *
          (1 + (cannonDistance - 1500) / 1000f) *
          (1 + (3 - cannonCoolingTime) / 30f) *
          (1 + (guideTime - 8) / 80f) *
          (1 + (cannonSpeed - 2000) / 4000f);
    }

    return power;
  }

  /// <summary>
  /// Combines survivability stats. The interference stats enter as 1 + value * weight, so a value
  /// of 0 is neutral.
  /// </summary>
  private static float GetArmorFactor(int planeId, Dravinix.TechnologyParaWrapper tpWrapper, Dravinix.EquipmentAttrWrapper eaWrapper, CoatAttrWrapper coatAttrWrapper, GameMode gameMode)
  {
    PlaneParameter parameter = _planeParameterCfgData.GetPlaneParameter(planeId);
    float hp = PropertyCfg.GetHP(planeId, parameter, tpWrapper, eaWrapper, coatAttrWrapper, _planeCommonAttrCfgData, _equipmentAttrCfgData);
    float damageReduce = PropertyCfg.GetDamageReduce(planeId, parameter, tpWrapper, eaWrapper, coatAttrWrapper, _planeCommonAttrCfgData, _equipmentAttrCfgData);
    float interferLockDistance = PropertyCfg.GetInterferLockDistance(planeId, parameter, tpWrapper, eaWrapper, coatAttrWrapper, _planeCommonAttrCfgData, _equipmentAttrCfgData);
    float interferMissile = PropertyCfg.GetInterferMissileAngle(planeId, parameter, tpWrapper, eaWrapper, coatAttrWrapper, _planeCommonAttrCfgData, _equipmentAttrCfgData);
    float interferLockTime = PropertyCfg.GetInterferLockSpeed(planeId, parameter, tpWrapper, eaWrapper, coatAttrWrapper, _planeCommonAttrCfgData, _equipmentAttrCfgData);
    float interfRecovery = PropertyCfg.GetAntiInterference(planeId, parameter, tpWrapper, eaWrapper, coatAttrWrapper, _planeCommonAttrCfgData, _equipmentAttrCfgData);
    float power;

    if (gameMode == GameMode.PHOTON_VER_1V1)
    {
      // 1v1 counts only three quarters of the HP above 100, so 200 HP becomes 175. Other modes use
      // HP directly, double the damage-reduction and lock-distance effects, halve the lock-speed
      // effect and weight recovery fully instead of by 0.8.
      power =
          (100 + (hp - 100) * 0.75f) *
          (1 + (damageReduce - 5) / 50f) *
          (1 + interferLockDistance) *
          (1 + interferMissile * 1.6f) *
          (1 + interferLockTime/0.75f) *
          (1 + interfRecovery * 0.8f);
    }
    else
    {
      power =
          hp * 
          (1 + (damageReduce - 5) / 25f) *
          (1 + interferLockDistance*2) *
          (1 + interferMissile * 1.6f) *
          (1 + interferLockTime / 1.5f) *
          (1 + interfRecovery );        
    }

    return power;
  }

  /// <summary>
  /// Multiplies an agility term by speed, energy, energy-gain and motion-cost terms whose neutral
  /// values are 120, 72, 4 and 0. For example, a speed of 300 gives 1 + 180 / 360 = 1.5.
  /// </summary>
  private static float GetAgilityFactor(int planeId, Dravinix.TechnologyParaWrapper tpWrapper, Dravinix.EquipmentAttrWrapper eaWrapper, CoatAttrWrapper coatAttrWrapper, GameMode gameMode)
  {
    PlaneParameter parameter = _planeParameterCfgData.GetPlaneParameter(planeId);
    float agility = PropertyCfg.GetAgility(planeId, parameter, tpWrapper, eaWrapper, coatAttrWrapper, _planeCommonAttrCfgData, _equipmentAttrCfgData);
    float speed = PropertyCfg.GetSpeed(planeId, parameter, tpWrapper, eaWrapper, coatAttrWrapper, _planeCommonAttrCfgData, _equipmentAttrCfgData);
    float energy = PropertyCfg.GetEnergy(planeId, parameter, tpWrapper, eaWrapper, coatAttrWrapper, _planeCommonAttrCfgData, _equipmentAttrCfgData);
    float energyAddSpeed = PropertyCfg.GetEnergyAddPerSec(planeId, parameter, tpWrapper, eaWrapper, coatAttrWrapper, _planeCommonAttrCfgData, _equipmentAttrCfgData);
    float motionCost = PropertyCfg.GetMotionConsumeReduce(planeId, parameter, tpWrapper, eaWrapper, coatAttrWrapper, _planeCommonAttrCfgData, _equipmentAttrCfgData);
    // In 1v1 agility enters squared relative to 26, so agility 36 gives 1 and 46 gives 4; other
    // modes use a linear term relative to 32 over 4. Agility below 32 gives a zero term rather
    // than a negative one, so the fractional power in CombatPower does not return NaN.
    float power = 1;
    if (gameMode == GameMode.PHOTON_VER_1V1)
    {
      // Because this term is squared, agility below 26 makes it rise again: agility 16 gives 1,
      // the same as 36.
      power =
          Mathf.Pow((agility - 26) / 10f, 2) *
          (1 + (speed - 120) / 360f) *
          (1 + (energy - 72) / 800f) *
          (1 + (energyAddSpeed - 4) / 10f) *
          (1 + motionCost / 50f);
    }
    else
    {    
     power =
           Mathf.Pow(Mathf.Max((agility - 32) / 4f, 0), 1 ) *
           (1 + (speed - 120) / 360f) *
           (1 + (energy - 72) / 800f) *
           (1 + (energyAddSpeed - 4) / 10f) *
           (1 + motionCost / 50f);     
    }
    return power;
  }
}
