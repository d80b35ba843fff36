/*
 * Routes config file reads either to text files under the ConfigFile folder of
 * Application.dataPath or to ConfigFileAssetManager, picked per call by UseLocalFile. As written
 * UseLocalFile returns false, so reads, byte loads and existence checks all go to the asset
 * manager. ReloadAllConfig walks a fixed list of config managers and makes each one reload its
 * data.
 */
using UnityEngine;

public class ConfigDataHelper
{
    /// <summary>
    /// Each method below checks this flag on every call. A constant false sends all of them down
    /// the ConfigFileAssetManager branch.
    /// </summary>
    public static bool UseLocalFile
    {
        get
        {
            bool bRet = false;
            return bRet;
        }
    }

    public static string ReadFileContent(string _fileName)
    {
        if (UseLocalFile)
        {
            // The file name is appended to the ConfigFile folder, so "Plane" becomes dataPath +
            // "/ConfigFile/Plane". How the extension is matched is left to TextFileHelper.
            string ret = TextFileHelper.ReadTextFromFileIgnoreSuffix(Application.dataPath +  "/ConfigFile/" + _fileName);
            return ret;
        }
        else
        {
            return ConfigFileAssetManager.inst.LoadText(_fileName);
        }
    }

    public static byte[] ReadBytes(string fileName)
    {
        if (UseLocalFile)
        {
            string filecontent = ReadFileContent(fileName);            
            // In the local branch the text is read first and then turned into UTF-8 bytes. A
            // missing file gives null here instead of passing null to GetBytes, which would throw
            // ArgumentNullException.
            return filecontent != null ? System.Text.Encoding.UTF8.GetBytes(filecontent) : null;
        }
        else
        {
            return ConfigFileAssetManager.inst.LoadBytes(fileName);
        }
    }

    public static bool IsFileExist(string fileName)
    {
        if (UseLocalFile)
        {
            // Uses the same path rule as ReadFileContent, so an existence check and a later read
            // look at the same file.
            return TextFileHelper.IsFileExistIgnoreSuffix(Application.dataPath + "/ConfigFile/" + fileName);
        }
        else
        {
            return ConfigFileAssetManager.inst.IsFileExist(fileName);
        }
    }

    public static void ReloadAllConfig()
    {
        // ManualReload creates a manager that was never accessed and then reloads it. The calls
        // run one after another in this order, so a manager whose LoadConfig reads another manager
        // sees earlier entries already reloaded and later ones still holding their old data.
        DataMgrSingleton<EquipmentAttrMgr>.ManualReload();
        DataMgrSingleton<ExchangeRateMgr>.ManualReload();
        DataMgrSingleton<BossWaveDataMgr>.ManualReload();
        DataMgrSingleton<COWaveDataMgr>.ManualReload();
        DataMgrSingleton<CareerTaskMgr>.ManualReload();
        DataMgrSingleton<DuelDataMgr>.ManualReload();
        DataMgrSingleton<ScuffleDataMgr>.ManualReload();
        DataMgrSingleton<SurvivalWaveDataMgr>.ManualReload();
        DataMgrSingleton<AIActionParaMgr>.ManualReload();
        DataMgrSingleton<AIPlaneAttrMgr>.ManualReload();
        DataMgrSingleton<OnlineRobotParaMgr>.ManualReload();
        DataMgrSingleton<ExpDataMgr>.ManualReload();
        DataMgrSingleton<PlaneCommonAttr>.ManualReload();
        DataMgrSingleton<PlaneEtcInfoMgr>.ManualReload();
        DataMgrSingleton<PlaneParameterMgr>.ManualReload();
        DataMgrSingleton<CrystalRewardMgr>.ManualReload();
        DataMgrSingleton<PremiumDataMgr>.ManualReload();
        DataMgrSingleton<TechnologyAttrMgr>.ManualReload();
        DataMgrSingleton<TechnologyLimitMgr>.ManualReload();
        DataMgrSingleton<TechnologyPriceMgr>.ManualReload();
        DataMgrSingleton<TechnologyTreeMgr>.ManualReload();
        DataMgrSingleton<WeaponAttrMgr>.ManualReload();
        DataMgrSingleton<AchievementDataMgr>.ManualReload();
        DataMgrSingleton<DailyBonusDataMgr>.ManualReload();
        DataMgrSingleton<IapBonusDataMgr>.ManualReload();
        DataMgrSingleton<GiftDataManager>.ManualReload();
        DataMgrSingleton<LevelRaceDataMgr>.ManualReload();
        DataMgrSingleton<LevelRaceDiffMgr>.ManualReload();
        DataMgrSingleton<LevelRaceExtraBonusMgr>.ManualReload();
        DataMgrSingleton<GameEtcCfgMgr>.ManualReload();
        DataMgrSingleton<PlayerPlanePrefabDataMgr>.ManualReload();
        DataMgrSingleton<LabWeaponAttrMgr>.ManualReload();

        DataMgrSingleton<AntiWarshipRobotParaMgr>.ManualReload();

        DataMgrSingleton<NavalBattleUnitCoordMgr>.ManualReload();
        DataMgrSingleton<NavalBattleDataMgr>.ManualReload();
        DataMgrSingleton<NavalBattleDramaTxtMgr>.ManualReload();

        DataMgrSingleton<PhotonParamMgr>.ManualReload();
        DataMgrSingleton<EtcParam>.ManualReload();
        DataMgrSingleton<PlaneSizeMgr>.ManualReload();

        DataMgrSingleton<PlaneRudderAngleDataMgr>.ManualReload();

        DataMgrSingleton<AIMoveStateParamMgr>.ManualReload();

        DataMgrSingleton<LevelRaceX2DataMgr>.ManualReload();

        DataMgrSingleton<TerrainCloudParamMgr>.ManualReload();

        DataMgrSingleton<PvpBonusPkgCfgMgr>.ManualReload();

        DataMgrSingleton<IAPProductManager>.ManualReload();
        DataMgrSingleton<FestivalShopAddDataMgr>.ManualReload();
        DataMgrSingleton<FestivalPlaneDataMgr>.ManualReload();
        DataMgrSingleton<FestivalPushPackDataMgr>.ManualReload();
        DataMgrSingleton<FestivalMonthlyDataMgr>.ManualReload();
        // LuaScriptMgr is reloaded last, after every table-based manager above it.
        DataMgrSingleton<LuaScriptMgr>.ManualReload();
    }
}
