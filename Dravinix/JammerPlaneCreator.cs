/*
 * Spawns a JammerPlane prefab at the pose in a UnitPos, sets its grade on the unit action and
 * hands it with its camp to AddToList. All calls go through one lazily created shared instance.
 */
using UnityEngine;

public class JammerPlaneCreator : IUnitCreator
{

    private static JammerPlaneCreator _instance;
    public static JammerPlaneCreator inst
    {
        get
        {
            if (_instance == null)
            {
              _instance = new JammerPlaneCreator();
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

        GameObject groundUnit = Instantiate(Resources.Load("Prefabs/GroundUnitPrefabs/JammerPlane", typeof(GameObject)), pos, rot) as GameObject;
        // The name uses the creator's class name as its prefix; for example, ID 5120 gives
        // JammerPlaneCreator5120.
        groundUnit.name = "JammerPlaneCreator" + groundUnit.GetInstanceID();
        UnitManager unitManager = groundUnit.GetComponent<UnitManager>();
        unitManager.unitAction.SetGrade(grade);
        AddToList(groundUnit, camp, unitManager);

        return groundUnit;
    }
}
