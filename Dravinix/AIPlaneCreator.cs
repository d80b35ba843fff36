/*
 * Builds a regular AI plane from a spawn description. It looks up the attribute record for the
 * spawn's plane attribute type and grade, takes the prefab name for that record's plane, and
 * instantiates it. It then sets up the unit manager and AI with the same type and grade and
 * registers the plane with its camp. The flight sound goes on the root object.
 */
using UnityEngine;

public class AIPlaneCreator : IUnitCreator
{
    private static AIPlaneCreator _instance;
    public static AIPlaneCreator inst
    {
        get
        {
            if (_instance == null)
                _instance = new AIPlaneCreator();

            return _instance;
        }
    }

    public override GameObject CreateUnit(UnitPos unitPos)
    {
        NpcPlaneAttrType npcPlaneAttrType = unitPos.planeAttrType;
        // Both the attribute category and the grade come from the spawn data, so one spawn table
        // can mix different NPC kinds.
        AIPlaneAttr aiPlaneAttr = DataMgrSingleton<AIPlaneAttrMgr>.Inst.GetAIPlaneAttr(npcPlaneAttrType, unitPos.grade);

        string planeName = aiPlaneAttr.GetPlaneName();
        string planePrefabName = UnitCreatorFactory.GetGeneralPrefabName(planeName);

        //key的参数
        Vector3 position = unitPos.position;
        Quaternion rotation = unitPos.rotation;
        Camps camp = unitPos.camp;
        bool isTarget = unitPos.isTarget;
        int grade = unitPos.grade;
        // Unlike the boss and robot creators, the specific type comes from the spawn data rather
        // than being fixed.
        SpecificType specificType = unitPos.specificType;

        GameObject airplane = Object.Instantiate(ResourcePool.inst.LoadResource("Prefabs/AIFighterPrefabs/" + planePrefabName),
            position, rotation) as GameObject;
        airplane.name = planeName + "_" + airplane.GetInstanceID();
        
        UnitManager unitManager = airplane.GetComponent<UnitManager>();
        // Regular planes get an empty rank title.
        unitManager.InitUnitManager(UnitType.AIPlane, specificType, camp, isTarget, string.Empty);
        unitManager.unitAction.SetGrade(grade);

        AIControl aiControl = airplane.GetComponent<AIControl>();
        aiControl.SetIntelligent(npcPlaneAttrType, grade);
        aiControl.SetUnitAction(npcPlaneAttrType, unitManager.unitAction, grade, specificType, planeName);

        AddToList(airplane, camp, unitManager);

        unitManager.unitAction.flyAudio = AddFlySound(airplane);

        return airplane;
    }
}
