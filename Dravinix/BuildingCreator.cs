/*
 * Spawns a ground unit whose prefab is chosen at run time by the UnitPos type name. It sets the
 * unit's grade and hands it to AddToList with its camp.
 */
using UnityEngine;

public class BuildingCreator : IUnitCreator
{
	private static BuildingCreator _instance;
	public static BuildingCreator inst
	{
		get
		{
			if (_instance == null)
			{
				_instance = new BuildingCreator();
			}
			return _instance;
		}
	}

	public override GameObject CreateUnit(UnitPos unitPos)
	{
		string type = unitPos.typeName;
		Vector3 pos = unitPos.position;
		Quaternion rot = unitPos.rotation;
		Camps camp = unitPos.camp;
		int grade = unitPos.grade;

		// typeName must name a prefab under Prefabs/GroundUnitPrefabs; for example, "Depot" loads
		// that prefab, and the object is named Depot followed by its instance ID.
		GameObject groundUnit = Instantiate(Resources.Load("Prefabs/GroundUnitPrefabs/" + type, typeof(GameObject)), pos, rot) as GameObject;
		groundUnit.name = type + groundUnit.GetInstanceID();
		UnitManager unitManager = groundUnit.GetComponent<UnitManager>();
		unitManager.unitAction.SetGrade(grade);

		AddToList(groundUnit, camp, unitManager);

		return groundUnit;
	}
}
