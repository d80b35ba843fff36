/*
 * Builds a robot AI plane whose prefab, object name and display title all come from the spawn's
 * unit code. The AI is configured with Boss attributes at the spawn grade, and the plane is
 * registered with its camp and given a flight sound.
 */
using UnityEngine;

public class AIRobotCreator : IUnitCreator
{
    private static AIRobotCreator _instance;
    public static AIRobotCreator inst
    {
        get
        {
            if (_instance == null)
                _instance = new AIRobotCreator();

            return _instance;
        }
    }

    public override GameObject CreateUnit(UnitPos unitPos)
    {
        string unitCode = unitPos.unitCode;
        // The unit code is looked up directly as a plane name; no attribute record is consulted.
        string prefab_name = UnitCreatorFactory.GetRobotPrefabName(unitCode);

        //key参数取值
        Vector3 position = unitPos.position;
        Quaternion rotation = unitPos.rotation;
        Camps camp = unitPos.camp;
        bool isTarget = unitPos.isTarget;
        int grade = unitPos.grade;
        SpecificType specificType = SpecificType.RobotPlanes;
        // The localized enemy plane name for the unit code is shown in place of a rank title.
        string ranking = LocalizeUtils.GetEnemyPlaneName(unitCode);

        GameObject robotAirplane = Object.Instantiate(ResourcePool.inst.LoadResource("Prefabs/AIFighterPrefabs/" + prefab_name),
            position, rotation) as GameObject;


        robotAirplane.name = unitCode + "_" + robotAirplane.GetInstanceID();
        UnitManager unitManager = robotAirplane.GetComponent<UnitManager>();
        unitManager.InitUnitManager(UnitType.AIPlane, specificType, camp, isTarget, ranking);
        unitManager.unitAction.SetGrade(grade);

        AIControl aiControl = robotAirplane.GetComponent<AIControl>();
        // Robots reuse the Boss attribute category, so they get boss-level AI settings at their
        // grade.
        aiControl.SetIntelligent(NpcPlaneAttrType.Boss, grade);
        aiControl.SetUnitAction(NpcPlaneAttrType.Boss, unitManager.unitAction, grade, specificType, unitCode);

        AddToList(robotAirplane, camp, unitManager);

        unitManager.unitAction.flyAudio = AddFlySound(robotAirplane);

        return robotAirplane;
    }


}
