/*
 * Bonus values one avionic level contributes, covering cannon and missile damage, range,
 * cooldowns, locking, energy, damage taken, interference, flame tracers and the dfm fields, plus a
 * price. Every bonus field except lockDistanceGrAdd carries AvionicShow.
 */
using System;
using UnityEngine;

// 航电附加属性
[Serializable]
public class AvionicPropertyObject : ScriptableObject
{
    [AvionicShow]
    public float CannonDamageAdd;

    [AvionicShow]
    public float MissileDamageAdd;

    [AvionicShow]
    public float lockDistanceAdd;

    // 锁定范围增加
    public float lockDistanceGrAdd;

    [AvionicShow]
    public float CannonDistanceAdd;

    [AvionicShow]
    public float cannonSpeedAdd;

    [AvionicShow]
    public float cannonColdTimeReduce;

    [AvionicShow]
    public float missileAngleAdd;

    [AvionicShow]
    public float missileReloadTimeReduce;

    [AvionicShow]
    public float lockTimeReduce;

    [AvionicShow]
    public float energeReduce;

    [AvionicShow]
    public float damageReduce;

    [AvionicShow]
    public float interferLockDistance;

    [AvionicShow]
    public float interferMissileAngle;

    [AvionicShow]
    public float antiInterference;

    /// <summary>
    /// The only integer bonus; all the others are floats.
    /// </summary>
    [AvionicShow]
    public int flameTracerAmountAdd;

    [AvionicShow]
    public float flameTracerColdTimeReduce;

    [AvionicShow]
    public float dfmStorageTimeReduce;

    [AvionicShow]
    public float dfmMissileAngleAdd;

    /// <summary>
    /// Defaults to zero gold and zero silver, and gear stays at its default of 0.
    /// </summary>
    public Price price = new Price(0, 0);
}
