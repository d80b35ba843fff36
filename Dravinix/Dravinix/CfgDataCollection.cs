/*
 * Keeps one lazily built instance of each game configuration table in a private static field and
 * hands it out through a public static getter. A getter that finds its field null builds the table
 * through one of three factories. NewCfgData lets the table load itself. NewTextCfgData reads the
 * file named by the table's ConfigFileName through ConfigDataHelper and passes the content to
 * LoadConfig. NewScriptableCfgData does the same through Loader.ScriptableConfigLoader. Once a
 * field is set, later calls return that same instance and ignore their flag, until ReloadAll uses
 * reflection to null every private static field and call every public static single-bool getter
 * with true.
 */
using System;

namespace Dravinix
{
    /// <summary>
    /// All members are static, so the object made by the public constructor carries no state.
    /// Callers reach every table through the static getters, and ReloadAll works on the type itself
    /// rather than on an instance.
    /// </summary>
    public class CfgDataCollection
    {
        /// <summary>
        /// Each private static field caches exactly one table and is null until its getter first
        /// runs. ReloadAll finds these fields by binding flags (static, non-public), not by name,
        /// so any field added to this list is also cleared on reload.
        /// </summary>
        private static AnimationCfgData _AnimationCfgData = null;

        /// <summary>
        /// Some fields are typed as the concrete table class and others as an interface. In each
        /// case the getter's return type matches the field's type, while the factory always
        /// constructs the concrete class named in that getter.
        /// </summary>
        private static AchievementCfgData _AchievementCfgData;
        private static IPlaneMiscCfgData _PlaneMiscCfgData;
        private static IPlaneEtcInfoCfgData _PlaneEtcInfoCfgData;
        private static PlaneParameterCfgData _PlaneParameterCfgData;
        private static PlaneParaRelateRefCfgData _PlaneParaRelateRefCfgData;
        private static ITechLimitCfgData _TechLimitCfgData;
        private static IDailyTaskCfgData _DailyTaskCfgData;
        private static IScoreBoxCfgData _ScoreBoxCfgData;
        /// <summary>
        /// This field is filled by GetWeaponPriceCfgData with a WeaponPriceCfgData loaded from
        /// text. Code that reads the field directly is reading that price table.
        /// </summary>
        private static WeaponPriceCfgData _WeaponCfgData;
        private static WeaponAttrCfgData _WeaponAttrCfgData;
        private static IGrowUpCfgData _GrowUpCfgData;
        private static TechCfgData _TechCfgData;
        private static TechAttrCfgData _TechAttrCfgData;
        private static EquipmentCfgData _EquipmentCfgData;
        /// <summary>
        /// The lower-case first letter does not matter to ReloadAll, which selects fields by
        /// binding flags, so this cache is cleared like the rest.
        /// </summary>
        private static EquipmentAttrCfgData _equipmentAttrCfgData;
        private static ICoatCfgData _CoatCfgData; // 战机涂装配置
        private static ICoatAttrCfgData _CoatAttrCfgData;

        private static IUIMiscCfgData _UIMiscCfgData;

        private static IBulletinCfgData _BulletinCfgData; // 公告栏

        private static IDailyPeriodRwdCfgData _DailyPeriodRwdCfgData; // 每天星期几的相关奖励配置

        private static IFestivalShareCfgData _FestivalShareCfgData;

        private static IGiftCodeExchangeCfgData _GiftCodeExchangeCfgData;
        private static IFestivalExchangeCfgData _FestivalExchangeCfgData;

        private static IFestivalLoginRwdCfgData _FestivalLoginRwdCfgData;

        /// <summary>
        /// These three fields share the IOAFightRwdCfgData type but are filled with different
        /// concrete classes by their own getters: DailyFestivalFightRwdCfgData,
        /// SumFestivalFightRwdCfgData and BigFightRwdCfgData. Each therefore caches and loads its
        /// own table, and they never share an instance.
        /// </summary>
        private static IOAFightRwdCfgData _DailyFestivalFightRwdCfgData;
        private static IOAFightRwdCfgData _SumFestivalFightRwdCfgData;
        private static IOAFightRwdCfgData _BigFightRwdCfgData;

        /// <summary>
        /// The daily and sum consume caches share IOAConsumeRwdCfgData but hold
        /// DailyConsumeRwdCfgData and SumConsumeRwdCfgData respectively. Both are loaded from text.
        /// </summary>
        private static IOAConsumeRwdCfgData _DailyConsumeRwdCfgData;
        private static IOAConsumeRwdCfgData _SumConsumeRwdCfgData;

        /// <summary>
        /// This is the same split for recharge: DailyRechargeRwdCfgData and SumRechargeRwdCfgData
        /// go into separate fields of one interface type. Both are loaded through NewTextCfgData.
        /// </summary>
        private static IOARechargeRwdCfgData _DailyRechargeRwdCfgData;
        private static IOARechargeRwdCfgData _SumRechargeRwdCfgData;

        private static IFestivalPlaneIapPackData _FestivalPlaneIapPackData;
        private static IIAPFestivalGiftCfgData _IAPFestivalGiftCfgData;

        private static ProductIdCfgData _ProductIdCfgData;
        private static IDailySignRwdCfgData _DailySignRwdCfgData;
        private static INewbieCarnivalCfgData _NewbieCarnivalCfgData;
        private static IVipCfgData _VipCfgData;
        private static IRepositoryCfgData _RepositoryCfgData;
        private static PremiumCfgData _PremiumCfgData;
        private static IGrowFundCfgData _GrowFundCfgData;
        private static IExpCfgData _ExpCfgData;
        /// <summary>
        /// Three caches share IResExchangeCfgData. The store field takes ResExchangeCfgData_Store,
        /// the lucky-coin field takes ResExchangeCfgData_LuckyCoin, and _StorePropCfgData takes
        /// StorePropCfgData. All three are built through NewCfgData.
        /// </summary>
        private static IResExchangeCfgData _ResExchangeCfgDataStore;
        private static IResExchangeCfgData _ResExchangeCfgDataLuckyCoin;
        private static IResExchangeCfgData _StorePropCfgData;
        private static IGoldenHelmetCfgData _GoldenHelmetCfgData;
        private static IMedalOfHonorCfgData _MedalofhonorCfgData;
        private static ITeamCarnivalCfgData _TeamCarnivalCfgData;
        private static IOwnAvatarCfgData _OwnAvatarCfgData;
        private static ILuckyChestCfgData _LuckyChestCfgData;
        private static IMiscCfgData _MiscCfgData;
        private static ILeagueMatchCfgData _LeagueMatchCfgData;


