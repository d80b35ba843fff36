/*
 * ICfgData mapping plane, coat and weapon ids to prefab, texture and material names. It also gives
 * display positions, rotations and scales for the hangar and airport views.
 */
using UnityEngine;

namespace Dravinix
{
    public interface IPlaneMiscCfgData : ICfgData
    {
        //获得某架飞机的影子贴图
        string GetPlaneShadowTexture(int planeId);
        //获得飞意各模型和飞机所带武器的名字
        string GetPlanePrefabName(int planeId);
        string GetPlaneTextureName(int coatId);
        string GetPlaneMaterialName(int coatId);
        /// <summary>
        /// There are two ways to reach a missile prefab: from a plane prefab name string, or from a
        /// plane id; each also takes the missile name.
        /// </summary>
        string GetMissilePrefabNameWithPlanePrefabName(string planePrefabName, string missileName);
        string GetMissilePrefabPathWithPlaneName(int planeId, string missileName);
        string GetWeaponId2Name(int weaponId);
        Vector3 GetPlaneDisplayPosition(int planeId);
        Vector3 GetPlaneDisplayRotation(int planeId);
        Vector3 GetPlaneShadowDisplayPosition(int planeId);
        Vector3 GetPlaneShadowDisplayScale(int planeId);
        Vector3 GetPlaneEngineFlamePosition(int planeId);
        Vector3 GetPlaneEngineFlameScale(int planeId);

        /// <summary>
        /// These scales are plain floats, while GetPlaneShadowDisplayScale and
        /// GetPlaneEngineFlameScale return Vector3.
        /// </summary>
        float GetHangarPlaneScale(int planeId);
        float GetAirportPlaneScale(int planeId);

        Vector3 GetPlaneShadowPosition_Hangar(int planeId);
        float GetPlaneShadowScale_Hangar(int planeId);
        Vector3 GetPlaneShadowPosition_Airport(int planeId);
        float GetPlaneShadowScale_Airport(int planeId);

        Vector3 GetPlaneDisplayPosition_Airport(int planeId);
    }
}
