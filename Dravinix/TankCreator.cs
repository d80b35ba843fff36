/*
 * Spawns a tank from the Tank prefab at the UnitPos position and rotation, sets its grade, then
 * registers it with its camp through AddToList. inst lazily creates and reuses one shared creator.
 */
using UnityEngine;

public class TankCreator : IUnitCreator {

	private static TankCreator _instance;
	public TankCreator(){
	}
	public static TankCreator inst{
		get{
			if(_instance == null){
				_instance = new TankCreator();
			}
			return _instance;
		}
	}



	public override GameObject CreateUnit(UnitPos unitPos){
		Vector3 position = unitPos.position;
		Quaternion rotation = unitPos.rotation;
		Camps camp  = unitPos.camp;
		int grade = unitPos.grade;
		GameObject enemyUnit =  (GameObject)(Object.Instantiate(Resources.Load("Prefabs/GroundUnitPrefabs/Tank", typeof(GameObject)), position, rotation));
		// Appending the instance ID keeps names distinct between tanks.
		enemyUnit.name = "Tank_" + enemyUnit.GetInstanceID();
		UnitManager unitManager = enemyUnit.GetComponent<UnitManager>();
		unitManager.unitAction.SetGrade(grade);
		AddToList(enemyUnit, camp, unitManager);
		return enemyUnit;
	}
}