        /// <summary>
        /// Every table from here down to the base-guard fields is loaded through NewTextCfgData,
        /// except _CareerCfgData. GetCareerCfgData builds that one with NewCfgData instead.
        /// </summary>
        private static AILocationWeightCfgData _AiLocationWeightCfgData;
        private static PlaneCommonAttrCfgData _PlaneCommonAttrCfgData;
        private static MissileColliderSizeCfgData _MissileColliderSizeCfgData;
        private static AIPlaneAttrCfgData _AIPlaneAttrCfgData;
        private static IAIPlaneBonusCfgData _AIPlaneBonusCfgData;
        private static ISurvivalModeCfgData _SurvivalModeCfgData;
        private static IAIActionParaCfgData _AIActionParaCfgData;
        private static IBossModeCfgData _BossModeCfgData;
        private static ICoModeCfgData _CoModeCfgData;
        private static IDuelModeCfgData _DuelModeCfgData;
        private static IScuffleModeCfgData _ScuffleModeCfgData;
        private static ILevelRaceCfgData _LevelRaceCfgData;
        private static ILevelRaceX2CfgData _LevelRaceX2CfgData;      
        private static IAiBehaviourParamCfgData _AiBehaviourParamCfgData;
        private static IAiGradeParamCfgData _AiGradeParamCfgData;
        private static ICareerRewardCfgData _CareerRewardCfgData;
        private static ICareerCfgData _CareerCfgData;
        private static ILevelRaceExtraBonusCfgData _LevelRaceExtraBonusCfgData;
        private static ILevelRaceDiffCfgData _LevelRaceDiffCfgData;
        private static BaseGuardBattleCoordCfgData _BaseGuardBattleCoordCfgData;
        private static BaseGuardBattleUnitCfgData _BaseGuardBattleUnitCfgData;
        private static BaseGuardBattleUnitAttrCfgData _BaseGuardBattleUnitAttrCfgData;

        /// <summary>
        /// All four of these are text tables, read through ConfigDataHelper by NewTextCfgData when
        /// first requested with the flag set.
        /// </summary>
        private static IAPProductCfgData _IAPProductCfgData;
        private static IMedalEtcCfgData _MedalEtcCfgData;
        private static IOnlineGameRwdGoldCfgData _OnlineGameRwdGoldCfgData;
        private static IOnlineGameRwdExpCfgData _OnlineGameRwdExpCfgData;

        /// <summary>
        /// This block mixes sources. _ACTModeOpenTimeCfgData is a scriptable table. The app, AI
        /// move-state, lab-weapon and three naval-battle caches use NewCfgData. The remaining
        /// fields are loaded from text.
        /// </summary>
        private static MatchAreaCfgData _MatchAreaCfgData;
        private static ACTModeOpenTimeCfgData _ACTModeOpenTimeCfgData;
        private static LevelRaceDateLimitCfgData _LevelRaceDateLimitCfgData;
        private static PlaneBasePropertyCfgData _planeBasePropertyCfgData;
        private static GameModeTimeCfgData _GameModeTimeCfgData;
        private static ScoreCalculateCfgData _ScoreCalculateCfgData;
        private static TerrainBoundaryCfgData _TerrainBoundaryCfgData;
        private static IAppCfgData _AppCfgData;
        private static IAIMoveStateParamCfgData _AIMoveStateParamCfgData;
        private static ILabWeaponAttrCfgData _LabWeaponAttrCfgData;
        private static INavalBattleCfgData _NavalBattleCfgData;
        private static INavalBattleDramaTxtCfgData _NavalBattleDramaTxtCfgData;
        private static INavalBattleUnitCoordCfgData _NavalBattleUnitCoordCfgData;
        private static IAIStateArgCfgData _AIStateArgCfgData;

        /// <summary>
        /// The last cached table is also a text table, built by GetIAPCallbackUrlCfgData.
        /// </summary>
        private static IAPCallbackUrlCfgData _IAPCallbackUrlCfgData;
        /// <summary>
        /// There is nothing to initialise here because every field is static and starts out null.
        /// </summary>
        public CfgDataCollection()
        {
        }

        /// <summary>
        /// The table is built once through NewScriptableCfgData, so its data comes from
        /// Loader.ScriptableConfigLoader rather than from ConfigDataHelper. If the first call
        /// passes false, an unloaded instance is cached. Every later call then sees a non-null
        /// field, so passing true afterwards does not load it; only ReloadAll, which clears the
        /// field first, replaces it.
        /// </summary>
        public static AnimationCfgData GetAnimationCfgData(bool reloadIfNew = true)
        {
            // If the factory throws while loading, the assignment never happens and the field
            // stays null. The exception reaches the caller, and the next call tries the whole
            // build again.
            if (_AnimationCfgData == null)
                _AnimationCfgData = NewScriptableCfgData<AnimationCfgData>(reloadIfNew);
            return _AnimationCfgData;
        }

        /// <summary>
        /// The getter constructs the concrete MedalOfHonorCfgData but returns it through its
        /// interface. NewCfgData calls the parameterless LoadConfig, so where this table's data
        /// comes from is decided inside that class.
        /// </summary>
        public static IMedalOfHonorCfgData GetMedalOfHonorCfgData(bool reloadIfNew = true)
        {
            if (_MedalofhonorCfgData == null)
                _MedalofhonorCfgData =
                    NewCfgData<MedalOfHonorCfgData>(reloadIfNew);
            return _MedalofhonorCfgData;
        }

        /// <summary>
        /// This follows the same lazy pattern through NewCfgData. Whichever caller arrives first
        /// decides, through its flag, whether the cached instance is ever loaded.
        /// </summary>
        public static ILeagueMatchCfgData GetLeagueMatchCfgData(bool reloadIfNew = true)
        {
            if (_LeagueMatchCfgData == null)
                _LeagueMatchCfgData =
                    NewCfgData<LeagueMatchCfgData>(reloadIfNew);
            return _LeagueMatchCfgData;
        }

        /// <summary>
        /// Built with NewCfgData, so OwnAvatarCfgData must offer a public parameterless constructor
        /// and implement ICfgData to satisfy the factory's constraints.
        /// </summary>
        public static IOwnAvatarCfgData GetOwnAvatarCfgData(bool reloadIfNew = true)
        {
            if (_OwnAvatarCfgData == null)
                _OwnAvatarCfgData =
                    NewCfgData<OwnAvatarCfgData>(reloadIfNew);
            return _OwnAvatarCfgData;
        }

        public static ITeamCarnivalCfgData GetTeamCarnivalCfgData(bool reloadIfNew = true)
        {
            if (_TeamCarnivalCfgData == null)
                _TeamCarnivalCfgData =
                    NewCfgData<TeamCarnivalCfgData>(reloadIfNew);
            return _TeamCarnivalCfgData;
        }

