/*
 * Spawns a Carrier prefab at the pose and camp given by a UnitPos, sets its grade through the unit
 * action and hands it to AddToList. Unlike the AA gun and SAM creators, it starts no ground AI
 * state machine.
 */
using UnityEngine;

public class CarrierCreator : IUnitCreator
{
    private static CarrierCreator _instance;
    public static CarrierCreator inst
    {
        get
        {
            if (_instance == null)
            {
                _instance = new CarrierCreator();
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

        GameObject groundUnit = Instantiate(Resources.Load("Prefabs/GroundUnitPrefabs/Carrier", typeof(GameObject)), pos, rot) as GameObject;
        groundUnit.name = "Carrier" + groundUnit.GetInstanceID();
        UnitManager unitManager = groundUnit.GetComponent<UnitManager>();
        unitManager.unitAction.SetGrade(grade);

        AddToList(groundUnit, camp, unitManager);

        return groundUnit;
    }
}
