/*
 * Builds battle units from parameter dictionaries keyed by NetEventParam indices. For the offline
 * local player it gathers the loadout, coat, equipment, technology and premium data from the
 * profile managers and configuration tables. It turns them into plane and weapon property objects
 * and packs them into one dictionary, which goes first to CreateLocalPlayerPlane and then to the
 * new unit's BuildUnit. Offline NPCs follow the same route: common keys come from an
 * NpcUnitCreateInfo and property keys are chosen by unit type. Mirror and virtual player planes
 * reuse the NPC plane prefab, and boss ids map to prefab names through a fixed table.
 */
using UnityEngine;
using System.Collections.Generic;
using Dravinix;

public static partial class GameObjectCreator
{
    /// <summary>
    /// Maps boss ids 1 to 24 onto eight prefab names that repeat every eight ids, so an id n in
    /// range uses BOSSk with k = (n - 1) % 8 + 1; for example ids 9 and 17 both give BOSS1 and id
    /// 24 gives BOSS8. Ids outside the table are handled by GetBossPrefabName.
    /// </summary>
    static readonly Dictionary<int, string> bossPrefabDic = new Dictionary<int, string>()
    {
        {1,"BOSS1" },
        {2,"BOSS2" },
        {3,"BOSS3" },
        {4,"BOSS4" },
        {5,"BOSS5" },
        {6,"BOSS6" },
        {7,"BOSS7" },
        {8,"BOSS8" },
        {9,"BOSS1" },
        {10,"BOSS2" },
        {11,"BOSS3" },
        {12,"BOSS4" },
        {13,"BOSS5" },
        {14,"BOSS6" },
        {15,"BOSS7" },
        {16,"BOSS8" },
        {17,"BOSS1" },
        {18,"BOSS2" },
        {19,"BOSS3" },
        {20,"BOSS4" },
        {21,"BOSS5" },
        {22,"BOSS6" },
        {23,"BOSS7" },
        {24,"BOSS8" }
    };

