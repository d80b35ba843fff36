/*
 * Serializable property holders for units. UnitProperty keeps HP and original HP behind XFloat
 * values, plus plain speed and interference fields. GroundProperty and PlaneProperty add
 * ground-weapon and plane-specific fields. MissileProperty holds missile settings built either
 * with defaults or from a string through SerializePropertyBase. The HP and reload-time properties
 * read and write XFloat.Value, so callers see plain floats.
 */
using System;
using Object = UnityEngine.Object;

[Serializable]
public class UnitProperty
{
    public float HP
    {
        get
        {

            return __hp.Value;
        }
        set
        {

            __hp.Value = value;
        }
    }

    /// <summary>
    /// HP and OriginalHP each own a separate XFloat, created once per object.
    /// </summary>
    XFloat __hp = new XFloat();

    public float OriginalHP
    {
        get
        {

            return __originHp.Value;
        }
        set
        {

            __originHp.Value = value;
        }
    }

    XFloat __originHp = new XFloat();
    
    public float maxSpeed;
    public float normalSpeed;
    public float minSpeed;
    public float nowSpeed;
    public float rotateSpeed;
    public float antiInterference;
    public float interferMissileAngle;
    public float interferLockDistance;
    public float armorRecoverPerSec;
}

[Serializable]

public class GroundProperty : UnitProperty
{
    
    public WeaponType weaponType;

    public bool isCannon;
    public float beforeAttackTime;
    public float attackInterval;

    /// <summary>
    /// The default ranges of 2500 and 2800 give squared values of 6,250,000 and 7,840,000 from the
    /// getters below.
    /// </summary>
    public float cannonRange = 2500;
    public float missileRagge = 2800;

    public float CannonSqrRange
    {
        get
        {
            return cannonRange * cannonRange;
        }
    } 

    public float MissileSqrRagge
    {
        get
        {
            return missileRagge * missileRagge;
        }
    } 
} 

[Serializable]
public class PlaneProperty : UnitProperty
{    
    public string planeName;
    public float maxEnergy;
    public float nowEnergy;
    public float energyAddPerSec;
    public float motionConsumeReduce;
    public float damageReduce;
    public int flameTracerAmount;
    public float flameTracerColdTime;
    public float dfmStorageTime;
    public float dfmStorageDistance;
    public float dfmFollowTime;
    public float dfmFollowAngle;
    public float dfmMissileAngleAdd;
    public float lostSpeedSpeed; 
    public bool flameTracerEnable = true;
    public bool sniperEnable;
    public float sniperAngle;
    public bool autoCannonEnable;
    public float autoCannonDistance;
} 


[Serializable]
public class MissileProperty : SerializePropertyBase
{
    public string name = string.Empty;
    public float damage; 
    public float colliderSize; 
    public float speed; 
    public float lockTime;
    public float lockDistance;
    public float lockDistanceGr;
    public int canLockCount;
    public TargetType targetType;
    public float liveTime;
    public float maxRotateAngle;
    public float limitRotateAngle1; 
    public float x2DamageProbability;
    public int count;
    public int leftHangCount = 1;
    public int rightHangCount = 1;
    public int maxHangCount = 2;
    public float missileBurnDamage;

    /// <summary>
    /// reloadTime starts from XFloat(0) and, like HP, is exposed as a plain float.
    /// </summary>
    XFloat __reloadTime = new XFloat(0);
    public float reloadTime
    {
        get
        {

            return __reloadTime.Value;
        }
        set
        {

            __reloadTime.Value = value;
        }
    } 

    /// <summary>
    /// The parameterless constructor sets the same defaults the field initializers already gave: an
    /// empty name, left and right hang counts of 1, and a maximum of 2.
    /// </summary>
    public MissileProperty()
    {
        name = string.Empty;
        leftHangCount = 1;
        rightHangCount = 1;
        maxHangCount = 2;
    }

    /// <summary>
    /// The field initializers set the same defaults before the base constructor parses the string,
    /// so parsed values are kept.
    /// </summary>
    public MissileProperty(string str):base(str)
    {
        // This guard means name is never null once this constructor finishes, even if parsing left
        // it null.
        if (name == null)
            name = string.Empty;
    }
}
