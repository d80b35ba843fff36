/*
 * Works out which plane names a battle needs, in three lists: the player's planes, the NPC planes
 * and the boss planes. Each public method reads the current mode from the BeforeGameInfo singleton
 * and hands off to a helper for that mode. Player helpers read saved plane choices from record
 * managers. NPC helpers read mission, wave and AI attribute tables. Several helpers merge names
 * through AddArrToList or AddListToList, so those results skip blank names and hold each name
 * once, in first-seen order. The class keeps no state beyond its single instance, so each call
 * rebuilds its list from current data.
 */
using MyDebug;
using System.Collections.Generic;

public class BattlefieldPlaneMgr
{
    /// <summary>
    /// Single instance, created on the first read of Inst; the private constructor keeps other
    /// classes from making a second one.
    /// </summary>
    private static BattlefieldPlaneMgr _inst;
    private BattlefieldPlaneMgr()
    {

    }

    public static BattlefieldPlaneMgr Inst
    {
        get
        {
            if (_inst == null)
            {
                _inst = new BattlefieldPlaneMgr();
            }
            return _inst;
        }
    }
    #region 加载

    /// <summary>
    /// 玩家用哪些飞机
    /// </summary>
    /// <returns></returns>
    public List<string> GetPayerPlaneListToPool()
    {
        // SURVIVAL and the BOSS/DUEL/CANNON_ONLY/SCUFFLE group both add
        // PlaneRecordMgr.CurrentPlane directly, without the blank or duplicate check the helpers
        // apply.
        List<string> planeNameList = new List<string>();
        GameModes gameMode = MonoSingleton<BeforeGameInfo>.inst.GameMode;
        switch (gameMode)
        {
            case GameModes.TUTORIAL:
                planeNameList.Add(TutorialMgr.Inst.GetTutorialPlane());
                break;
            case GameModes.SURVIVAL:
                planeNameList.Add(Singleton<PlaneRecordMgr>.inst.CurrentPlane);
                break;
            case GameModes.BOSS:
            case GameModes.DUEL:
            case GameModes.CANNON_ONLY:
            case GameModes.SCUFFLE:
                planeNameList.Add(Singleton<PlaneRecordMgr>.inst.CurrentPlane);
                break;
            case GameModes.PHOTON_VER_1V1:
            case GameModes.PHOTON_VER_2V2:
                planeNameList.AddRange(GetPlayerPlaneList_Pvp());
                break;
            case GameModes.LEVEL_RACE:
                planeNameList.AddRange(GetPlayerPlaneList_LevelRace());
                break;
            case GameModes.LEVEL_RACE_X2:
                planeNameList.AddRange(GetPlayerPlaneList_LevelRaceX2());
                break;
            case GameModes.LABS_NAVAL_BATTLE:
                planeNameList.AddRange(GetPlayerPlaneList_NavalBattle());
                break;
            default:
                // An unhandled mode logs an error and falls back to every name PlaneEtcInfoMgr
                // knows.
                Debug.LogError("需要为新模式增加玩家飞机缓存逻辑");
                planeNameList.AddRange(AllPlane());
                break;
        }
        return planeNameList;
    }

    /// <summary>
    /// npc 用哪些飞机
    /// </summary>
    /// <returns></returns>
    public List<string> GetNpcPlaneListToPool()
    {
        List<string> planeNameList = new List<string>();
        GameModes gameMode = MonoSingleton<BeforeGameInfo>.inst.GameMode;
        switch (gameMode)
        {
            case GameModes.TUTORIAL:
                planeNameList.AddRange(GetNpcPlaneList_Tutorial());
                break;
            case GameModes.SURVIVAL:
                // Survival takes NPC names straight from the wave table's unique-plane list, with
                // no further filtering here.
                planeNameList.AddRange(DataMgrSingleton<SurvivalWaveDataMgr>.Inst.GetUniquePlaneList());
                break;
            case GameModes.BOSS:
                planeNameList.AddRange(GetNpcPlaneList_Boss());
                break;
            case GameModes.CANNON_ONLY:
                planeNameList.AddRange(GetNpcPlaneList_CannonOnly());
                break;
            case GameModes.SCUFFLE:
                planeNameList.AddRange(GetNpcPlaneList_Scuffle());
                break;
            case GameModes.DUEL:
                planeNameList.AddRange(GetNpcPlaneList_Duel());
                break;
            case GameModes.PHOTON_VER_1V1:
            case GameModes.PHOTON_VER_2V2:
                planeNameList.AddRange(GetNpcPlaneList_Pvp());
                break;
            case GameModes.LEVEL_RACE:
                planeNameList.AddRange(GetNpcPlaneList_LevelRace());
                break;
            case GameModes.LEVEL_RACE_X2:
                planeNameList.AddRange(GetNpcPlaneList_LevelRaceX2());
                break;
            case GameModes.LABS_NAVAL_BATTLE:
                planeNameList.AddRange(GetNpcPlaneList_NavalBattle());
                break;
            default:
                // Same fallback as the player list: log, then every known plane name.
                Debug.LogError("需要为新模式增加 npc 飞机缓存逻辑");
                planeNameList.AddRange(AllPlane());
                break;
        }
        return planeNameList;
    }