        /// <summary>
        /// This is a text table. NewTextCfgData constructs it, reads the file named by the new
        /// instance's ConfigFileName, and passes that content to LoadConfig.
        /// </summary>
        public static AchievementCfgData GetAchievementCfgData(bool reloadIfNew = true)
        {
            if (_AchievementCfgData == null)
                _AchievementCfgData = NewTextCfgData<AchievementCfgData>(reloadIfNew);
            return _AchievementCfgData;
        }

        /// <summary>
        /// Only the interface escapes to callers, so PlaneMiscCfgData members not declared on
        /// IPlaneMiscCfgData stay unreachable through this getter.
        /// </summary>
        public static IPlaneMiscCfgData GetPlaneMiscCfgData(bool reloadIfNew = true)
        {
            if (_PlaneMiscCfgData == null)
                _PlaneMiscCfgData = NewCfgData<PlaneMiscCfgData>(reloadIfNew);
            return _PlaneMiscCfgData;
        }

        public static IPlaneEtcInfoCfgData GetPlaneEtcInfoCfgData(bool reloadIfNew = true)
        {
            if (_PlaneEtcInfoCfgData == null)
                _PlaneEtcInfoCfgData = NewCfgData<PlaneEtcInfoCfgData>(reloadIfNew);
            return _PlaneEtcInfoCfgData;
        }


        /// <summary>
        /// The plane parameter table is read from text, while its related-reference table below
        /// loads itself through NewCfgData. The two are cached in separate fields and loaded
        /// independently.
        /// </summary>
        public static PlaneParameterCfgData GetPlaneParameterCfgData(bool reloadIfNew = true)
        {
            if (_PlaneParameterCfgData == null)
                _PlaneParameterCfgData = NewTextCfgData<PlaneParameterCfgData>(reloadIfNew);
            return _PlaneParameterCfgData;
        }

        public static PlaneParaRelateRefCfgData GetPlaneParaRelateRefCfgData(bool reloadIfNew = true)
        {
            if (_PlaneParaRelateRefCfgData == null)
                _PlaneParaRelateRefCfgData = NewCfgData<PlaneParaRelateRefCfgData>(reloadIfNew);
            return _PlaneParaRelateRefCfgData;
        }

        /// <summary>
        /// Built through NewCfgData and returned as ITechLimitCfgData. The first request with the
        /// flag set triggers LoadConfig.
        /// </summary>
        public static ITechLimitCfgData GetTechLimitCfgData(bool reloadIfNew = true)
        {
            if (_TechLimitCfgData == null)
                _TechLimitCfgData = NewCfgData<TechLimitCfgData>(reloadIfNew);
            return _TechLimitCfgData;
        }

        /// <summary>
        /// This is a text table. With the default flag its file is read through ConfigDataHelper on
        /// the first call only.
        /// </summary>
        public static IDailyTaskCfgData GetDailyTaskCfgData(bool reloadIfNew = true)
        {
            if (_DailyTaskCfgData == null)
                _DailyTaskCfgData = NewTextCfgData<DailyTaskCfgData>(reloadIfNew);
            return _DailyTaskCfgData;
        }


        /// <summary>
        /// Built with NewCfgData. A later call never reloads it, even with the flag set, while the
        /// field is non-null.
        /// </summary>
        public static IScoreBoxCfgData GetScoreBoxCfgData(bool reloadIfNew = true)
        {
            if (_ScoreBoxCfgData == null)
                _ScoreBoxCfgData = NewCfgData<ScoreBoxCfgData>(reloadIfNew);
            return _ScoreBoxCfgData;
        }

        /// <summary>
        /// The result is stored in _WeaponCfgData, the cache whose name does not mention price.
        /// </summary>
        public static WeaponPriceCfgData GetWeaponPriceCfgData(bool reloadIfNew = true)
        {
            if (_WeaponCfgData == null)
                _WeaponCfgData = NewTextCfgData<WeaponPriceCfgData>(reloadIfNew);
            return _WeaponCfgData;
        }


        /// <summary>
        /// The weapon attribute table is read from text independently of the price table above.
        /// Each has its own field and file name.
        /// </summary>
        public static WeaponAttrCfgData GetWeaponAttrCfgData(bool reloadIfNew = true)
        {
            if (_WeaponAttrCfgData == null)
                _WeaponAttrCfgData = NewTextCfgData<WeaponAttrCfgData>(reloadIfNew);
            return _WeaponAttrCfgData;
        }

        public static IGrowUpCfgData GetGrowUpCfgData(bool reloadIfNew = true)
        {
            if (_GrowUpCfgData == null)
                _GrowUpCfgData = NewCfgData<GrowUpCfgData>(reloadIfNew);
            return _GrowUpCfgData;
        }

        /// <summary>
        /// Tech, equipment and coat each split into a base table built with NewCfgData and an
        /// attribute table loaded from text: GetTechAttrCfgData, GetEquipmentAttrCfgData and
        /// GetCoatAttrCfgData. Loading one never loads its partner.
        /// </summary>
        public static TechCfgData GetTechCfgData(bool reloadIfNew = true)
        {
            if (_TechCfgData == null)
                _TechCfgData = NewCfgData<TechCfgData>(reloadIfNew);
            return _TechCfgData;
        }

        public static TechAttrCfgData GetTechAttrCfgData(bool reloadIfNew = true)
        {
            if (_TechAttrCfgData == null)
                _TechAttrCfgData = NewTextCfgData<TechAttrCfgData>(reloadIfNew);
            return _TechAttrCfgData;
        }

        /// <summary>
        /// This is the self-loading half of the equipment pair. The attribute half comes next,
        /// through NewTextCfgData.
        /// </summary>
        public static EquipmentCfgData GetEquipmentCfgData(bool reloadIfNew = true)
        {
            if (_EquipmentCfgData == null)
                _EquipmentCfgData = NewCfgData<EquipmentCfgData>(reloadIfNew);
            return _EquipmentCfgData;
        }

        public static EquipmentAttrCfgData GetEquipmentAttrCfgData(bool reloadIfNew = true)
        {
            if (_equipmentAttrCfgData == null)
                _equipmentAttrCfgData = NewTextCfgData<EquipmentAttrCfgData>(reloadIfNew);
            return _equipmentAttrCfgData;
        }

        /// <summary>
        /// This is the coat table's self-loading part. Its attribute table is fetched by
        /// GetCoatAttrCfgData further down and read from text.
        /// </summary>
        public static ICoatCfgData GetCoatCfgData(bool reloadIfNew = true)
        {
            if (_CoatCfgData == null)
                _CoatCfgData = NewCfgData<CoatCfgData>(reloadIfNew);
            return _CoatCfgData;
        }

