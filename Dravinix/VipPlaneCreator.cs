/*
 * Spawns a unit from the VipPlane prefab at the UnitPos position and rotation. It applies the
 * grade and registers the unit with its camp via AddToList. inst lazily builds one shared creator
 * on first use.
 */
using UnityEngine;

public class VipPlaneCreator : IUnitCreator {

	private static VipPlaneCreator _instance;
	public VipPlaneCreator(){
	}
	public static VipPlaneCreator inst{
		get{
			if(_instance == null){
				_instance = new VipPlaneCreator();
			}
			return _instance;
		}
	}


	public override GameObject CreateUnit(UnitPos unitPos){
		Vector3 position = unitPos.position;
		Quaternion rotation = unitPos.rotation;
		Camps camp  = unitPos.camp;
		int grade = unitPos.grade;
		GameObject enemyUnit =  (GameObject)(Object.Instantiate(Resources.Load("Prefabs/GroundUnitPrefabs/VipPlane", typeof(GameObject)), position, rotation));
		// The instance ID suffix gives each spawned object its own name.
		enemyUnit.name = "VipPlanePlane" + enemyUnit.GetInstanceID();
		UnitManager unitManager = enemyUnit.GetComponent<UnitManager>();
		unitManager.unitAction.SetGrade(grade);
		AddToList(enemyUnit, camp, unitManager);
		return enemyUnit;
	}
}
