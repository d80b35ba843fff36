/// <summary>
/// Plane and weapon stats with explicit values 0 to 21 and none as 22, so agility, at 0, is the
/// default rather than none.
/// </summary>
public enum ParameterType
{
    agility = 0,
    armor = 1,
    cannonDamage = 2,
    missileDamage = 3,
    missileLockSpeed = 4,
    missileLockRange = 5,
    reducedDamage = 6,
    missileTraceAngle = 7,
    reloadMissileTime = 8,
    criticalStrike = 9,
    cannonOverheatThreshold = 10,
    energyRegeneration = 11,
    planeSpeed = 12,
    totalEnergy = 13,
    cannonSpeed = 14,
    cannonCoolingTime = 15,
    cannonRange = 16,
    cannonPrecision = 17,
    motionConsumption = 18,
    dfmMaxTraceTime = 19,
    reactionAngle = 20,
    missileSpeed = 21,
    none = 22
}