    /// <summary>
    /// Loads the Player prefab and places a copy at the given pose, returning its
    /// PlayerPlaneHierarchyKeeper. The result is null after an error log when the prefab is
    /// missing, and also null when the copy has no such component.
    /// </summary>
    static PlayerPlaneHierarchyKeeper InstantiateLocalPlayerPlane(Vector3 position, Quaternion rotation)
    {

        GameObject copyPlane = Loader.GameEctPrefabLoader("Player");
        if (copyPlane != null)
        {
            GameObject localPlayer = GameObject.Instantiate(copyPlane, position, rotation);

            PlayerPlaneHierarchyKeeper keeper = localPlayer.GetComponent<PlayerPlaneHierarchyKeeper>();
            return keeper;
        }

        Debug.LogError("Player not exit ");
        return null;

    }
    /// <summary>
    /// 创建玩家飞机
    /// </summary>
    /// <param name="planeId"></param>
    /// <param name="position"></param>
    /// <param name="eulerAngle"></param>
    /// <param name="lifeCount"></param>
    public static PlayerPlaneHierarchyKeeper CreateLocalPlayerPlaneInOfflineMode(int planeId, Vector3 position, Vector3 eulerAngle, int lifeCount = 1)
    {

        // Every key is added with Add, so each index may appear only once; adding the same index
        // twice throws an ArgumentException.
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();
        parameters.Add((byte)HashCodeMgr.NetEventParam.Index.UnitType, (byte)Dravinix.UnitType.Plane);
        parameters.Add((byte)HashCodeMgr.NetEventParam.Index.ControlType, (byte)UnitManType.Player);
        // The offline local player always joins the blue camp, is named by the profile alias, and
        // gets a hash code derived from the user id.
        parameters.Add((byte)HashCodeMgr.NetEventParam.Index.CampId, Camp.Blue);
        parameters.Add((byte)HashCodeMgr.NetEventParam.Index.UnitName, Singleton<UserProfile>.Inst.UserAlias);
        parameters.Add((byte)HashCodeMgr.NetEventParam.Index.HashCode, HashCodeMgr.GetHashCode(Identifys.UserId));
        parameters.Add((byte)HashCodeMgr.NetEventParam.Index.Position, position);
        parameters.Add((byte)HashCodeMgr.NetEventParam.Index.EulerAngles, eulerAngle);

        // 取武器
        int activeMissile = -1;
        int activeMissileGr = -1;
        int activeCannon = -1;
        int activeDecoy = -1;
        // The tutorial ignores the player's profile and uses fixed weapon ids for all four slots,
        // while every other mode reads the active weapon of each type from the local user profile;
        // the -1 defaults are overwritten on both branches.
        if (BattleContext.GameMode == GameMode.TUTORIAL)
        {
            activeMissile = 13;
            activeCannon = 23;
            activeMissileGr = 33;
            activeDecoy = 43;
        }
        else
        {
            activeMissile = ProfileMgr.LocalUserProfile.GetActiveWeapon(Dravinix.WeaponType.Missile);
            activeMissileGr = ProfileMgr.LocalUserProfile.GetActiveWeapon(Dravinix.WeaponType.MissileGr);
            activeCannon = ProfileMgr.LocalUserProfile.GetActiveWeapon(Dravinix.WeaponType.Cannon);
            activeDecoy = ProfileMgr.LocalUserProfile.GetActiveWeapon(Dravinix.WeaponType.Decoy);
        }

        // The active coat is looked up per plane id and feeds the plane property, and through
        // coatParaWrapper it also feeds the missile and cannon properties.
        int coatId = ProfileMgr.CoatProfile.GetActiveCoat(planeId);

        // Free weapons are the ones the price configuration lists for each type; they are carried
        // alongside the active loadout as a second set of weapon properties.
        int freeMissile = CfgDataCollection.GetWeaponPriceCfgData().GetFreeWeapon(Dravinix.WeaponType.Missile);
        int freeMissileGr = CfgDataCollection.GetWeaponPriceCfgData().GetFreeWeapon(Dravinix.WeaponType.MissileGr);
        int freeCannon = CfgDataCollection.GetWeaponPriceCfgData().GetFreeWeapon(Dravinix.WeaponType.Cannon);
        int freeDecoy = CfgDataCollection.GetWeaponPriceCfgData().GetFreeWeapon(Dravinix.WeaponType.Decoy);

        // The wrappers and tables fetched here are shared inputs for the Config calls below, so
        // the plane and all weapon properties are computed from the same wrapped profile data.
        Dravinix.EquipmentAttrWrapper equipParaWrapper = new Dravinix.EquipmentAttrWrapper(ProfileMgr.EquipmentProfile.GetEquipmentRecordDic());
        Dravinix.TechnologyParaWrapper techParaWrapper = new Dravinix.TechnologyParaWrapper(ProfileMgr.TechnologyProfile.GetTechRecordDic(planeId), CfgDataCollection.GetTechAttrCfgData());
        Dravinix.PremiumSnapshot premiumSnapshot = ProfileMgr.PremiumProfile.Snapshot;
        CoatAttrWrapper coatParaWrapper = new CoatAttrWrapper(ProfileMgr.CoatProfile.GetActiveCoat(planeId), CfgDataCollection.GetCoatAttrCfgData());
        PlaneCommonAttrCfgData planeCommonCfgData = CfgDataCollection.GetPlaneCommonAttrCfgData();
        PlaneParameterCfgData planeParameter = CfgDataCollection.GetPlaneParameterCfgData();
        WeaponAttrCfgData weaponAttrCfgData = CfgDataCollection.GetWeaponAttrCfgData();
        MissileColliderSizeCfgData missileColliderSizeCfgData = CfgDataCollection.GetMissileColliderSizeCfgData();

        var premiumCfgData = CfgDataCollection.GetPremiumCfgData();

        // 取属性
        var gameMode = BattleContext.GameMode;
        Dravinix.PlaneProperty planeProperty = PropertyCfg.ConfigPlaneProperty(planeId, coatId, equipParaWrapper, techParaWrapper, coatParaWrapper, premiumSnapshot, planeParameter, planeCommonCfgData, CfgDataCollection.GetEquipmentAttrCfgData(), CfgDataCollection.GetPremiumCfgData());
        var propertyCfg = ProfileMgr.WeaponProfile;

        // Missile and ground-missile properties come from the same ConfigMissileProperty call and
        // differ only in the weapon id passed; the decoy needs only the weapon table and the
        // weapon profile.
        Dravinix.MissileProperty activeMissileProperty = PropertyCfg.ConfigMissileProperty(planeId, activeMissile, techParaWrapper, coatParaWrapper, premiumSnapshot, weaponAttrCfgData, planeParameter, planeCommonCfgData, premiumCfgData, missileColliderSizeCfgData, propertyCfg, gameMode);
        Dravinix.MissileProperty activeMissileGrProperty = PropertyCfg.ConfigMissileProperty(planeId, activeMissileGr, techParaWrapper, coatParaWrapper, premiumSnapshot, weaponAttrCfgData, planeParameter, planeCommonCfgData, premiumCfgData, missileColliderSizeCfgData, propertyCfg, gameMode);
        CannonProperty activeCannonProperty = PropertyCfg.ConfigCannonProperty(planeId, activeCannon, techParaWrapper, coatParaWrapper, premiumSnapshot, weaponAttrCfgData, planeParameter, planeCommonCfgData, premiumCfgData, propertyCfg);
        DecoyProperty activeDecoyProperty = PropertyCfg.ConfigDecoyPropery(planeId, activeDecoy, weaponAttrCfgData, propertyCfg);

        // When the free weapon of a type is also the active one, the active property is reused
        // instead of being configured again. For example, if both missile ids are equal,
        // ConfigMissileProperty runs once for missiles and the free and active keys get the same
        // property.
        Dravinix.MissileProperty freeMissileProperty = activeMissileProperty;
        if (freeMissile != activeMissile)
        {
            freeMissileProperty = PropertyCfg.ConfigMissileProperty(planeId, freeMissile, techParaWrapper, coatParaWrapper, premiumSnapshot, weaponAttrCfgData, planeParameter, planeCommonCfgData, premiumCfgData, missileColliderSizeCfgData, propertyCfg, gameMode);
        }
        Dravinix.MissileProperty freeMissileGrProperty = activeMissileGrProperty;
        if (freeMissileGr != activeMissileGr)
        {
            freeMissileGrProperty = PropertyCfg.ConfigMissileProperty(planeId, freeMissileGr, techParaWrapper, coatParaWrapper, premiumSnapshot, weaponAttrCfgData, planeParameter, planeCommonCfgData, premiumCfgData, missileColliderSizeCfgData, propertyCfg, gameMode);
        }
        CannonProperty freeCannonProperty = activeCannonProperty;
        if (freeCannon != activeCannon)
        {
            freeCannonProperty = PropertyCfg.ConfigCannonProperty(planeId, freeCannon, techParaWrapper, coatParaWrapper, premiumSnapshot, weaponAttrCfgData, planeParameter, planeCommonCfgData, premiumCfgData, propertyCfg);
        }
        DecoyProperty freeDecoyProperty = activeDecoyProperty;
        if (freeDecoy != activeDecoy)
        {
            freeDecoyProperty = PropertyCfg.ConfigDecoyPropery(planeId, freeDecoy, weaponAttrCfgData, propertyCfg);
        }

        parameters.Add((byte)HashCodeMgr.NetEventParam.Index.PlaneProperty, planeProperty);
        // CurrentHP starts equal to the configured HP, cast to float, so the plane spawns with its
        // full configured value.
        parameters.Add((byte)HashCodeMgr.NetEventParam.Index.CurrentHP, (float)planeProperty.HP);
        parameters.Add((byte)HashCodeMgr.NetEventParam.Index.MissileProperty, activeMissileProperty);
        parameters.Add((byte)HashCodeMgr.NetEventParam.Index.MissileGrProperty, activeMissileGrProperty);
        parameters.Add((byte)HashCodeMgr.NetEventParam.Index.CannonProperty, activeCannonProperty);
        parameters.Add((byte)HashCodeMgr.NetEventParam.Index.DecoyProperty, activeDecoyProperty);
        parameters.Add((byte)HashCodeMgr.NetEventParam.Index.FreeMissileProperty, freeMissileProperty);
        parameters.Add((byte)HashCodeMgr.NetEventParam.Index.FreeMissileGrProperty, freeMissileGrProperty);
        parameters.Add((byte)HashCodeMgr.NetEventParam.Index.FreeCannonProperty, freeCannonProperty);
        parameters.Add((byte)HashCodeMgr.NetEventParam.Index.FreeDecoyProperty, freeDecoyProperty);
        // lifeCount is 1 when the caller passes none.
        parameters.Add((byte)HashCodeMgr.NetEventParam.Index.LifeCount, lifeCount);

        // 创建出来，不同的UnitType只是换个UnitController
        PlayerPlaneHierarchyKeeper localPlayer = CreateLocalPlayerPlane(parameters);
        // BuildUnit receives the same dictionary used to create the plane, so it runs after
        // creation and sees every key added above.
        localPlayer.UnitManager.BuildUnit(parameters);
        // The player's commands (swipes, weapons, cameras) operate this plane.
        MonoSingletonAC<FightOperateController>.Inst.SetPlayer(localPlayer.RootObj);

        return localPlayer;
    }

