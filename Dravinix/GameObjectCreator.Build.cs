using UnityEngine;
using System.Collections.Generic;
using Dravinix;

public static partial class GameObjectCreator
{
    static PlayerPlaneHierarchyKeeper CreateLocalPlayerPlane(Dictionary<byte, object> parameters)
    {
        return InstantiateLocalPlayerPlane(GetPosition(parameters), Quaternion.Euler(GetEulerAngles(parameters)));
    }

    static AIPlaneHierarchyKeeper CreateNpcPlane(Dictionary<byte, object> parameters)
    {
        return InstantiateNpcPlane(GetPosition(parameters), GetEulerAngles(parameters));
    }

    static NpcBuildingHierarchyKeeper CreateNpcBuilding(Dictionary<byte, object> parameters)
    {
        return InstantiateUnit<NpcBuildingHierarchyKeeper>("Building", parameters);
    }

    static MissileBatteryHierarchyKeeper CreateNpcMissileBattery(Dictionary<byte, object> parameters)
    {
        return InstantiateUnit<MissileBatteryHierarchyKeeper>("MissileBattery", parameters);
    }

    static CannonBatteryHierarchyKeeper CreateNpcCannonBattery(Dictionary<byte, object> parameters)
    {
        return InstantiateUnit<CannonBatteryHierarchyKeeper>("CannonBattery", parameters);
    }

    /// <summary>
    /// Places a copy of the game prefab at the unit's position and angles; null when the prefab
    /// cannot be loaded.
    /// </summary>
    static T InstantiateUnit<T>(string prefabName, Dictionary<byte, object> parameters) where T : UnitHierarchyKeeper
    {
        GameObject prefab = Loader.GameEctPrefabLoader(prefabName);
        if (prefab == null)
        {
            Debug.LogError(prefabName + " not exit ");
            return null;
        }
        GameObject unit = GameObject.Instantiate(prefab, GetPosition(parameters), Quaternion.Euler(GetEulerAngles(parameters)));
        return unit.GetComponent<T>();
    }

    static Vector3 GetPosition(Dictionary<byte, object> parameters)
    {
        return (Vector3)parameters[(byte)HashCodeMgr.NetEventParam.Index.Position];
    }

    static Vector3 GetEulerAngles(Dictionary<byte, object> parameters)
    {
        return (Vector3)parameters[(byte)HashCodeMgr.NetEventParam.Index.EulerAngles];
    }

    /// <summary>
    /// A plane of the older Photon match from its player info: the local player's own plane, or a
    /// mirror that another client steers.
    /// </summary>
    public static GameObject CreatePlayerPlane(ref PlayerInfo info, bool isLocal)
    {
        if (isLocal)
        {
            return CreateLocalPlayerPlaneInOfflineMode(GetActivePlaneId(info), info.position, info.rotation.eulerAngles).gameObject;
        }
        return BuildPlayerInfoPlane(info, UnitManType.Player, CreateMirrorPlayerPlane);
    }

    /// <summary>
    /// A robot of the older Photon match: an AI plane on the client that made it, a mirror on the
    /// others.
    /// </summary>
    public static GameObject CreateVirtualPlayerPlane(ref PlayerInfo info, bool isLocal)
    {
        return BuildPlayerInfoPlane(info, UnitManType.Npc, isLocal ? CreateVirtualPlayerPlane : (System.Func<Dictionary<byte, object>, UnitHierarchyKeeper>)CreateMirrorPlayerPlane);
    }

    /// <summary>
    /// The match sends only the plane's hit points (and its jamming values, set by the caller).
    /// </summary>
    static GameObject BuildPlayerInfoPlane(PlayerInfo info, UnitManType manType, System.Func<Dictionary<byte, object>, UnitHierarchyKeeper> create)
    {
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();
        parameters.Add((byte)HashCodeMgr.NetEventParam.Index.UnitType, (byte)Dravinix.UnitType.Plane);
        parameters.Add((byte)HashCodeMgr.NetEventParam.Index.ControlType, (byte)manType);
        parameters.Add((byte)HashCodeMgr.NetEventParam.Index.CampId, info.camp == Camps.Blue ? Camp.Blue : info.camp == Camps.Red ? Camp.Red : Camp.Null);
        parameters.Add((byte)HashCodeMgr.NetEventParam.Index.UnitName, info.alias);
        parameters.Add((byte)HashCodeMgr.NetEventParam.Index.HashCode, HashCodeMgr.GetHashCode(info.id));
        parameters.Add((byte)HashCodeMgr.NetEventParam.Index.Position, info.position);
        parameters.Add((byte)HashCodeMgr.NetEventParam.Index.EulerAngles, info.rotation.eulerAngles);
        parameters.Add((byte)HashCodeMgr.NetEventParam.Index.PlaneProperty, new Dravinix.PlaneProperty { Id = GetActivePlaneId(info), HP = info.OriginalHP });
        parameters.Add((byte)HashCodeMgr.NetEventParam.Index.CurrentHP, info.HP);
        UnitHierarchyKeeper keeper = create(parameters);
        keeper.UnitManager.BuildUnit(parameters);
        return keeper.gameObject;
    }

    /// <summary>
    /// The info names its three planes; activePlaneIdx picks the one flown now.
    /// </summary>
    static int GetActivePlaneId(PlayerInfo info)
    {
        string planeName = info.activePlaneIdx == 1 ? info.plane2 : info.activePlaneIdx == 2 ? info.plane3 : info.plane1;
        return DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPlaneEtcInfo(planeName).Id;
    }
}