        /// <summary>
        /// Built with NewCfgData and exposed as IUIMiscCfgData. The cached instance is shared by
        /// every caller until ReloadAll.
        /// </summary>
        public static IUIMiscCfgData GetUIMiscCfgData(bool reloadIfNew = true)
        {
            if (_UIMiscCfgData == null)
                _UIMiscCfgData = NewCfgData<UIMiscCfgData>(reloadIfNew);
            return _UIMiscCfgData;
        }

        /// <summary>
        /// This is a text table. The file read depends on BulletinCfgData's ConfigFileName, taken
        /// from the freshly constructed instance.
        /// </summary>
        public static IBulletinCfgData GetBulletinCfgData(bool reloadIfNew = true)
        {
            if (_BulletinCfgData == null)
                _BulletinCfgData = NewTextCfgData<BulletinCfgData>(reloadIfNew);
            return _BulletinCfgData;
        }

        /// <summary>
        /// This is a text table cached behind IDailyPeriodRwdCfgData. Passing false on the first
        /// call leaves it cached without content.
        /// </summary>
        public static IDailyPeriodRwdCfgData GetDailyPeriodRwdCfgData(bool reloadIfNew = true)
        {
            if (_DailyPeriodRwdCfgData == null)
                _DailyPeriodRwdCfgData = NewTextCfgData<DailyPeriodRwdCfgData>(reloadIfNew);
            return _DailyPeriodRwdCfgData;
        }


        /// <summary>
        /// Built with NewCfgData. This getter and the exchange and login-reward getters below share
        /// no state beyond the class's static storage.
        /// </summary>
        public static IFestivalShareCfgData GetFestivalShareCfgData(bool reloadIfNew = true)
        {
            if (_FestivalShareCfgData == null)
                _FestivalShareCfgData = NewCfgData<FestivalShareCfgData>(reloadIfNew);
            return _FestivalShareCfgData;
        }

        public static IGiftCodeExchangeCfgData GetGiftCodeExchangeCfgData(bool reloadIfNew = true)
        {
            if (_GiftCodeExchangeCfgData == null)
                _GiftCodeExchangeCfgData = NewCfgData<GiftCodeExchangeCfgData>(reloadIfNew);
            return _GiftCodeExchangeCfgData;
        }

        public static IFestivalExchangeCfgData GetFestivalExchangeCfgData(bool reloadIfNew = true)
        {
            if (_FestivalExchangeCfgData == null)
                _FestivalExchangeCfgData = NewCfgData<FestivalExchangeCfgData>(reloadIfNew);
            return _FestivalExchangeCfgData;
        }

        public static IFestivalLoginRwdCfgData GetFestivalLoginRwdCfgData(bool reloadIfNew = true)
        {
            if (_FestivalLoginRwdCfgData == null)
                _FestivalLoginRwdCfgData = NewCfgData<FestivalLoginRwdCfgData>(reloadIfNew);
            return _FestivalLoginRwdCfgData;
        }

        /// <summary>
        /// The return type is the IOAFightRwdCfgData interface shared with two other getters. The
        /// concrete class constructed here decides, through its ConfigFileName, which file the text
        /// loader reads.
        /// </summary>
        public static IOAFightRwdCfgData GetDailyFestivalFightRwdCfgData(bool reloadIfNew = true)
        {
            if (_DailyFestivalFightRwdCfgData == null)
                _DailyFestivalFightRwdCfgData = NewTextCfgData<DailyFestivalFightRwdCfgData>(reloadIfNew);
            return _DailyFestivalFightRwdCfgData;
        }

        /// <summary>
        /// The parameter is named autoLoadConfig rather than reloadIfNew but is passed to the same
        /// factory argument. ReloadAll matches on one bool parameter, not on its name, so this
        /// getter is still reloaded.
        /// </summary>
        public static IOAFightRwdCfgData GetSumFestivalFightRwdCfgData(bool autoLoadConfig = true)
        {
            if (_SumFestivalFightRwdCfgData == null)
                _SumFestivalFightRwdCfgData = NewTextCfgData<SumFestivalFightRwdCfgData>(autoLoadConfig);
            return _SumFestivalFightRwdCfgData;
        }

        /// <summary>
        /// This works the same way as the sum-festival getter: it uses the autoLoadConfig name,
        /// reads from text, and keeps a separate cache from the other IOAFightRwdCfgData getters.
        /// </summary>
        public static IOAFightRwdCfgData GetBigFightRwdCfgData(bool autoLoadConfig = true)
        {
            if (_BigFightRwdCfgData == null)
                _BigFightRwdCfgData = NewTextCfgData<BigFightRwdCfgData>(autoLoadConfig);
            return _BigFightRwdCfgData;
        }

        /// <summary>
        /// The daily consume table is read from text into its own field. It is unaffected by the
        /// sum table that shares its interface.
        /// </summary>
        public static IOAConsumeRwdCfgData GetDailyConsumeRwdCfgData(bool reloadIfNew = true)
        {
            if (_DailyConsumeRwdCfgData == null)
                _DailyConsumeRwdCfgData = NewTextCfgData<DailyConsumeRwdCfgData>(reloadIfNew);
            return _DailyConsumeRwdCfgData;
        }

        public static IOAConsumeRwdCfgData GetSumConsumeRwdCfgData(bool reloadIfNew = true)
        {
            if (_SumConsumeRwdCfgData == null)
                _SumConsumeRwdCfgData = NewTextCfgData<SumConsumeRwdCfgData>(reloadIfNew);
            return _SumConsumeRwdCfgData;
        }

        /// <summary>
        /// The daily recharge table is loaded from text. Requesting it does not load the sum
        /// recharge table.
        /// </summary>
        public static IOARechargeRwdCfgData GetDailyRechargeRwdCfgData(bool reloadIfNew = true)
        {
            if (_DailyRechargeRwdCfgData == null)
                _DailyRechargeRwdCfgData = NewTextCfgData<DailyRechargeRwdCfgData>(reloadIfNew);
            return _DailyRechargeRwdCfgData;
        }

        public static IOARechargeRwdCfgData GetSumRechargeRwdCfgData(bool reloadIfNew = true)
        {
            if (_SumRechargeRwdCfgData == null)
                _SumRechargeRwdCfgData = NewTextCfgData<SumRechargeRwdCfgData>(reloadIfNew);
            return _SumRechargeRwdCfgData;
        }