    /// <summary>
    /// Boss
    /// </summary>
    /// <returns></returns>
    public List<string> GetBossPlaneListToPool()
    {
        List<string> nameList = new List<string>();
        GameModes gameMode = MonoSingleton<BeforeGameInfo>.inst.GameMode;
        // Only BOSS mode has a boss; in every other mode the list comes back empty.
        if (gameMode == GameModes.BOSS)
        {
            // The mission index picks the boss wave data, and its BossPlaneID selects the boss AI
            // attributes that name the planes. Those names are copied one by one without
            // filtering.
            int mission = MonoSingleton<BeforeGameInfo>.inst.missionIndex;
            BossWaveData bossData = DataMgrSingleton<BossWaveDataMgr>.Inst.GetBossWaveData(mission);
            int id = bossData.BossPlaneID;
            AIPlaneAttr attr = DataMgrSingleton<AIPlaneAttrMgr>.Inst.GetBossAIAttr(id);
            List<string> planeNames = attr.GetPlaneNameList();
            foreach (string name in planeNames)
            {
                nameList.Add(name);
            }
        }
        return nameList;
    }
    #endregion

    #region 辅助方法
    /// <summary>
    /// Copies every name from PlaneEtcInfoMgr.PlaneNames into a new list, used as the fallback for
    /// modes the switches don't handle.
    /// </summary>
    private List<string> AllPlane()
    {
        List<string> list = new List<string>();
        foreach (string name in DataMgrSingleton<PlaneEtcInfoMgr>.Inst.PlaneNames)
        {
            list.Add(name);
        }
        return list;
    }

    // 每一项都不为空，且不重复
    private void AddArrToList(string[] arr, List<string> list)
    {
        // A null array or list makes this do nothing. Otherwise blank entries are dropped and
        // items already present are skipped, keeping first-seen order: {"A", "", "A", "B"} into an
        // empty list gives ["A", "B"].
        if (arr != null && list != null)
        {
            foreach (string item in arr)
            {
                if (!string.IsNullOrEmpty(item) && !list.Contains(item))
                {
                    list.Add(item);
                }
            }
        }
    }

    /// <summary>
    /// Same filtering as AddArrToList, but the source is a list; when several sources are merged
    /// into one target, the target stays free of repeats.
    /// </summary>
    void AddListToList(List<string> listFrom, List<string> listTo)
    {
        if (listFrom != null && listTo != null)
        {
            foreach (string item in listFrom)
            {
                if (!string.IsNullOrEmpty(item) && !listTo.Contains(item))
                {
                    listTo.Add(item);
                }
            }
        }
    }
    #endregion

    #region 玩家飞机

    #region pvp
    /// <summary>
    /// Reads the three saved slots, Plane1 to Plane3. An empty slot or a plane picked twice is
    /// dropped, so the result holds zero to three names.
    /// </summary>
    private List<string> GetPlayerPlaneList_Pvp()
    {
        List<string> list = new List<string>();
        string[] arr = { Singleton<PlaneRecordMgr>.inst.Plane1, Singleton<PlaneRecordMgr>.inst.Plane2, Singleton<PlaneRecordMgr>.inst.Plane3 };
        AddArrToList(arr, list);
        return list;
    }
    #endregion

    #region 拉力赛
    // 拉力赛普通
    private List<string> GetPlayerPlaneList_LevelRace()
    {
        // Race data is found by the selected race type and mission index. The slots are then read
        // with the data's own RaceType, not with BeforeGameInfo.levelRaceType. Slots 0 to 2 are
        // filtered by AddArrToList.
        List<string> list = new List<string>();
        int id = MonoSingleton<BeforeGameInfo>.inst.missionIndex;
        LevelRaceData data = DataMgrSingleton<LevelRaceDataMgr>.Inst.GetLevelRaceData(BeforeGameInfo.inst.levelRaceType, id);
        string[] arr = { LevelRaceRecordMgr.Inst.GetChoosePlane(data.RaceType, 0), LevelRaceRecordMgr.Inst.GetChoosePlane(data.RaceType, 1), LevelRaceRecordMgr.Inst.GetChoosePlane(data.RaceType, 2) };
        AddArrToList(arr, list);
        return list;
    }
    // 拉力赛-自由竞速
    private List<string> GetPlayerPlaneList_LevelRaceX2()
    {
        // Free racing reads only slot 0, keyed straight by BeforeGameInfo.levelRaceType, so the
        // list has at most one name.
        List<string> list = new List<string>();
        var type = BeforeGameInfo.inst.levelRaceType;
        string[] arr = { LevelRaceRecordMgr.Inst.GetChoosePlane(type, 0) };
        AddArrToList(arr, list);
        return list;
    }
    #endregion