    /// <summary>
    /// Only Position and EulerAngles are read here, and both must be present as Vector3 values or
    /// the lookup or cast throws. The NPC plane prefab is instantiated and the object referenced by
    /// its Control field is destroyed, which in Unity takes effect at the end of the frame.
    /// </summary>
    public static UnitHierarchyKeeper CreateMirrorPlayerPlane(Dictionary<byte, object> parameters)
    {
        Vector3 position = (Vector3)parameters[(byte)HashCodeMgr.NetEventParam.Index.Position];
        Vector3 eulerAngle = (Vector3)parameters[(byte)HashCodeMgr.NetEventParam.Index.EulerAngles];

        AIPlaneHierarchyKeeper localPlayer = InstantiateNpcPlane(position, eulerAngle);
        GameObject.Destroy(localPlayer.Control);

        return localPlayer;
    }

    /// <summary>
    /// 云同步镜像飞机（暂时云都是虚体，直接最简的AI飞机的良二次封装就行）
    /// </summary>
    /// <param name="parameters"></param>
    /// <returns></returns>
    public static UnitHierarchyKeeper CreateVirtualPlayerPlane(Dictionary<byte, object> parameters)
    {
        // Passes the parameters unchanged to CreateNpcPlane; unlike CreateOfflineNpcUnit,
        // BuildUnit is not called here.
        return CreateNpcPlane(parameters);
    }