        /// <summary>
        /// Built with NewCfgData. The field and the return type are the same interface.
        /// </summary>
        public static IFestivalPlaneIapPackData GetFestivalPlaneIapPackData(bool reloadIfNew = true)
        {
            if (_FestivalPlaneIapPackData == null)
                _FestivalPlaneIapPackData = NewCfgData<FestivalPlaneIapPackData>(reloadIfNew);
            return _FestivalPlaneIapPackData;
        }

        public static IIAPFestivalGiftCfgData GetIAPFestivalGiftCfgData(bool reloadIfNew = true)
        {
            if (_IAPFestivalGiftCfgData == null)
                _IAPFestivalGiftCfgData = NewCfgData<IAPFestivalGiftCfgData>(reloadIfNew);
            return _IAPFestivalGiftCfgData;
        }

        /// <summary>
        /// This is one of the scriptable tables, so content comes from
        /// Loader.ScriptableConfigLoader using the name the new instance reports.
        /// </summary>
        public static ProductIdCfgData GetProductIdCfgData(bool reloadIfNew = true)
        {
            if (_ProductIdCfgData == null)
                _ProductIdCfgData = NewScriptableCfgData<ProductIdCfgData>(reloadIfNew);
            return _ProductIdCfgData;
        }

        /// <summary>
        /// This is a text table returned through IDailySignRwdCfgData.
        /// </summary>
        public static IDailySignRwdCfgData GetDailySignRwdCfgData(bool reloadIfNew = true)
        {
            if (_DailySignRwdCfgData == null)
                _DailySignRwdCfgData = NewTextCfgData<DailySignRwdCfgData>(reloadIfNew);
            return _DailySignRwdCfgData;
        }

        public static INewbieCarnivalCfgData GetNewbieCarnivalCfgData(bool reloadIfNew = true)
        {
            if (_NewbieCarnivalCfgData == null)
                _NewbieCarnivalCfgData = NewCfgData<NewbieCarnivalCfgData>(reloadIfNew);
            return _NewbieCarnivalCfgData;
        }

        /// <summary>
        /// Built with NewCfgData. As with every getter here, a false flag on the first call caches
        /// the table without loading it.
        /// </summary>
        public static IVipCfgData GetVipCfgData(bool reloadIfNew = true)
        {
            if (_VipCfgData == null)
                _VipCfgData = NewCfgData<VipCfgData>(reloadIfNew);
            return _VipCfgData;
        }

        public static IRepositoryCfgData GetRepositoryCfgData(bool reloadIfNew = true)
        {
            if (_RepositoryCfgData == null)
                _RepositoryCfgData = NewCfgData<RepositoryCfgData>(reloadIfNew);
            return _RepositoryCfgData;
        }

        /// <summary>
        /// This is a text table. Field and return type are the concrete PremiumCfgData.
        /// </summary>
        public static PremiumCfgData GetPremiumCfgData(bool reloadIfNew = true)
        {
            if (_PremiumCfgData == null)
                _PremiumCfgData = NewTextCfgData<PremiumCfgData>(reloadIfNew);
            return _PremiumCfgData;
        }

        public static IGrowFundCfgData GetGrowFundCfgData(bool reloadIfNew = true)
        {
            if (_GrowFundCfgData == null)
                _GrowFundCfgData = NewCfgData<GrowFundCfgData>(reloadIfNew);
            return _GrowFundCfgData;
        }

        /// <summary>
        /// This is a text table returned as IExpCfgData.
        /// </summary>
        public static IExpCfgData GetExpCfgData(bool reloadIfNew = true)
        {
            if (_ExpCfgData == null)
                _ExpCfgData = NewTextCfgData<ExpCfgData>(reloadIfNew);
            return _ExpCfgData;
        }

        /// <summary>
        /// The store and lucky-coin getters return the same interface but construct different
        /// classes into different fields. Each therefore loads its own source and keeps its own
        /// instance.
        /// </summary>
        public static IResExchangeCfgData GetResExchangeCfgData_Store(bool reloadIfNew = true)
        {
            if (_ResExchangeCfgDataStore == null)
                _ResExchangeCfgDataStore = NewCfgData<ResExchangeCfgData_Store>(reloadIfNew);
            return _ResExchangeCfgDataStore;
        }

        public static IResExchangeCfgData GetResExchangeCfgData_LuckyCoin(bool reloadIfNew = true)
        {
            if (_ResExchangeCfgDataLuckyCoin == null)
                _ResExchangeCfgDataLuckyCoin = NewCfgData<ResExchangeCfgData_LuckyCoin>(reloadIfNew);
            return _ResExchangeCfgDataLuckyCoin;
        }

        public static IGoldenHelmetCfgData GetGoldenHelmetCfgData(bool reloadIfNew = true)
        {
            if (_GoldenHelmetCfgData == null)
                _GoldenHelmetCfgData =
                    NewCfgData<GoldenHelmetCfgData>(reloadIfNew);
            return _GoldenHelmetCfgData;
        }

        public static ILuckyChestCfgData GetLuckyChestCfgData(bool reloadIfNew = true)
        {
            if (_LuckyChestCfgData == null)
                _LuckyChestCfgData = NewCfgData<LuckyChestCfgData>(reloadIfNew);
            return _LuckyChestCfgData;
        }

        /// <summary>
        /// This also returns IResExchangeCfgData, but builds StorePropCfgData into a third,
        /// separate cache.
        /// </summary>
        public static IResExchangeCfgData GetStorePropCfgData(bool reloadIfNew = true)
        {
            if (_StorePropCfgData == null)
                _StorePropCfgData = NewCfgData<StorePropCfgData>(reloadIfNew);
            return _StorePropCfgData;
        }

        /// <summary>
        /// Built with NewCfgData and returned as IMiscCfgData.
        /// </summary>
        public static IMiscCfgData GetMiscCfgData(bool reloadIfNew = true)
        {
            if (_MiscCfgData == null)
                _MiscCfgData = NewCfgData<MiscCfgData>(reloadIfNew);
            return _MiscCfgData;
        }


        /// <summary>
        /// This is a text table. The field name uses "Ai" while the class uses "AI".
        /// </summary>
        public static AILocationWeightCfgData GetAiLocationWeightCfgData(bool reloadIfNew = true)
        {
            if (_AiLocationWeightCfgData == null)
                _AiLocationWeightCfgData = NewTextCfgData<AILocationWeightCfgData>(reloadIfNew);
            return _AiLocationWeightCfgData;
        }

        /// <summary>
        /// This is a text table. Only the first call's flag matters for whether it is ever filled.
        /// </summary>
        public static PlaneCommonAttrCfgData GetPlaneCommonAttrCfgData(bool reloadIfNew = true)
        {
            if (_PlaneCommonAttrCfgData == null)
                _PlaneCommonAttrCfgData = NewTextCfgData<PlaneCommonAttrCfgData>(reloadIfNew);


            return _PlaneCommonAttrCfgData;
        }

