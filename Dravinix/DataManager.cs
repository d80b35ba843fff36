/*
 * Exposes plane attribute values as static read-only properties. Each one forwards to
 * DataMgrSingleton<PlaneCommonAttr>.Inst, so the value comes from that data singleton on every
 * read and nothing is cached here. Each property carries an Obsolete attribute that names the
 * PlaneCommonAttr member to use instead, so callers get a compiler warning. As a Unity singleton
 * component, it also sets up AI properties once in Awake.
 */
using System;
using EZData;
using UnityEngine;

public class DataManager : MonoSingleton<DataManager>
{
	/// <summary>
	/// Static, so it is shared by the whole program; it starts false and nothing in this class sets
	/// it.
	/// </summary>
	public static bool dataLoaded = false;	

    /// <summary>
    /// The Obsolete message names the replacement member, and every property below follows the same
    /// pattern.
    /// </summary>
    [Obsolete("使用 PlaneCommonAttr.Inst.FlameTracerAmount")]
	public static int flameTracerAmount
	{
        // The explicit int cast drops any fractional part of the stored amount, so a stored 3.9
        // would read as 3.
        get {return (int) DataMgrSingleton<PlaneCommonAttr>.Inst.FlameTracerAmount;}
	}

    [Obsolete("使用 PlaneCommonAttr.Inst.FlameTracerColdTime")]
	public static float flameTracerColdTime
	{
        get { return DataMgrSingleton<PlaneCommonAttr>.Inst.FlameTracerColdTime;}
	}

    [Obsolete("使用 PlaneCommonAttr.Inst.LostSpeedSpeed")]
	public static float lostSpeedSpeed
	{
        get {return DataMgrSingleton<PlaneCommonAttr>.Inst.LostSpeedSpeed;}
	}
		
    [Obsolete("使用 PlaneCommonAttr.Inst.MissileTraceAngle")]
	public static float missileAngle
	{
        get {return DataMgrSingleton<PlaneCommonAttr>.Inst.MissileTraceAngle;}
	}
		
    [Obsolete("使用 PlaneCommonAttr.Inst.MissileLockRange")]
	public static float lockDistance
	{
        get {return DataMgrSingleton<PlaneCommonAttr>.Inst.MissileLockRange;}
	}

    [Obsolete("使用 PlaneCommonAttr.Inst.CannonOverheatThreshold")]
	public static float cannonHotTime
	{
        get {return DataMgrSingleton<PlaneCommonAttr>.Inst.CannonOverheatThreshold;}
	}

    [Obsolete("使用 PlaneCommonAttr.Inst.CannonCoolingTime")]
	public static float cannonColdTime
	{
        get {return DataMgrSingleton<PlaneCommonAttr>.Inst.CannonCoolingTime;}
	}

    [Obsolete("使用 PlaneCommonAttr.Inst.CannonRange")]
	public static float cannonDistance
	{
        get {return DataMgrSingleton<PlaneCommonAttr>.Inst.CannonRange;}
	}
		
    [Obsolete("使用 PlaneCommonAttr.Inst.EnergyRegeneration")]
	public static float energyAddPerSec
	{
        get {return DataMgrSingleton<PlaneCommonAttr>.Inst.EnergyRegeneration;}
	}

    [Obsolete("使用 PlaneCommonAttr.Inst.DfmDistance")]
	public static float dfmStorageDistance
	{
        get {return DataMgrSingleton<PlaneCommonAttr>.Inst.DfmDistance;}
	}

    [Obsolete("使用 PlaneCommonAttr.Inst.DfmStorageEnergyTime")]
	public static float dfmStorageTime
	{
        get {return DataMgrSingleton<PlaneCommonAttr>.Inst.DfmStorageEnergyTime;}
	}

    [Obsolete("使用 PlaneCommonAttr.Inst.DfmMaxTraceTime")]
	public static float dfmFollowTime
	{
        get {return DataMgrSingleton<PlaneCommonAttr>.Inst.DfmMaxTraceTime;}
	}

    [Obsolete("使用 PlaneCommonAttr.Inst.DfmTraceAnglePerSecond")]
	public static float dfmFollowAngle
	{
        get {return DataMgrSingleton<PlaneCommonAttr>.Inst.DfmTraceAnglePerSecond;}
	}

    [Obsolete("使用 PlaneCommonAttr.Inst.CannonSpeed")]
	public static float cannonSpeed
	{
        get {return DataMgrSingleton<PlaneCommonAttr>.Inst.CannonSpeed;}
	}

    [Obsolete("使用 PlaneCommonAttr.Inst.Agility")]
	public static float rotateSpeed
	{
        get {return DataMgrSingleton<PlaneCommonAttr>.Inst.Agility;}
	}

    [Obsolete("使用 PlaneCommonAttr.Inst.Armor")]
	public static float armor
	{
        get {return DataMgrSingleton<PlaneCommonAttr>.Inst.Armor;}
	}

    [Obsolete("使用 PlaneCommonAttr.Inst.MissileDamage")]
	public static float missileDamage
	{
        get {return DataMgrSingleton<PlaneCommonAttr>.Inst.MissileDamage;}
	}

    [Obsolete("使用 PlaneCommonAttr.Inst.ReducedDamage")]
	public static float damageReduce
	{
        get {return DataMgrSingleton<PlaneCommonAttr>.Inst.ReducedDamage;}
	}

    [Obsolete("使用 PlaneCommonAttr.Inst.CannonPrecision")]
	public static float cannonColliderSize
	{
        get {return DataMgrSingleton<PlaneCommonAttr>.Inst.CannonPrecision;}
	}

    [Obsolete("使用 PlaneCommonAttr.Inst.CannonDamage")]
	public static float cannonDamage
	{
        get { return DataMgrSingleton<PlaneCommonAttr>.Inst.CannonDamage;}
	}
	
    [Obsolete("使用  PlaneCommonAttr.Inst.TotalEnergy")]
	public static float maxEnergy
	{
        get {return DataMgrSingleton<PlaneCommonAttr>.Inst.TotalEnergy;}
	}

	/// <summary>
	/// Awake runs once when the component is loaded, before its Start, so AI property setup happens
	/// at load time.
	/// </summary>
	private void Awake()
	{
        AIProperty.initAIIntelligentProperty();
	}

	/// <summary>
	/// Overrides the singleton base hook; this class holds nothing to free, so the method stays
	/// empty.
	/// </summary>
	public override void Release()
	{
	    
	}
	
}
