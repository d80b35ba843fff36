/*
 * Lazily created singleton factory that spawns a destroyer at the given position and rotation,
 * sets its grade through the unit's action component, and registers it under its camp with
 * AddToList. The friend-or-enemy choice compares against the camp held by the GameInfo singleton.
 */
using UnityEngine;

/// <summary>
/// The prefab variant depends on the camp: "Destroyer_Friend" for the player's camp,
/// "Destroyer_Enemy" for any other.
/// </summary>
public class DestroyerCreator : IUnitCreator
{
    private static DestroyerCreator _instance;
    public static DestroyerCreator inst
    {
        get
        {
            if (_instance == null)
            {
                _instance = new DestroyerCreator();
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

        GameObject groundUnit = Instantiate(Resources.Load("Prefabs/GroundUnitPrefabs/Destroyer_" + (camp == MonoSingleton<GameInfo>.inst.camp ? "Friend" : "Enemy"), typeof(GameObject)), pos, rot) as GameObject;
        // The name leaves out the Friend or Enemy suffix, so both variants get the "Destroyer"
        // prefix followed by the instance ID.
        groundUnit.name = "Destroyer" + groundUnit.GetInstanceID();
        UnitManager unitManager = groundUnit.GetComponent<UnitManager>();
        unitManager.unitAction.SetGrade(grade);
        AddToList(groundUnit, camp, unitManager);

        return groundUnit;
    }
}