        /// <summary>
        /// This is a text table cached under its concrete class.
        /// </summary>
        public static MissileColliderSizeCfgData GetMissileColliderSizeCfgData(bool reloadIfNew = true)
        {
            if (_MissileColliderSizeCfgData == null)
                _MissileColliderSizeCfgData = NewTextCfgData<MissileColliderSizeCfgData>(reloadIfNew);


            return _MissileColliderSizeCfgData;
        }

        /// <summary>
        /// The AI plane attribute table is read from text. The bonus table after it is a separate
        /// text table with its own field.
        /// </summary>
        public static AIPlaneAttrCfgData GetAIPlaneAttrCfgData(bool reloadIfNew = true)
        {
            if (_AIPlaneAttrCfgData == null)
                _AIPlaneAttrCfgData = NewTextCfgData<AIPlaneAttrCfgData>(reloadIfNew);
            return _AIPlaneAttrCfgData;
        }

        public static IAIPlaneBonusCfgData GetAIPlaneBonusCfgData(bool reloadIfNew = true)
        {
            if (_AIPlaneBonusCfgData == null)
                _AIPlaneBonusCfgData = NewTextCfgData<AIPlaneBonusCfgData>(reloadIfNew);
            return _AIPlaneBonusCfgData;
        }

        /// <summary>
        /// The survival, boss, co, duel and scuffle mode getters all load from text. Each keeps its
        /// own cache, so asking for one mode does not load the others.
        /// </summary>
        public static ISurvivalModeCfgData GetSurvivalModeCfgData(bool reloadIfNew = true)
        {
            if (_SurvivalModeCfgData == null)
                _SurvivalModeCfgData = NewTextCfgData<SurvivalModeCfgData>(reloadIfNew);
            return _SurvivalModeCfgData;
        }

        public static IAIActionParaCfgData GetAIActionParaCfgData(bool reloadIfNew = true)
        {
            if (_AIActionParaCfgData == null)
                _AIActionParaCfgData = NewTextCfgData<AIActionParaCfgData>(reloadIfNew);
            return _AIActionParaCfgData;
        }

        public static IBossModeCfgData GetBossModeCfgData(bool reloadIfNew = true)
        {
            if (_BossModeCfgData == null)
                _BossModeCfgData = NewTextCfgData<BossModeCfgData>(reloadIfNew);
            return _BossModeCfgData;
        }

        public static ICoModeCfgData GetCoModeCfgData(bool reloadIfNew = true)
        {
            if (_CoModeCfgData == null)
                _CoModeCfgData = NewTextCfgData<CoModeCfgData>(reloadIfNew);
            return _CoModeCfgData;
        }

        public static IDuelModeCfgData GetDuelModeCfgData(bool reloadIfNew = true)
        {
            if (_DuelModeCfgData == null)
                _DuelModeCfgData = NewTextCfgData<DuelModeCfgData>(reloadIfNew);
            return _DuelModeCfgData;
        }

        public static IScuffleModeCfgData GetScuffleModeCfgData(bool reloadIfNew = true)
        {
            if (_ScuffleModeCfgData == null)
                _ScuffleModeCfgData = NewTextCfgData<ScuffleModeCfgData>(reloadIfNew);
            return _ScuffleModeCfgData;
        }

        /// <summary>
        /// The level race table and its X2 variant below are separate text tables in separate
        /// fields.
        /// </summary>
        public static ILevelRaceCfgData GetLevelRaceCfgData(bool reloadIfNew = true)
        {
            if (_LevelRaceCfgData == null)
                _LevelRaceCfgData = NewTextCfgData<LevelRaceCfgData>(reloadIfNew);
            return _LevelRaceCfgData;
        }
        public static ILevelRaceX2CfgData GetLevelRaceX2CfgData(bool reloadIfNew = true)
        {
            if (_LevelRaceX2CfgData == null)
                _LevelRaceX2CfgData = NewTextCfgData<LevelRaceX2CfgData>(reloadIfNew);
            return _LevelRaceX2CfgData;
        }
        public static IAiBehaviourParamCfgData GetAiBehaviourParamCfgData(bool reloadIfNew = true)
        {
            if (_AiBehaviourParamCfgData == null)
                _AiBehaviourParamCfgData = NewTextCfgData<AiBehaviourParamCfgData>(reloadIfNew);
            return _AiBehaviourParamCfgData;
        }

        /// <summary>
        /// This is a text table exposed as IAiGradeParamCfgData.
        /// </summary>
        public static IAiGradeParamCfgData GetAiGradeParamCfgData(bool reloadIfNew = true)
        {
            if (_AiGradeParamCfgData == null)
                _AiGradeParamCfgData = NewTextCfgData<AiGradeParamCfgData>(reloadIfNew);
            return _AiGradeParamCfgData;
        }

        public static ICareerRewardCfgData GetCareerRewardCfgData(bool reloadIfNew = true)
        {
            if (_CareerRewardCfgData == null)
                _CareerRewardCfgData = NewTextCfgData<CareerRewardCfgData>(reloadIfNew);
            return _CareerRewardCfgData;
        }

