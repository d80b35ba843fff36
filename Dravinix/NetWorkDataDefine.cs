/*
 * Defines the payloads exchanged between clients by RPC: a player's identity and loadout, a
 * spawned plane's state, a fired missile, and a damage event. Every pack derives from
 * SerializePropertyBase and has both a no-argument constructor and one that passes a string to the
 * base, so a pack can be rebuilt from received text. RpcCreatePlayerPlanePack extends the player
 * pack with health, pose and the index of the active plane slot.
 */
using UnityEngine;
using System;
using System.Reflection;

#region RPC Data

[Serializable]
public class RpcPlayerInfoPack : SerializePropertyBase
{
    public int viewID;
    public string ID;
    public string userId;
    public string userAlias;
    public string avatar;
    public string plane1;
    public string plane2;
    public string plane3;
    public string cannonName;
    public string missileName;
    public int level;
    public int VSRating;
    public string equipment;
    public string technology;
    public string premiumSnapshot;
    /// <summary>
    /// Stays Camps.NULL until a constructor or caller assigns a camp.
    /// </summary>
    public Camps camp = Camps.NULL;

    public int killNum;
    public int deadNum;

    public PersonType personType;
    
    public RpcPlayerInfoPack() { }
    public RpcPlayerInfoPack(string str)
        : base(str) { }

    /// <summary>
    /// Copies every argument into the matching field; viewID falls back to -1 when omitted, and
    /// killNum and deadNum start at 0.
    /// </summary>
    public RpcPlayerInfoPack(
        string userId,
        string userAlias,
        string avatar,
        string plane1,
        string plane2,
        string plane3,
        string cannonName,
        string missileName,
        int level,
        int VSRating,
        string equipment,
        string technology,
        string premiumSnapshot,
        PersonType personType,
        Camps camp,
        string ID,
        int viewID = -1)
    {
        this.userId = userId;
        this.userAlias = userAlias;
        this.avatar = avatar;
        this.plane1 = plane1;
        this.plane2 = plane2;
        this.plane3 = plane3;
        this.cannonName = cannonName;
        this.missileName = missileName;
        this.level = level;
        this.VSRating = VSRating;
        this.equipment = equipment;
        this.technology = technology;
        this.premiumSnapshot = premiumSnapshot;
        this.personType = personType;
        this.camp = camp;
        this.ID = ID;
        this.viewID = viewID;
    }

    public GameObject gameObject { get; set; }
}

[Serializable]
public class RpcCreatePlayerPlanePack : RpcPlayerInfoPack
{
    public float OriginalHP;

    public float HP;
    public Vector3 position;
    public Quaternion rotation;
    public int activePlaneIdx;

    public RpcCreatePlayerPlanePack() { }
    public RpcCreatePlayerPlanePack(string str) : base(str) { }

    /// <summary>
    /// Maps slot 0, 1 and 2 to plane1, plane2 and plane3. Any other value, for example 3 after all
    /// three planes were used, logs an error and still returns plane1, so callers always get a
    /// name.
    /// </summary>
    public string GetActivePlane()
    {
        if (activePlaneIdx == 0)
        {
            return plane1;
        }
        else if (activePlaneIdx == 1)
        {
            return plane2;
        }
        else if (activePlaneIdx == 2)
        {
            return plane3;
        }
        
        MyDebug.Debug.LogError("invalid activePlaneIdx >>>" + activePlaneIdx);
        return plane1;
    }
}

public class RpcMissilePack : SerializePropertyBase
{
    public MissileProperty missileProperty;
    public Camps camp = Camps.NULL;
    public string targetStr;
    public string firerStr;
    public int viewID;
    public string gameObjectName;
    public bool isLeft;
    public string plane;

    public RpcMissilePack() { }
    public RpcMissilePack(string str) : base(str) { }
}

public class RpcDamagePack : SerializePropertyBase
{
    public string damageName;
    public float damage;
    public int ds;

    public RpcDamagePack() { }
    public RpcDamagePack(string str) : base(str) { }

    /// <summary>
    /// ds travels as a raw int and is cast only when DamageSource defines that value; an int with
    /// no matching member becomes DamageSource.Unknown instead of an undefined enum value.
    /// </summary>
    public DamageSource GetDamageSource()
    {
        if (Enum.IsDefined(typeof(DamageSource), ds))
        {
            return (DamageSource)ds;
        }

        return DamageSource.Unknown;
    }
}

#endregion
