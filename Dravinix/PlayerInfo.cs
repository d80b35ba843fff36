/*
 * Holds one player's match state: identity and loadout strings, level and point numbers, kill and
 * death counts, camp, network view id, health and transform. It can be built field by field, from
 * the local profile with only a plane and a pose, or from a space-separated string through
 * Utils.NetStringConstruct. ToString writes text with Utils.NetToString using the same separator.
 * GetActivePlane maps activePlaneIdx onto the three plane slots.
 */
using UnityEngine;
using System;

[Serializable]
public class PlayerInfo
{
    public string photonId;
    public string id;
    public string alias;
    public string playerTag;
    public string teamName;
    public string teamAvatar;
    public string avatar;
    public string plane1;
    public string plane2;
    public string plane3;
    public string cannonName;
    public string missileName;
    public string missileGrName;
    public int    level    = 0;
    public int    vspoint  = 0;
    public int    area     = 0;
    public string equipment;
    public string technology;
    public string premiumSnapshot;

    public int    killNum  = 0;
    public int    deadNum  = 0;

    public Camps  camp     = Camps.NULL;

    public int    viewID;

    public float  OriginalHP;
    public float  HP;   
    /// <summary>
    /// Both are value types, so neither is ever null. new Quaternion() is all zeros rather than
    /// identity, and only the full constructor replaces it with identity.
    /// </summary>
    public Vector3 position = new Vector3();
    public Quaternion rotation = new Quaternion();
    public int activePlaneIdx = 0; //主要飞机的plane索引

    /// <summary>
    /// Keeps the field initializers: camp NULL, counts and activePlaneIdx 0, viewID 0 and a zero
    /// rotation.
    /// </summary>
    public PlayerInfo() { }

    public PlayerInfo(
        string photonId,
        string id,
        string alias,
        string playerTag,
        string teamName,
        string teamAvatar,
        string avatar,
        string plane1,
        string plane2,
        string plane3,
        string cannonName,
        string missileName,
        string missileGrName,
        int level,
        int vspoint,
        int area,
        string equipment,
        string technology,
        string premiumSnapshot
     ) {
        this.photonId = photonId;
        this.id       = id;
        this.alias    = alias;
        this.playerTag= playerTag;
        this.teamName = teamName;
        this.teamAvatar = teamAvatar;
        this.avatar   = avatar;
        this.plane1   = plane1;
        this.plane2   = plane2;
        this.plane3   = plane3;
        this.cannonName = cannonName;
        this.missileName  = missileName;
        this.missileGrName = missileGrName;
        this.level    = level;
        this.vspoint  = vspoint;
        this.area     = area;
        this.equipment = equipment;
        this.technology = technology;
        this.premiumSnapshot = premiumSnapshot;

        this.killNum   = 0;
        this.deadNum   = 0;
        // Set to -1 here, whereas the other constructors leave viewID at 0.
        this.viewID    = -1;
        this.camp      = Camps.NULL;

        this.activePlaneIdx = 0;

        this.rotation = Quaternion.identity;
    }

    /// <summary>
    /// Fills only id, taken from UserProfile.inst, plane1 and the pose. plane2 and plane3 stay
    /// null, so GetActivePlane returns null if activePlaneIdx is later set to 1 or 2.
    /// </summary>
    public PlayerInfo(string plane1, Vector3 position, Quaternion  rotation)
    {
        this.id = UserProfile.inst.id.ToString();
        this.plane1 = plane1;
        this.position = position;
        this.rotation = rotation;
    }

    /// <summary>
    /// Delegates all field filling to Utils.NetStringConstruct with ' ' as the separator, the same
    /// one ToString passes to Utils.NetToString.
    /// </summary>
    public PlayerInfo(string json)
    {
        Utils.NetStringConstruct(this, json, ' ');
    }

    /// <summary>
    /// Index 0, 1 or 2 selects plane1, plane2 or plane3. Any other value, such as 3 or -1, logs an
    /// error and falls back to plane1 instead of throwing.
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

        Debug.LogError("invalid activePlaneIdx >>>" + activePlaneIdx);
        return plane1;
    }

    public override string ToString()
    {
        return Utils.NetToString(this, ' ');
    }
}
