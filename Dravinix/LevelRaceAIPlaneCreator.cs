/*
 * Builds a level-race AI plane. The spawn's grade field carries a plane id, which is resolved to a
 * plane name and prefab. The same id is then used as the unit's grade and as the AI level under
 * the LevelRace attribute type. The plane is registered with its camp and given a flight sound.
 */
using UnityEngine;

public class LevelRaceAIPlaneCreator : IUnitCreator
{

    private static LevelRaceAIPlaneCreator _instance;
    public static LevelRaceAIPlaneCreator inst
    {
        get
        {
            if (_instance == null)
                _instance = new LevelRaceAIPlaneCreator();

            return _instance;
        }
    }

    public override GameObject CreateUnit(UnitPos unitPos)
    {
        // In this mode the grade field holds a plane id rather than a difficulty grade.
        int planeId = unitPos.grade;
		// The name comes from the plane info table, not from an AI attribute record.
		string planeName = DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPlaneName(planeId);

        string planePrefabName = UnitCreatorFactory.GetGeneralPrefabName(planeName);


        //key的参数
        Vector3 position = unitPos.position;
        Quaternion rotation = unitPos.rotation;
        Camps camp = unitPos.camp;
        bool isTarget = unitPos.isTarget;
        SpecificType specificType = unitPos.specificType;

        GameObject airplane = Object.Instantiate(ResourcePool.inst.LoadResource("Prefabs/AIFighterPrefabs/" + planePrefabName),
            position, rotation) as GameObject;

        airplane.name = planeName + "_" + airplane.GetInstanceID();
        UnitManager unitManager = airplane.GetComponent<UnitManager>();
        unitManager.InitUnitManager(UnitType.AIPlane, specificType, camp, isTarget, string.Empty);
        // The plane id doubles as the grade, so the AI's strength follows which plane is being
        // raced.
        unitManager.unitAction.SetGrade(planeId);

        AIControl aiControl = airplane.GetComponent<AIControl>();
        aiControl.SetIntelligent(NpcPlaneAttrType.LevelRace, planeId);
        aiControl.SetUnitAction(NpcPlaneAttrType.LevelRace, unitManager.unitAction, planeId, specificType, planeName);

        AddToList(airplane, camp, unitManager);

        unitManager.unitAction.flyAudio = AddFlySound(airplane);

        return airplane;
    }


}
