/*
 * Spawns a SAM prefab unit at the pose in a UnitPos. It starts the unit's ground AI state machine,
 * applies the grade to both that machine and the unit action, then hands the unit to AddToList
 * with its camp.
 */
using UnityEngine;

public class SamCreator : IUnitCreator
{
    private static SamCreator _instance;
    /// <summary>
    /// One shared creator, built on the first read of inst and returned on every later one.
    /// </summary>
    public static SamCreator inst
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SamCreator();
            }
            return _instance;
        }
    }

    public override GameObject CreateUnit(UnitPos unitPos)
    {
        Vector3 pos = unitPos.position;
        Quaternion rot = unitPos.rotation;
        Camps camp = unitPos.camp;
        int grade = unitPos.grade;

        GameObject groundUnit = Instantiate(Resources.Load("Prefabs/GroundUnitPrefabs/SAM", typeof(GameObject)), pos, rot) as GameObject;
        groundUnit.name = "Sam" + groundUnit.GetInstanceID();
        UnitManager unitManager = groundUnit.GetComponent<UnitManager>();
        unitManager.unitAction.SetGrade(grade);

		GrAIStateMachine grAIStateMachine = groundUnit.GetComponent<GrAIStateMachine>();
		grAIStateMachine.StartOfGrAIStateMachine();
		grAIStateMachine.SetGrade(grade);
		
		AddToList(groundUnit, camp, unitManager);

        return groundUnit;
    }
}
