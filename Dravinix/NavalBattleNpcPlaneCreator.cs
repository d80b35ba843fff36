using UnityEngine;

/// <summary>
/// Builds naval-battle planes through two dedicated methods instead of CreateUnit. Enemies are made
/// from a plane model id and a level, always in the Red camp and marked as targets. Partners are
/// made by plane name in the player's camp, with their level taken from the plane's info id. Both
/// go through CreatePlane. Unlike the other creators, CreatePlane registers the plane in the camp
/// list before initializing the unit manager, and sets the unit action before the AI intelligence.
/// </summary>
public class NavalBattleNpcPlaneCreator : IUnitCreator
{

    private static NavalBattleNpcPlaneCreator _instance;
    public static NavalBattleNpcPlaneCreator inst
    {
        get
        {
            if (_instance == null)
                _instance = new NavalBattleNpcPlaneCreator();

            return _instance;
        }
    }

    public override GameObject CreateUnit(UnitPos unitPos)
    {
        // The factory maps both naval-battle types to this creator, but CreateUnit only logs and
        // returns null; callers must use CreateEnemyNpc or CreatePartner.
        Debug.LogError("Do not invoke this method");
        return null;
    }

    public GameObject CreateEnemyNpc(int planeModel, int level, Vector3 pos, Quaternion rot)
    {
        UnitType unitType = UnitType.AIPlane;
        SpecificType specType = SpecificType.AWEnemyPlane;
        NpcPlaneAttrType planeAttrType = NpcPlaneAttrType.AWEnemy;
        // Red is hard-coded, so AddToList tags these planes as friends if the player's own camp is
        // Red.
        Camps camp = Camps.Red;

        string planeName = DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPlaneName(planeModel);

        return CreatePlane( planeName, camp, unitType, specType, planeAttrType , level, true, pos, rot);
    }

    public GameObject CreatePartner(string planeName, Vector3 pos, Quaternion rot)
    {
        UnitType unitType = UnitType.AIPlane;
        SpecificType specType = SpecificType.AWPartnerPlane;
        NpcPlaneAttrType planeAttrType = NpcPlaneAttrType.AWPartner;
        Camps camp = GameInfo.inst.camp;
        PlaneEtcInfo planeInfo = DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPlaneEtcInfo( planeName );
        // The partner's level is its plane info id, for example id 5 gives level 5. A name missing
        // from the table gives level 1.
        int level = planeInfo != null ? planeInfo.Id : 1;

        return CreatePlane(planeName, camp, unitType, specType, planeAttrType, level, false, pos, rot );
    }

    private GameObject CreatePlane( string planeName, Camps camp, UnitType unitType, SpecificType specType, NpcPlaneAttrType planeAttrType ,
        int level , bool isTarget, Vector3 pos, Quaternion rot)
    {
        string planePrefabName = UnitCreatorFactory.GetGeneralPrefabName( planeName );
        // The direct cast throws if the loaded asset is not a GameObject, and the following
        // lookups throw if it is null.
        GameObject planePrefab = (GameObject)ResourcePool.inst.LoadResource("Prefabs/AIFighterPrefabs/" + planePrefabName);

        GameObject plane = Object.Instantiate(planePrefab, pos, rot) as GameObject;
        plane.name = planeName + "_" + plane.GetInstanceID();
        UnitManager unitManager = plane.GetComponent<UnitManager>();
        AddToList(plane, camp, unitManager);

        unitManager.InitUnitManager(unitType, specType, camp, isTarget, string.Empty);
        unitManager.unitAction.SetGrade(level);
        unitManager.unitAction.flyAudio = AddFlySound( plane );

        AIControl ai = plane.GetComponent<AIControl>();
        ai.SetUnitAction( planeAttrType, unitManager.unitAction, level, specType, planeName );
        ai.SetIntelligent( planeAttrType, level );
        return plane;
    }
    
}