    #region 绿海突击
    private List<string> GetPlayerPlaneList_NavalBattle()
    {
        List<string> list = new List<string>();
        // The player's saved level for this mission chooses the level bean. Its planeCategory is
        // passed to each of the three slot lookups.
        int id = BeforeGameInfo.inst.missionIndex;
        int lev = NavalBattleRecordMgr.Inst.GetMissionLevel(id);
        NavalBattleLevelBean levelData = DataMgrSingleton<NavalBattleDataMgr>.Inst.GetNavalBattleLevelBean(id, lev);
        string[] arr =
        {
            NavalBattlePlaneRecordMgr.Inst.GetChoosePlane(0, id, levelData.planeCategory),
            NavalBattlePlaneRecordMgr.Inst.GetChoosePlane(1, id, levelData.planeCategory),
            NavalBattlePlaneRecordMgr.Inst.GetChoosePlane(2, id, levelData.planeCategory),
        };
        AddArrToList(arr, list);
        return list;
    }
    #endregion
    #endregion

    #region NPC 飞机

    #region 新手教学
    private List<string> GetNpcPlaneList_Tutorial()
    {
        // Tutorial NPCs use the survival AI attribute table at the level TutorialMgr reports. The
        // list from GetPlaneNameList is returned directly, without filtering.
        int lev = TutorialMgr.Inst.GetNPCLevel();
        AIPlaneAttr attr = DataMgrSingleton<AIPlaneAttrMgr>.Inst.GetSurvivalAIAttr(lev);
        return attr.GetPlaneNameList();
    }
    #endregion

    #region Boss(NPC)
    private List<string> GetNpcPlaneList_Boss()
    {
        List<string> nameList = new List<string>();
        int mission = MonoSingleton<BeforeGameInfo>.inst.missionIndex;
        BossWaveData bossData = DataMgrSingleton<BossWaveDataMgr>.Inst.GetBossWaveData(mission);
        // Waves are numbered from 1 to MaxWave inclusive, so a MaxWave of 0 yields an empty list.
        for (int i = 1; i <= bossData.MaxWave; i++)
        {
            NPCWaveItem npc = bossData.GetNPCWaveItem(i);
            // The lookup doesn't depend on j. For an Amount of 3 the same level is merged three
            // times, and AddListToList keeps one copy. An Amount of 0 leaves that wave's level out
            // entirely.
            for (int j = 0; j < npc.Amount; j++)
            {
                int lev = npc.Level;
                AIPlaneAttr attr = DataMgrSingleton<AIPlaneAttrMgr>.Inst.GetOrdinaryAIAttr(lev);
                AddListToList(attr.GetPlaneNameList(), nameList);
            }
        }
        return nameList;
    }
    #endregion

    #region 雷舰模式
    private List<string> GetNpcPlaneList_CannonOnly()
    {
        List<string> nameList = new List<string>();
        int mission = MonoSingleton<BeforeGameInfo>.inst.missionIndex;
        COWaveData bossData = DataMgrSingleton<COWaveDataMgr>.Inst.GetCOWaveData(mission);
        // Covers waves 1 to MaxWave inclusive. Each wave may list several NPC entries, and each
        // entry's level selects ordinary AI attributes whose names are merged without repeats.
        for (int i = 1; i <= bossData.MaxWave; i++)
        {
            List<NPCWaveItem> list = bossData.GetNpcList(i);
            foreach (NPCWaveItem item in list)
            {
                int lev = item.Level;
                AIPlaneAttr attr = DataMgrSingleton<AIPlaneAttrMgr>.Inst.GetOrdinaryAIAttr(lev);
                AddListToList(attr.GetPlaneNameList(), nameList);
            }
        }
        return nameList;
    }
    #endregion

    #region 乱斗
    private List<string> GetNpcPlaneList_Scuffle()
    {
        List<string> nameList = new List<string>();
        int id = BeforeGameInfo.inst.missionIndex;
        ScuffleData data = DataMgrSingleton<ScuffleDataMgr>.Inst.GetScuffleData(id);
        // Names are copied from the scuffle data as they are, with no blank or duplicate check.
        nameList.AddRange(data.NpcNameList);
        return nameList;
    }
    #endregion