        /// <summary>
        /// Unlike the career reward table above, this one is built with NewCfgData and loads
        /// itself.
        /// </summary>
        public static ICareerCfgData GetCareerCfgData(bool reloadIfNew = true)
        {
            if (_CareerCfgData == null)
                _CareerCfgData = NewCfgData<CareerCfgData>(reloadIfNew);
            return _CareerCfgData;
        }
        public static ILevelRaceExtraBonusCfgData GetLevelRaceExtraBonusCfgData(bool reloadIfNew = true)
        {
            if (_LevelRaceExtraBonusCfgData == null)
                _LevelRaceExtraBonusCfgData = NewTextCfgData<LevelRaceExtraBonusCfgData>(reloadIfNew);
            return _LevelRaceExtraBonusCfgData;
        }
        /// <summary>
        /// This is a text table cached behind ILevelRaceDiffCfgData.
        /// </summary>
        public static ILevelRaceDiffCfgData GetLevelRaceDiffCfgData(bool reloadIfNew = true)
        {
            if (_LevelRaceDiffCfgData == null)
                _LevelRaceDiffCfgData = NewTextCfgData<LevelRaceDiffCfgData>(reloadIfNew);
            return _LevelRaceDiffCfgData;
        }
        /// <summary>
        /// The three base-guard tables (coordinates, units, unit attributes) are each read from
        /// text independently and cached under their concrete classes.
        /// </summary>
        public static BaseGuardBattleCoordCfgData GetBaseGuardBattleCoordCfgData(bool reloadIfNew = true)
        {
            if (_BaseGuardBattleCoordCfgData == null)
                _BaseGuardBattleCoordCfgData = NewTextCfgData<BaseGuardBattleCoordCfgData>(reloadIfNew);
            return _BaseGuardBattleCoordCfgData;
        }
        public static BaseGuardBattleUnitCfgData GetBaseGuardBattleUnitCfgData(bool reloadIfNew = true)
        {
            if (_BaseGuardBattleUnitCfgData == null)
                _BaseGuardBattleUnitCfgData = NewTextCfgData<BaseGuardBattleUnitCfgData>(reloadIfNew);
            return _BaseGuardBattleUnitCfgData;
        }
        public static BaseGuardBattleUnitAttrCfgData GetBaseGuardBattleUnitAttrCfgData(bool reloadIfNew = true)
        {
            if (_BaseGuardBattleUnitAttrCfgData == null)
                _BaseGuardBattleUnitAttrCfgData = NewTextCfgData<BaseGuardBattleUnitAttrCfgData>(reloadIfNew);
            return _BaseGuardBattleUnitAttrCfgData;
        }
        /// <summary>
        /// Field and return type are the same class that NewTextCfgData constructs, so that class
        /// has a public parameterless constructor.
        /// </summary>
        public static IAPProductCfgData GetIAPProductCfgData(bool reloadIfNew = true)
        {
            if (_IAPProductCfgData == null)
                _IAPProductCfgData = NewTextCfgData<IAPProductCfgData>(reloadIfNew);
            return _IAPProductCfgData;
        }

        public static IMedalEtcCfgData GetMedalEtcCfgData(bool reloadIfNew = true)
        {
            if (_MedalEtcCfgData == null)
                _MedalEtcCfgData = NewTextCfgData<MedalEtcCfgData>(reloadIfNew);
            return _MedalEtcCfgData;
        }
        /// <summary>
        /// The gold and exp online-reward tables are separate text tables with separate caches.
        /// </summary>
        public static IOnlineGameRwdGoldCfgData GetOnlineGameRwdGoldCfgData(bool reloadIfNew = true)
        {
            if (_OnlineGameRwdGoldCfgData == null)
                _OnlineGameRwdGoldCfgData = NewTextCfgData<OnlineGameRwdGoldCfgData>(reloadIfNew);
            return _OnlineGameRwdGoldCfgData;
        }
        public static IOnlineGameRwdExpCfgData GetOnlineGameRwdExpCfgData(bool reloadIfNew = true)
        {
            if (_OnlineGameRwdExpCfgData == null)
                _OnlineGameRwdExpCfgData = NewTextCfgData<OnlineGameRwdExpCfgData>(reloadIfNew);
            return _OnlineGameRwdExpCfgData;
        }
        public static MatchAreaCfgData GetMatchAreaCfgData(bool reloadIfNew = true)
        {
            if (_MatchAreaCfgData == null)
                _MatchAreaCfgData = NewTextCfgData<MatchAreaCfgData>(reloadIfNew);
            return _MatchAreaCfgData;
        }
        /// <summary>
        /// This is the third scriptable table, loaded through Loader.ScriptableConfigLoader.
        /// </summary>
        public static ACTModeOpenTimeCfgData GetACTModeOpenTimeCfgData(bool reloadIfNew = true)
        {
            if (_ACTModeOpenTimeCfgData == null)
                _ACTModeOpenTimeCfgData = NewScriptableCfgData<ACTModeOpenTimeCfgData>(reloadIfNew);
            return _ACTModeOpenTimeCfgData;
        }
        /// <summary>
        /// This is the text-loaded attribute partner of GetCoatCfgData. The two share no field.
        /// </summary>
        public static ICoatAttrCfgData GetCoatAttrCfgData(bool reloadIfNew = true)
        {
            if (_CoatAttrCfgData == null)
                _CoatAttrCfgData = NewTextCfgData<CoatAttrCfgData>(reloadIfNew);
            return _CoatAttrCfgData;
        }
        public static LevelRaceDateLimitCfgData GetLevelRaceDateLimitCfgData(bool reloadIfNew = true)
        {
            if (_LevelRaceDateLimitCfgData == null)
                _LevelRaceDateLimitCfgData = NewTextCfgData<LevelRaceDateLimitCfgData>(reloadIfNew);
            return _LevelRaceDateLimitCfgData;
        }
        /// <summary>
        /// This is a text table stored in _planeBasePropertyCfgData.
        /// </summary>
        public static PlaneBasePropertyCfgData GetPlaneBasePropertyCfgData(bool reloadIfNew = true)
        {
            if (_planeBasePropertyCfgData == null)
                _planeBasePropertyCfgData = NewTextCfgData<PlaneBasePropertyCfgData>(reloadIfNew);
            return _planeBasePropertyCfgData;
        }
        public static GameModeTimeCfgData GetGameModeTimeCfgData(bool reloadIfNew = true)
        {
            if (_GameModeTimeCfgData == null)
                _GameModeTimeCfgData = NewTextCfgData<GameModeTimeCfgData>(reloadIfNew);
            return _GameModeTimeCfgData;
        }
        public static ScoreCalculateCfgData GetScoreCalculateCfgData(bool reloadIfNew = true)
        {
            if (_ScoreCalculateCfgData == null)
                _ScoreCalculateCfgData = NewTextCfgData<ScoreCalculateCfgData>(reloadIfNew);
            return _ScoreCalculateCfgData;
        }
        public static TerrainBoundaryCfgData GetTerrainBoundaryCfgData(bool reloadIfNew = true)
        {
            if (_TerrainBoundaryCfgData == null)
                _TerrainBoundaryCfgData = NewTextCfgData<TerrainBoundaryCfgData>(reloadIfNew);
            return _TerrainBoundaryCfgData;
        }

        /// <summary>
        /// Built with NewCfgData. Like every other getter, it is reached by ReloadAll through its
        /// single bool parameter.
        /// </summary>
        public static IAppCfgData GetAppCfgData(bool reloadIfNew = true)
        {
            if (_AppCfgData == null)
                _AppCfgData = NewCfgData<AppCfgData>(reloadIfNew);
            return _AppCfgData;
        }

        public static IAIMoveStateParamCfgData GetAIMoveStateParamCfgData(bool reloadIfNew = true)
        {
            if (_AIMoveStateParamCfgData == null)
                _AIMoveStateParamCfgData = NewCfgData<AIMoveStateParamCfgData>(reloadIfNew);
            return _AIMoveStateParamCfgData;
        }

