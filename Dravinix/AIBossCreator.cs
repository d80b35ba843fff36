/*
 * Builds a boss AI plane from a spawn description. It picks the boss attribute record for the
 * grade, maps that record's plane name to a boss prefab, and instantiates the prefab. It then sets
 * up the unit manager with a rank title, configures the AI as a Boss type, and registers the plane
 * with its camp. Its looping flight sound goes on the child object "Fighter".
 */
using UnityEngine;

public class AIBossCreator : IUnitCreator
{
    private static AIBossCreator _instance;
    /// <summary>
    /// Lazily created on first access; every caller shares this one instance.
    /// </summary>
    public static AIBossCreator inst
    {
        get
        {
            if (_instance == null)
                _instance = new AIBossCreator();

            return _instance;
        }
    }

    public override GameObject CreateUnit(UnitPos unitPos)
    {
        AIPlaneAttr aiPlanetAttr = DataMgrSingleton<AIPlaneAttrMgr>.Inst.GetBossAIAttr(unitPos.grade);
        string bossPlaneName = aiPlanetAttr.GetPlaneName();

        // Plane names missing from the boss prefab table fall back to "BOSS1".
        string bossPrefabName = UnitCreatorFactory.GetBossPrefabName(bossPlaneName);

        //key参数取值
        Vector3 position = unitPos.position;
        Quaternion rotation = unitPos.rotation;
        Camps camp = unitPos.camp;
        bool isTarget = unitPos.isTarget;
        int grade = unitPos.grade;
        SpecificType specificType = SpecificType.BossPlanes;
        //boss有专属等级称号
        int trueGrade = unitPos.grade * 2;
        string ranking = DataMgrSingleton<CareerTaskMgr>.Inst.GetBossMilitaryRank(trueGrade) + " " + LanguageManager.inst.GetValue("Lv") + trueGrade;

        GameObject airplane = Object.Instantiate(ResourcePool.inst.LoadResource("Prefabs/AIFighterPrefabs/BOSS/" + bossPrefabName),
            position, rotation) as GameObject;

        airplane.name = bossPrefabName + "_" + airplane.GetInstanceID();
        UnitManager unitManager = airplane.GetComponent<UnitManager>();
        unitManager.InitUnitManager(UnitType.AIPlane, specificType, camp, isTarget, ranking);
        unitManager.unitAction.SetGrade(grade);

        AIControl aiControl = airplane.GetComponent<AIControl>();
        aiControl.SetIntelligent(NpcPlaneAttrType.Boss, grade);
        aiControl.SetUnitAction(NpcPlaneAttrType.Boss, unitManager.unitAction, grade, specificType, bossPlaneName);

        AddToList(airplane, camp, unitManager);
        // Transform.Find returns null when the prefab has no direct child named "Fighter", and
        // reading .gameObject on that throws.
        unitManager.unitAction.flyAudio = AddFlySound(airplane.transform.Find("Fighter").gameObject);

        return airplane;
    }

}