    /// <summary>
    /// Falls back to BOSS1 for any id not in the table, for example 0 or 25, so a prefab name is
    /// always returned.
    /// </summary>
    public static string GetBossPrefabName(int bossId)
    {
        if (bossPrefabDic.ContainsKey(bossId)){
            return bossPrefabDic[bossId];
        }else
        {
            return "BOSS1";
        }
    }

    /// <summary>
    /// Creates an offline NPC of the given unit type with UnitManType.Npc. Any unit type not
    /// handled below returns null without adding anything to the scene.
    /// </summary>
    public static UnitHierarchyKeeper CreateOfflineNpcUnit(NpcUnitCreateInfo createInfo)
    {
        // The keys added before the type check are common to every unit type; the rotation is
        // stored as Euler angles and ControlType is always Npc.
        Dictionary<byte, object> dict = new Dictionary<byte, object>();
        dict.Add((byte)HashCodeMgr.NetEventParam.Index.HashCode, createInfo.hashCode);

        dict.Add((byte)HashCodeMgr.NetEventParam.Index.UnitType, (byte)createInfo.unitType);
        dict.Add((byte)HashCodeMgr.NetEventParam.Index.AiType, createInfo.aiID);
        dict.Add((byte)HashCodeMgr.NetEventParam.Index.UnitFlag, createInfo.unitFlag);
        dict.Add((byte)HashCodeMgr.NetEventParam.Index.CampId, createInfo.camp);
        dict.Add((byte)HashCodeMgr.NetEventParam.Index.Position, createInfo.position);
        dict.Add((byte)HashCodeMgr.NetEventParam.Index.EulerAngles, createInfo.rotation.eulerAngles);
        dict.Add((byte)HashCodeMgr.NetEventParam.Index.ControlType, (byte)UnitManType.Npc);
        if (createInfo.unitType == Dravinix.UnitType.Plane)
        {
            // A null or empty alias both count as missing and are replaced by the localized
            // EnemyPlane text.
            dict.Add((byte)HashCodeMgr.NetEventParam.Index.UnitName, string.IsNullOrEmpty(createInfo.alias) ? LanguageManager.GetValue("EnemyPlane") : createInfo.alias);
            dict.Add((byte)HashCodeMgr.NetEventParam.Index.BindScore, createInfo.bindScore);
            int aiId = createInfo.aiID;
            int unitId = createInfo.unitId;
            var gameMode = BattleContext.GameMode;

            AIPlaneAttrCfgData aiPlaneAttrCfgData = CfgDataCollection.GetAIPlaneAttrCfgData();
            PlaneParameterCfgData planeParameter = CfgDataCollection.GetPlaneParameterCfgData();
            PlaneCommonAttrCfgData planeCommonCfgData = CfgDataCollection.GetPlaneCommonAttrCfgData();
            MissileColliderSizeCfgData missileColliderSizeCfgData = CfgDataCollection.GetMissileColliderSizeCfgData();
            WeaponAttrCfgData weaponAttrCfgData = CfgDataCollection.GetWeaponAttrCfgData();

            // NPC plane properties are read from the AI plane attribute table by AI id and unit
            // id, not from any player profile, and each call also receives the current game mode.
            Dravinix.PlaneProperty property = PropertyCfg.ConfigNpcPlane_PlaneProperty(aiId, unitId, aiPlaneAttrCfgData, planeParameter, gameMode);
            CannonProperty cannonProperty = PropertyCfg.ConfigNpcPlane_CannonProperty(aiId, unitId, aiPlaneAttrCfgData, planeParameter, planeCommonCfgData, gameMode);
            Dravinix.MissileProperty missileProperty = PropertyCfg.ConfigNpcPlane_MissileProperty(aiId, unitId, false, weaponAttrCfgData, aiPlaneAttrCfgData, missileColliderSizeCfgData, planeParameter, planeCommonCfgData, gameMode);
            DecoyProperty decoyProperty = PropertyCfg.ConfigNpcPlane_DecoyProperty(aiId, aiPlaneAttrCfgData,weaponAttrCfgData);

            // The NPC plane gets cannon, missile and decoy properties but no free-weapon or
            // ground-missile keys, unlike the local player.
            dict.Add((byte)HashCodeMgr.NetEventParam.Index.PlaneProperty, property);
            dict.Add((byte)HashCodeMgr.NetEventParam.Index.CurrentHP, (float)property.HP);
            dict.Add((byte)HashCodeMgr.NetEventParam.Index.CannonProperty, cannonProperty);
            dict.Add((byte)HashCodeMgr.NetEventParam.Index.MissileProperty, missileProperty);
            dict.Add((byte)HashCodeMgr.NetEventParam.Index.DecoyProperty, decoyProperty);
            // CreateNpcPlane runs before BuildUnit, which then reads this same dictionary.
            AIPlaneHierarchyKeeper npcPlane = CreateNpcPlane(dict);
            npcPlane.UnitManager.BuildUnit(dict);
            return npcPlane;
        }
        else if (createInfo.unitType == Dravinix.UnitType.Building)
        {
            Dravinix.UnitProperty unitProperty;
            // Buildings store their UnitProperty under the PlaneProperty key, as the battery
            // branches below also do, so that key holds the main property for every unit type
            // handled here.
            PropertyCfg.ConfigBuilding(createInfo.aiID, out unitProperty, CfgDataCollection.GetBaseGuardBattleUnitAttrCfgData());
            dict.Add((byte)HashCodeMgr.NetEventParam.Index.PlaneProperty, unitProperty);
            dict.Add((byte)HashCodeMgr.NetEventParam.Index.CurrentHP, (float)unitProperty.HP);
            NpcBuildingHierarchyKeeper npcBuild = CreateNpcBuilding(dict);
            npcBuild.UnitManager.BuildUnit(dict);
            return npcBuild;
        }
        else if (createInfo.unitType == Dravinix.UnitType.MissileBattery)
        {
            // 配置属性
            Dravinix.UnitProperty property;
            Dravinix.MissileProperty missileProperty;

            // One call fills both the battery's unit property and its missile property from its AI
            // id, using the base guard table.
            PropertyCfg.ConfigMissileBattery(createInfo.aiID, out property, out missileProperty, CfgDataCollection.GetBaseGuardBattleUnitAttrCfgData(), CfgDataCollection.GetPlaneCommonAttrCfgData());
            dict.Add((byte)HashCodeMgr.NetEventParam.Index.PlaneProperty, property);
            dict.Add((byte)HashCodeMgr.NetEventParam.Index.CurrentHP, (float)property.HP);
            dict.Add((byte)HashCodeMgr.NetEventParam.Index.MissileProperty, missileProperty);
            MissileBatteryHierarchyKeeper missileBattery = CreateNpcMissileBattery(dict);
            missileBattery.UnitManager.BuildUnit(dict);

            return missileBattery;
        }
        else if (createInfo.unitType == Dravinix.UnitType.CannonBattery)
        {
            // 配置属性
            Dravinix.UnitProperty property;
            CannonProperty cannonProperty;

            // The cannon battery mirrors the missile battery branch but stores a CannonProperty
            // under the CannonProperty key.
            PropertyCfg.ConfigCannonBattery(createInfo.aiID, out property, out cannonProperty, CfgDataCollection.GetBaseGuardBattleUnitAttrCfgData());
            dict.Add((byte)HashCodeMgr.NetEventParam.Index.PlaneProperty, property);
            dict.Add((byte)HashCodeMgr.NetEventParam.Index.CurrentHP, (float)property.HP);
            dict.Add((byte)HashCodeMgr.NetEventParam.Index.CannonProperty, cannonProperty);
            CannonBatteryHierarchyKeeper cannonBattery = CreateNpcCannonBattery(dict);
            cannonBattery.UnitManager.BuildUnit(dict);

            return cannonBattery;
        }

        return null;
    }

    /// <summary>
    /// Loads the NPC prefab and instantiates it with the Euler angles turned into a rotation.
    /// Returns null when the prefab cannot be loaded, and GetComponent also yields null if the copy
    /// lacks an AIPlaneHierarchyKeeper.
    /// </summary>
    static AIPlaneHierarchyKeeper InstantiateNpcPlane(Vector3 position, Vector3 euler)
    {
        string name = "NPC";
        GameObject copyPlane = Loader.GameEctPrefabLoader(name);
        if (copyPlane != null)
        {
            GameObject localPlayer = GameObject.Instantiate(copyPlane, position, Quaternion.Euler(euler));

            AIPlaneHierarchyKeeper keeper = localPlayer.GetComponent<AIPlaneHierarchyKeeper>();
            return keeper;
        }
        return null;
    }



}
