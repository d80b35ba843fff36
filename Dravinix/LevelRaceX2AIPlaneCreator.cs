/*
 * Builds an AI plane for the X2 level race. It always uses the LevelRaceX2 attribute type, looks
 * up that type's record at the spawn grade to get the plane and prefab names, and configures the
 * unit and AI at that grade. The plane is then registered with its camp and given a flight sound
 * on its root.
 */
using UnityEngine;

public class LevelRaceX2AIPlaneCreator : IUnitCreator
{

    private static LevelRaceX2AIPlaneCreator _instance;
    public static LevelRaceX2AIPlaneCreator inst
    {
        get
        {
            if (_instance == null)
                _instance = new LevelRaceX2AIPlaneCreator();

            return _instance;
        }
    }

    public override GameObject CreateUnit(UnitPos unitPos)
    {
        // Fixed attribute type: the spawn data's own planeAttrType is ignored here.
        NpcPlaneAttrType npcPlaneAttrType = NpcPlaneAttrType.LevelRaceX2;
        // The record is chosen by grade, so the grade decides which plane model appears as well as
        // how it behaves.
        AIPlaneAttr aiPlaneAttr = DataMgrSingleton<AIPlaneAttrMgr>.Inst.GetAIPlaneAttr(npcPlaneAttrType, unitPos.grade);

        int grade = unitPos.grade;
        string planeName = aiPlaneAttr.GetPlaneName();
        string planePrefabName = UnitCreatorFactory.GetGeneralPrefabName(planeName);

        //key的参数
        Vector3 position = unitPos.position;
        Quaternion rotation = unitPos.rotation;
        Camps camp = unitPos.camp;
        bool isTarget = unitPos.isTarget;
        SpecificType specificType = unitPos.specificType;

        // The loaded prefab is kept in a variable; Instantiate with `as` gives null if the loaded
        // asset is not a GameObject.
        var go = ResourcePool.inst.LoadResource("Prefabs/AIFighterPrefabs/" + planePrefabName);
        GameObject airplane = Object.Instantiate(go, position, rotation) as GameObject;
        
        airplane.name = planeName + "_" + airplane.GetInstanceID();
        UnitManager unitManager = airplane.GetComponent<UnitManager>();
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
