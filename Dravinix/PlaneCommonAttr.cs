/*
 * Shared plane combat attributes are read into private float fields by reflection from the
 * "planeCommonAttr" XML, and read-only properties expose them. LoadConfig empties the missile
 * collider cache and then runs SetData, which writes each field named by an element. Until
 * LoadConfig has run, every attribute reads as 0. GetMissileColliderSize fills its per-mode cache
 * lazily from Lua, using missilePrecision as the fallback, so it gives meaningful results only
 * after a load.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Reflection;
using UnityEngine;
using MyDebug;
using Debug = MyDebug.Debug;

/// <summary>
/// Shared combat attributes. Each root child of "planeCommonAttr" XML names a private field
/// exactly, with no prefix, and carries its number in a "value" attribute.
/// </summary>
public class PlaneCommonAttr : DataMgrSingleton<PlaneCommonAttr>
{
    /// <summary>
    /// None of these fields has an initializer, so an attribute that the XML never names stays at
    /// 0f rather than at a sensible default.
    /// </summary>
    private float agility;
    private float armor;
    private float cannonDamage;
    private float missileDamage;
    private float missileLockSpeed;
    private float missileLockRange;
    private float reducedDamage;
    private float missileTraceAngle;
    private float criticalStrike;
    private float planeSpeed;
    private float planeMinSpeed;
    private float totalEnergy;
    private float cannonPrecision;
    private float missileMaxAngle;
    private float missileSpeed;
    private float missilePrecision;
    private float dfmConsumption;
    private float dfmMaxTraceTime;
    private float dfmTraceAnglePerSecond;
    private float dfmMissileAngleAdd;
    private float dfmDistance;
    private float dfmStorageEnergyTime;
    private float reloadMissileTime;
    private float cannonRange;
    private float cannonSpeed;
    private float cannonOverheatThreshold;
    private float cannonCoolingTime;
    private float cannonFrequency;
    private float speedUpConsumption;
    private float energyRegeneration;
    private float timeToMaxSpeed;
    private float timeToMinSpeed;
    private float climboutConsumption;
    private float backRollConsumption;
    private float horiRollConsumption;
    private float lostSpeedSpeed;
    private float flameTracerAmount;
    private float flameTracerColdTime;
    private float missileBurnRate;
    private float cannonPierceRate;
    private float aiReactionAngle;
    /// <summary>
    /// Cache of collider sizes per game mode. It is cleared on reload so Lua values are looked up
    /// again.
    /// </summary>
    private Dictionary<GameModes, float> missileColliderSizeDic = new Dictionary<GameModes, float>();

    /// <summary>
    /// The loader writes fields, not properties, so a property can be renamed freely. Renaming a
    /// field breaks its XML entry unless the element is renamed too.
    /// </summary>
    public float Agility { get { return agility; } }
    public float Armor { get { return armor; } }
    public float CannonDamage { get { return cannonDamage; } }
    public float MissileDamage { get { return missileDamage; } }
    public float MissileLockSpeed { get { return missileLockSpeed; } }
    public float MissileLockRange { get { return missileLockRange; } }
    public float ReducedDamage { get { return reducedDamage; } }
    public float MissileTraceAngle { get { return missileTraceAngle; } }
    public float CriticalStrike { get { return criticalStrike; } }
    public float PlaneSpeed { get { return planeSpeed; } }
    public float PlaneMinSpeed { get { return planeMinSpeed; } }
    public float TotalEnergy { get { return totalEnergy; } }
    public float CannonPrecision { get { return cannonPrecision; } }
    public float MissileMaxAngle { get { return missileMaxAngle; } }
    public float MissileSpeed { get { return missileSpeed; } }
    public float MissilePrecision { get { return missilePrecision; } }
    public float DfmConsumption { get { return dfmConsumption; } }
    public float DfmMaxTraceTime { get { return dfmMaxTraceTime; } }
    public float DfmTraceAnglePerSecond { get { return dfmTraceAnglePerSecond; } }
    public float DfmMissileAngleAdd { get { return dfmMissileAngleAdd; } }
    public float DfmDistance { get { return dfmDistance; } }
    public float DfmStorageEnergyTime { get { return dfmStorageEnergyTime; } }
    public float ReloadMissileTime { get { return reloadMissileTime; } }
    public float CannonRange { get { return cannonRange; } }
    public float CannonSpeed { get { return cannonSpeed; } }
    public float CannonOverheatThreshold { get { return cannonOverheatThreshold; } }
    public float CannonCoolingTime { get { return cannonCoolingTime; } }
    public float CannonFrequency { get { return cannonFrequency; } }
    public float SpeedUpConsumption { get { return speedUpConsumption; } }
    public float EnergyRegeneration { get { return energyRegeneration; } }
    public float TimeToMaxSpeed { get { return timeToMaxSpeed; } }
    public float TimeToMinSpeed { get { return timeToMinSpeed; } }
    public float ClimboutConsumption { get { return climboutConsumption; } }
    public float BackRollConsumption { get { return backRollConsumption; } }
    public float HoriRollConsumption { get { return horiRollConsumption; } }
    public float LostSpeedSpeed { get { return lostSpeedSpeed; } }
    public float FlameTracerAmount { get { return flameTracerAmount; } }
    public float FlameTracerColdTime { get { return flameTracerColdTime; } }
    public float MissileBurnRate { get { return missileBurnRate; } }
    public float CannonPierceRate { get { return cannonPierceRate; } }
    public float AiReactionAngle { get { return aiReactionAngle; } }

    protected override void LoadConfig()
    {
        // The cache is emptied first because entries stored earlier may have been computed with
        // the previous missilePrecision fallback. If the parse then throws, the cache stays empty
        // and is refilled on demand.
        missileColliderSizeDic.Clear();
        // SetData writes only the fields the file names. On a second load, a field whose element
        // was removed keeps its earlier value instead of returning to 0.
        SetData(this);
    }

    /// <summary>
    /// Every field is float, so the parse assumes that. A missing "value" attribute or a
    /// non-numeric value throws and skips the remaining elements.
    /// </summary>
    private static void SetData(PlaneCommonAttr tempInst)
    {
        string xmlContent = ConfigDataHelper.ReadFileContent("planeCommonAttr");
        XDocument xDoc = XDocument.Parse(xmlContent);
        Type type = typeof(PlaneCommonAttr);
        // Only direct children of the root are visited. The root's own name is never checked, and
        // nested elements are ignored.
        foreach (var element in xDoc.Root.Elements())
        {
            // Element text is not read. For example, <cannonDamage value="12.5"/> sets
            // cannonDamage to 12.5f, and any inner text of that element is ignored.
            string valueStr = element.Attribute("value").Value;
            // GetField matches names case-sensitively here. An element named Agility, like the
            // property, would not match the field agility and would only log an error.
            string fieldName = element.Name.ToString();
            
            // This lookup can also find missileColliderSizeDic. An element with that name would
            // make SetValue throw, because a float cannot be stored in that field, and loading
            // would stop there.
            FieldInfo field = type.GetField(fieldName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (field != null)
            {
                // Unknown element names only log an error, so a typo leaves that attribute at 0.
                field.SetValue(tempInst, float.Parse(valueStr, System.Globalization.CultureInfo.InvariantCulture));
            }
            else
            {
                // The loop continues after this error, so the remaining elements are still
                // applied.
                Debug.LogError(fieldName + " did not config");
            }
        }
    }

    /// <summary>
    /// 获取导弹碰撞大小
    /// </summary>
    public float GetMissileColliderSize(GameModes gameMode)
    {
        // The first request for each mode asks Lua, passing missilePrecision as the default, and
        // caches the answer. Later changes on the Lua side are not seen until LoadConfig runs
        // again.
        float result = missilePrecision;
        // The cache key is the GameModes value as passed in. The converted mode is used only for
        // the Lua call.
        if (missileColliderSizeDic.ContainsKey(gameMode))
        {
            result = missileColliderSizeDic[gameMode];
        }
        else
        {
            // The Lua side receives the mode as converted by CareerTaskMgr.ToGameMode, plus
            // missilePrecision as the fallback it may return.
            result = DataMgrSingleton<LuaScriptMgr>.Inst.FuncMgr.GetMissileColliderSize(CareerTaskMgr.ToGameMode(gameMode), missilePrecision);
            // Whatever value comes back is stored, so each mode calls into Lua at most once
            // between loads, unless that call throws.
            missileColliderSizeDic[gameMode] = result;
        }
        return result;
    }
}
