/*
 * Spawns a suicide unit. CreateUnit loads the Suicide prefab from Resources and places it at the
 * UnitPos position and rotation. It applies the unit's grade and registers it with its camp
 * through AddToList. inst lazily makes one shared creator.
 */
using UnityEngine;

public class SuicidePlaneCreator : IUnitCreator {

	private static SuicidePlaneCreator _instance;
	public SuicidePlaneCreator(){
	}
	public static SuicidePlaneCreator inst{
		get{
			if(_instance == null){
				_instance = new SuicidePlaneCreator();
			}
			return _instance;
		}
	}



	public override GameObject CreateUnit(UnitPos unitPos){
		Vector3 position = unitPos.position;
		Quaternion rotation = unitPos.rotation;
		Camps camp  = unitPos.camp;
		int grade = unitPos.grade;
		GameObject enemyUnit =  (GameObject)(Object.Instantiate(Resources.Load("Prefabs/GroundUnitPrefabs/Suicide", typeof(GameObject)), position, rotation));
		// The instance ID gives each spawned unit a distinct name within a session.
		enemyUnit.name = "Suicide_" + enemyUnit.GetInstanceID();
		UnitManager unitManager = enemyUnit.GetComponent<UnitManager>();
		unitManager.unitAction.SetGrade(grade);
		AddToList(enemyUnit, camp, unitManager);
		return enemyUnit;
	}
}