        public static ILabWeaponAttrCfgData GetLabWeaponAttrCfgData(bool reloadIfNew = true)
        {
            if (_LabWeaponAttrCfgData == null)
                _LabWeaponAttrCfgData = NewCfgData<LabWeaponAttrCfgData>(reloadIfNew);
            return _LabWeaponAttrCfgData;
        }

        /// <summary>
        /// The naval battle, drama text and unit coordinate tables are all self-loading through
        /// NewCfgData, each with its own field.
        /// </summary>
        public static INavalBattleCfgData GetNavalBattleCfgData(bool reloadIfNew = true)
        {
            if (_NavalBattleCfgData == null)
                _NavalBattleCfgData = NewCfgData<NavalBattleCfgData>(reloadIfNew);
            return _NavalBattleCfgData;
        }

        public static INavalBattleDramaTxtCfgData GetNavalBattleDramaTxtCfgData(bool reloadIfNew = true)
        {
            if (_NavalBattleDramaTxtCfgData == null)
                _NavalBattleDramaTxtCfgData = NewCfgData<NavalBattleDramaTxtCfgData>(reloadIfNew);
            return _NavalBattleDramaTxtCfgData;
        }

        public static INavalBattleUnitCoordCfgData GetNavalBattleUnitCoordCfgData(bool reloadIfNew = true)
        {
            if (_NavalBattleUnitCoordCfgData == null)
                _NavalBattleUnitCoordCfgData = NewCfgData<NavalBattleUnitCoordCfgData>(reloadIfNew);
            return _NavalBattleUnitCoordCfgData;
        }
        /// <summary>
        /// This is a text table returned as IAIStateArgCfgData.
        /// </summary>
        public static IAIStateArgCfgData GetAIStateArgCfgData(bool reloadIfNew = true)
        {
            if (_AIStateArgCfgData == null)
                _AIStateArgCfgData = NewTextCfgData<AIStateArgCfgData>(reloadIfNew);
            return _AIStateArgCfgData;
        }
        /// <summary>
        /// This is the last getter. It is a text table, and like the others it is picked up by
        /// ReloadAll's single-bool filter.
        /// </summary>
        public static IAPCallbackUrlCfgData GetIAPCallbackUrlCfgData(bool reloadIfNew = true)
        {
            if (_IAPCallbackUrlCfgData == null)
                _IAPCallbackUrlCfgData = NewTextCfgData<IAPCallbackUrlCfgData>(reloadIfNew);
            return _IAPCallbackUrlCfgData;
        }
        /// <summary>
        /// Used by every getter whose table loads itself. T must implement ICfgData and have a
        /// public parameterless constructor. The new instance is returned even when reloadIfNew is
        /// false; in that case LoadConfig never runs and the getter caches an empty table.
        /// </summary>
        private static T NewCfgData<T>(bool reloadIfNew) where T : ICfgData, new()
        {
            var cfgData = new T();
            // Loading is skipped entirely on false. An exception thrown by LoadConfig propagates,
            // so the calling getter never assigns its field.
            if (reloadIfNew)
            {
                cfgData.LoadConfig();
            }

            return cfgData;
        }

        /// <summary>
        /// Used by all text-table getters. The instance must be created before any reading because
        /// ConfigFileName is read from it.
        /// </summary>
        private static T NewTextCfgData<T>(bool reloadIfNew) where T : ITextCfgData, new()
        {
            var cfgData = new T();
            if (reloadIfNew)
            {
                // The file is read only after construction, since the name is an instance member
                // of the table. With reloadIfNew false, neither the read nor the load happens.
                var fileContent = ConfigDataHelper.ReadFileContent(cfgData.ConfigFileName);
                cfgData.LoadConfig(fileContent);
            }

            return cfgData;
        }

        /// <summary>
        /// This has the same shape as NewTextCfgData but takes its content from
        /// Loader.ScriptableConfigLoader. Of the getters here, only the animation, product id and
        /// ACT mode open-time ones use it.
        /// </summary>
        private static T NewScriptableCfgData<T>(bool reloadIfNew) where T : IScriptableCfgData, new()
        {
            var cfgData = new T();
            if (reloadIfNew)
            {
                // The loader is handed the new instance's ConfigFileName, and its result is passed
                // to LoadConfig unchanged.
                var fileContent = Loader.ScriptableConfigLoader(cfgData.ConfigFileName);
                cfgData.LoadConfig(fileContent);
            }

            return cfgData;
        }

        /// <summary>
        /// Rebuilds every cached table from its source. It first nulls all private static fields,
        /// then calls each public static method with exactly one bool parameter, passing true, so
        /// every getter finds its field null and loads a fresh instance. ReloadAll itself takes no
        /// parameters, so the filter skips it and it does not recurse.
        /// </summary>
        public static void ReloadAll()
        {
            var type = typeof(CfgDataCollection);
            // Clear every cached table first so that each getter below builds and loads a new one.
            foreach (var field in type.GetFields(System.Reflection.BindingFlags.Static |
                                                 System.Reflection.BindingFlags.NonPublic))
            {
                // With a null target, SetValue writes the static field itself. Between this loop
                // and the getter calls below, any table requested elsewhere would simply be built
                // on demand.
                field.SetValue(null, null);
            }
            // Static plus Public without FlattenHierarchy yields only methods declared on this
            // type. Reflection gives no fixed order, so tables reload in an unspecified order.
            var methodInfos = type.GetMethods(System.Reflection.BindingFlags.Static |
                                              System.Reflection.BindingFlags.Public);
            foreach (var method in methodInfos)
            {
                var parameters = method.GetParameters();
                // Only methods with exactly one bool parameter pass this filter, including the two
                // whose parameter is named autoLoadConfig. Any public static method added later
                // with that signature would also be invoked here.
                if (parameters.Length == 1)
                {
                    if (parameters[0].ParameterType == typeof(bool))
                    {
                        try
                        {
                            // InvokeMember looks the method up again by name with the same flags
                            // and passes true as the flag. The returned table is discarded because
                            // the getter has already stored it in its field.
                            type.InvokeMember(method.Name, System.Reflection.BindingFlags.InvokeMethod |
                                                           System.Reflection.BindingFlags.Static |
                                                           System.Reflection.BindingFlags.Public,
                                null, null, new object[] {true});
                        }
                        catch (Exception e)
                        {
                            // A failing getter is logged with its name and parameter type, and the
                            // loop moves on, so one bad table does not stop the rest. Its field
                            // stays null, so the next ordinary call retries the load.
                            Debugger.Log(method.Name + "   " + parameters[0].ParameterType + " 错误调用 !!!");
                            // The stack trace is written as a separate error entry after the name
                            // line.
                            Debugger.LogError(e.StackTrace);
                        }
                    }
                }
            }
        }
    }
}