    #region 对战
    private List<string> GetNpcPlaneList_Duel()
    {
        List<string> nameList = new List<string>();
        int id = MonoSingleton<BeforeGameInfo>.inst.missionIndex;
        DuelData data = DataMgrSingleton<DuelDataMgr>.Inst.GetDuelData(id);
        // Duel has a single NPC opponent plane, added unchecked.
        nameList.Add(data.NpcPlane);
        return nameList;
    }
    #endregion

    #region Pvp 们
    private List<string> GetNpcPlaneList_Pvp()
    {
        List<string> list = new List<string>();
        List<PlayerInfo> playerList = MonoBehaviourSingleton<PhotonDataMgr>.inst.GetAllPlayer();
        foreach (var item in playerList)
        {
            // Every player except the local one counts as an opponent, found by comparing the
            // PlayerInfo id string with the profile id turned into a string. Each opponent's three
            // slots go through AddArrToList, so a plane shared by two opponents appears once.
            if (item.id != UserProfile.inst.id.ToString())
            {
                string[] arr = { item.plane1, item.plane2, item.plane3 };
                AddArrToList(arr, list);
            }
        }
        return list;
    }
    #endregion

    #region 拉力赛common
    private List<string> GetNpcPlaneList_LevelRace()
    {
        List<string> list = new List<string>();
        int id = MonoSingleton<BeforeGameInfo>.inst.missionIndex;
        LevelRaceData data = DataMgrSingleton<LevelRaceDataMgr>.Inst.GetLevelRaceData(BeforeGameInfo.inst.levelRaceType, id);
        // Each plane ID in the race data is mapped to a name. This loop has no duplicate or blank
        // check, so a repeated ID yields a repeated name.
        for (int i = 0; i < data.PlaneList.Count; i++)
        {
            int planeid = data.PlaneList[i];
            string name = DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPlaneName(planeid);
            list.Add(name);
        }
        return list;
    }
    #endregion

    #region 拉力赛 自由竞速
    /// <summary>
    /// 拉力赛自由竞速，npc飞机列表
    /// </summary>
    /// <returns></returns>
    private List<string> GetNpcPlaneList_LevelRaceX2()
    {
        List<string> list = new List<string>();
        int id = MonoSingleton<BeforeGameInfo>.inst.missionIndex;
        // X2 race data is keyed by race type alone, and the mission index then picks the level
        // inside it. That level's aiLev selects the LevelRaceX2 AI attributes that name the NPC
        // planes.
        LevelRaceX2Data data = DataMgrSingleton<LevelRaceX2DataMgr>.Inst.GetLevelRaceX2Data(BeforeGameInfo.inst.levelRaceType);
        LevelRaceX2LevelData levelData = data.GetLevelData(id);
        NpcPlaneAttrType npcAttrType = NpcPlaneAttrType.LevelRaceX2;
        AIPlaneAttr npcAttr = DataMgrSingleton<AIPlaneAttrMgr>.Inst.GetAIPlaneAttr(npcAttrType, levelData.aiLev);
        AddListToList(npcAttr.GetPlaneNameList(), list);
        return list;
    }
    #endregion

    #region 绿海突击
    private List<string> GetNpcPlaneList_NavalBattle()
    {
        List<string> list = new List<string>();
        int id = BeforeGameInfo.inst.missionIndex;
        int level = NavalBattleRecordMgr.Inst.GetMissionLevel(id);
        NavalBattleBean missionBean = DataMgrSingleton<NavalBattleDataMgr>.Inst.GetNavalBattleBean(id);
        NavalBattleLevelBean levelBean = missionBean.GetLevelBean(level);
        // Enemy planes come from each subtask's enemyPlaneModel ID. Each ID is turned into a name
        // and added once.
        foreach (var item in levelBean.subtaskList)
        {
            int enemyID = item.enemyPlaneModel;
            string name = DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPlaneName(enemyID);
            if (!list.Contains(name))
            {
                list.Add(name);
            }
        }
        // The chosen wingman planes, one per slot up to WingmanPlaneCnt, also go into the NPC
        // list, skipping names already present.
        for (int i = 0; i < NavalBattlePlaneRecordMgr.Inst.WingmanPlaneCnt; i++)
        {
            string name = NavalBattlePlaneRecordMgr.Inst.GetWingmanChoosedPlane(i);
            if (!list.Contains(name))
            {
                list.Add(name);
            }
        }
        return list;
    }
    #endregion
    #endregion
}
