/*
 * Spawns an AA_GUN prefab unit at the position and rotation in a UnitPos. It applies the grade to
 * both the unit action and the ground AI state machine, then hands the unit, its camp and its
 * UnitManager to AddToList. One shared creator is built lazily through inst.
 */
using UnityEngine;

public class AAGunCreator : IUnitCreator
{
    private static AAGunCreator _instance;
    public static AAGunCreator inst
    {
        get
        {
            if (_instance == null)
            {
				_instance = new AAGunCreator();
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

        GameObject groundUnit = Instantiate(Resources.Load("Prefabs/GroundUnitPrefabs/AA_GUN", typeof(GameObject)), pos, rot) as GameObject;
        groundUnit.name = "AA_Gun" + groundUnit.GetInstanceID();
        UnitManager unitManager = groundUnit.GetComponent<UnitManager>();
        unitManager.unitAction.SetGrade(grade);
        
		GrAIStateMachine grAIStateMachine = groundUnit.GetComponent<GrAIStateMachine>();
		// The state machine is started before SetGrade is called on it.
		grAIStateMachine.StartOfGrAIStateMachine();
		grAIStateMachine.SetGrade(grade);
		
		AddToList(groundUnit, camp, unitManager);

        return groundUnit;
    }
}
