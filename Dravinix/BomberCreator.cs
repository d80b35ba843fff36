/*
 * Spawns a Bomber prefab at the pose in a UnitPos and initialises its UnitManager as an AI plane
 * of the given camp. It passes the grade to both its unit action and its EnemyAI2 component, then
 * hands the unit to AddToList.
 */
using UnityEngine;

public class BomberCreator : IUnitCreator
{
    private static BomberCreator _instance;
    public static BomberCreator inst
    {
        get
        {
            if (_instance == null)
            {
                _instance = new BomberCreator();
            }
            return _instance;
        }
    }

    public override GameObject CreateUnit(UnitPos unitPos)
    {
        Vector3 pos = unitPos.position;
        Quaternion rot = unitPos.rotation;
        Camps camp = unitPos.camp;
        bool isTarget = unitPos.isTarget;
        int grade = unitPos.grade;
        
        GameObject groundUnit = Instantiate(Resources.Load("Prefabs/GroundUnitPrefabs/Bomber", typeof(GameObject)), pos, rot) as GameObject;
        // The instance ID makes each name distinct; for example, ID 5120 gives "Bomber 5120", with
        // a space, which the other creators leave out.
        groundUnit.name = "Bomber " + groundUnit.GetInstanceID();
        UnitManager unitManager = groundUnit.GetComponent<UnitManager>();
        unitManager.InitUnitManager(UnitType.AIPlane, SpecificType.Planes, camp, isTarget, string.Empty);
        unitManager.unitAction.grade = grade;

        EnemyAI2 enemyAI = groundUnit.GetComponent<EnemyAI2>();
        enemyAI.setOrdinaryIntelligent(grade);

        AddToList(groundUnit, camp, unitManager);

        return groundUnit;
    }
}
