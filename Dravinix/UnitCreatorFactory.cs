/*
 * Maps plane names to prefab names and maps unit types to creators. Boss prefabs come from a fixed
 * table filled in the static constructor, with "BOSS1" as the fallback. The general, robot and
 * remote lookups all use the same plane prefab table in the data manager. GetCreator returns the
 * shared creator instance for a specific type, or null for any type not listed.
 */
using System.Collections.Generic;

public class UnitCreatorFactory
{
    private static Dictionary<string , string> bossPrefabDic ;
    private static Dictionary<string, string> generalPrefabDic;
	private static Dictionary<string, string> remotePrefabDic;


    private static UnitCreatorFactory _instance;

    public static UnitCreatorFactory inst
    {
        get
        {
            if (_instance == null)
                _instance = new UnitCreatorFactory();

            return _instance;
        }
    }

    /// <summary>
    /// The static constructor runs before the first use of any static member, so the boss table is
    /// always filled before GetBossPrefabName reads it.
    /// </summary>
    static UnitCreatorFactory()
    {
        bossPrefabDic = new Dictionary<string, string>();
        bossPrefabDic["J7"] = "BOSS1";
        bossPrefabDic["A10"] = "BOSS2";
        bossPrefabDic["F4"] = "BOSS3";
        bossPrefabDic["J10"] = "BOSS4";
        bossPrefabDic["F14"] = "BOSS5";
        bossPrefabDic["MIRAGE"] = "BOSS6";
        bossPrefabDic["F35"] = "BOSS7";
        bossPrefabDic["F16"] = "BOSS8";

    }

    public static string GetBossPrefabName(string _planeName)
    {
        // Matching is exact and case-sensitive: "F14" gives "BOSS5", while "f14" or an unknown
        // name gives "BOSS1".
        if (bossPrefabDic.ContainsKey(_planeName))
            return bossPrefabDic[_planeName];
        else
            return "BOSS1";
    }

    public static string GetGeneralPrefabName(string _planeName)
    {
        return DataMgrSingleton<PlayerPlanePrefabDataMgr>.Inst.GetPlanePrefabName(_planeName);
    }

    public static string GetRobotPrefabName(string _planeName)
    {
        // Same lookup as GetGeneralPrefabName; robot unit codes are treated as plane names.
        return DataMgrSingleton<PlayerPlanePrefabDataMgr>.Inst.GetPlanePrefabName(_planeName);
    }

    public static string GetRemotePrefabName(string _planeName)
    {
        return DataMgrSingleton<PlayerPlanePrefabDataMgr>.Inst.GetPlanePrefabName(_planeName);
    }

    public IUnitCreator GetCreator(SpecificType specificType)
    {
        IUnitCreator creator = null;
        // Both naval-battle types share NavalBattleNpcPlaneCreator, whose CreateUnit returns null.
        // Any type without a case leaves creator as null.
        switch (specificType)
        {
            case SpecificType.Planes:
                creator = AIPlaneCreator.inst;
                break;
            case SpecificType.RobotPlanes:
                creator = AIRobotCreator.inst;
                break;
            case SpecificType.BossPlanes:
                creator = AIBossCreator.inst;
                break;
            case SpecificType.LevelRacePlane:
                creator = LevelRaceAIPlaneCreator.inst;
                break;
            case SpecificType.AWEnemyPlane:
                creator = NavalBattleNpcPlaneCreator.inst;
                break;
            case SpecificType.AWPartnerPlane:
                creator = NavalBattleNpcPlaneCreator.inst;
                break;
            case SpecificType.LevelRaceX2Plane:
                creator = LevelRaceX2AIPlaneCreator.inst;
                break;
            default:
                break;
        }
        return creator;
    }
}
