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
}
