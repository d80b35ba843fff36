/*
 * Keeps one shared instance of each player profile and settings object in static fields and hands
 * them out through static properties. Each getter builds its object with new the first time it is
 * read while its field is null, then returns that same object on every later read. Reset first
 * resets CareerRecordMgr, TutorialMgr and the static state of the AchievementProfile class. It
 * then drops the cached objects, so the next read of a property builds a fresh one. Two fields,
 * _LocalSettings and _LocalUserProfile, are not cleared by Reset, so their objects stay in place
 * for the whole run of the process.
 */
using ObscuredTypes;

namespace Dravinix
{
	/// <summary>
	/// All state lives in static members. An instance of ProfileMgr carries no data of its own, so
	/// callers reach every profile through the type name.
	/// </summary>
	public class ProfileMgr
	{
		/// <summary>
		/// Each backing field stays null until its property is first read. A null value is the only
		/// signal a getter uses to decide whether to construct, so setting a field back to null, as
		/// Reset does, is enough to force a rebuild on the next read.
		/// </summary>
		private static IOAProfile _OAProfile;

		/// <summary>
		/// Some fields, like this one, are declared with a concrete class instead of an interface.
		/// Their properties therefore give callers every public member of that class, not just an
		/// interface's members.
		/// </summary>
		private static TechnologyProfile _TechnologyProfile;

		/// <summary>
		/// Reset does not clear this field, so the LocalSettings object built on first read is the
		/// one returned until the process ends.
		/// </summary>
		private static ILocalSettings _LocalSettings;

		/// <summary>
		/// Like _LocalSettings, this field is skipped by Reset. The LocalUserProfile built on first
		/// read is returned after any number of resets.
		/// </summary>
		private static ILocalUserProfile _LocalUserProfile;

		/// <summary>
		/// Reset renews both this cached instance and the class-level state of AchievementProfile,
		/// through its static Reset call.
		/// </summary>
		private static IAchievementProfile _AchievementProfile;

		private static IPlaneProfile _PlaneProfile;

		private static IPushPlaneProfile _PushPlaneProfile;

		private static IDailyTaskProfile _DailyTaskProfile;

		private static IScoreBoxProfile _ScoreBoxProfile;

		private static WeaponProfile _WeaponProfile;

		private static IGrowUpProfile _GrowUpProfile;

		private static EquipmentProfile _EquipmentProfile;

		private static ICoatProfile _CoatProfile;

		private static IBulletinProfile _BulletinProfile;

		private static IDailyPeriodRwdProfile _DailyPeriodRwdProfile;

		/// <summary>
		/// Both share fields use the IShareRwdProfile interface. Which concrete class a caller gets
		/// depends only on the property read, DailyShareProfile or FestivalShareProfile.
		/// </summary>
		private static IShareRwdProfile _DailyShareProfile;

		private static IShareRwdProfile _FestivalShareProfile;

		private static IGiftCodeExchangeProfile _GiftCodeExchangeProfile;

		private static IFestivalExchangeProfile _FestivalExchangeProfile;

		private static IFestivalLoginRwdProfile _FestivalLoginRwdProfile;

		/// <summary>
		/// Seven fields, from here to _SumRechargeRwdProfile, share the IOARewardTaskProfile type,
		/// each filled by its own concrete class. A method that takes the interface can be passed
		/// any of the seven.
		/// </summary>
		private static IOARewardTaskProfile _DailyFestivalFightRwdProfile;

		private static IOARewardTaskProfile _SumFestivalFightRwdProfile;

		private static IOARewardTaskProfile _BigFightRwdProfile;

		private static IOARewardTaskProfile _DailyConsumeRwdProfile;

		private static IOARewardTaskProfile _SumConsumeRwdProfile;

		private static IOARewardTaskProfile _DailyRechargeRwdProfile;

		private static IOARewardTaskProfile _SumRechargeRwdProfile;

		private static IIAPFestivalGiftProfile _IAPFestivalGiftProfile;

		private static IDailySignRwdProfile _DailySignRwdProfile;

		private static IIAPRecordProfile _IAPRecordProfile;

		private static IVipProfile _VipProfile;

		private static IRepositoryProfile _RepositoryProfile;

		private static PremiumProfile _PremiumProfile;

		private static IGrowFundProfile _GrowFundProfile;

		private static IGoldenHelmetProfile _GoldenHelmetProfile;

		private static IGoldenHelmetRankProfile _GoldenHelmetRankProfile;

		private static ILuckyChestProfile _LuckyChestProfile;

		private static IFriendSysProfile _FriendSysProfile;

		private static INewbieRecordProfile _NewPlayerHappyDayProfile;

		private static IOwnAvatarProfile _OwnAvatarProfile;

		private static IGameEtcProfile _GameEtcProfile;

		private static TeamProfile _TeamProfile;

		private static TeamEtcProfile _TeamEtcProfile;

		private static ChatEtcProfile _ChatEtcProfile;

		private static ITeamCarnivalProfile _TeamCarnivalProfile;

		private static IMedalOfHonorProfile _MedalOfHonorProfile;

		private static ReputationProfile _ReputationProfile;

		private static GiftMsgProfile _GiftMsgProfile;

		private static INavalBattleProfile _NavalBattleProfile;

		private static ILevelRacePlaneProfile _LevelRacePlaneProfile;

		private static INavalBattlePlaneProfile _NavalBattlePlaneProfile;

		private static IWeekInfoProfile _WeekInfoProfile;

		/// <summary>
		/// LevelRaceProfile and LevelRaceX2Profile share the ILevelRaceProfile interface but are
		/// built from different classes.
		/// </summary>
		private static ILevelRaceProfile _LevelRaceProfile;

		private static ILevelRaceProfile _LevelRaceX2Profile;

		private static SeasonProfile _SeasonProfile;

		/// <summary>
		/// Every property follows this pattern. Its constructor runs only when the field is null,
		/// so any setup work in a profile's constructor happens at first read rather than at
		/// startup. That work runs again on the first read after each Reset.
		/// </summary>
		public static IOAProfile OAProfile
		{
			get
			{
				// A reference a caller stored before a Reset keeps pointing at the old object,
				// because this check only looks at the field, which Reset has set to null. Reading
				// the property again returns the newly built object, so code that must see fresh
				// data should re-read the property instead of keeping a copy.
				if (_OAProfile == null)
				{
					_OAProfile = new OAProfile();
				}
				return _OAProfile;
			}
		}

		public static TechnologyProfile TechnologyProfile
		{
			get
			{
				if (_TechnologyProfile == null)
				{
					_TechnologyProfile = new TechnologyProfile();
				}
				return _TechnologyProfile;
			}
		}

		public static ILocalSettings LocalSettings
		{
			get
			{
				if (_LocalSettings == null)
				{
					// Because _LocalSettings is never nulled, this line runs at most once per
					// process, however many times Reset is called.
					_LocalSettings = new LocalSettings();
				}
				return _LocalSettings;
			}
		}

		public static ILocalUserProfile LocalUserProfile
		{
			get
			{
				if (_LocalUserProfile == null)
				{
					_LocalUserProfile = new LocalUserProfile();
				}
				return _LocalUserProfile;
			}
		}

		public static IAchievementProfile AchievementProfile
		{
			get
			{
				if (_AchievementProfile == null)
				{
					_AchievementProfile = new AchievementProfile();
				}
				return _AchievementProfile;
			}
		}

		public static IPlaneProfile PlaneProfile
		{
			get
			{
				if (_PlaneProfile == null)
				{
					_PlaneProfile = new PlaneProfile();
				}
				return _PlaneProfile;
			}
		}

		public static IPushPlaneProfile PushPlaneProfile
		{
			get
			{
				if (_PushPlaneProfile == null)
				{
					_PushPlaneProfile = new PushPlaneProfile();
				}
				return _PushPlaneProfile;
			}
		}

		public static IDailyTaskProfile DailyTaskProfile
		{
			get
			{
				if (_DailyTaskProfile == null)
				{
					_DailyTaskProfile = new DailyTaskProfile();
				}
				return _DailyTaskProfile;
			}
		}

		public static IScoreBoxProfile ScoreBoxProfile
		{
			get
			{
				if (_ScoreBoxProfile == null)
				{
					_ScoreBoxProfile = new ScoreBoxProfile();
				}
				return _ScoreBoxProfile;
			}
		}

		public static WeaponProfile WeaponProfile
		{
			get
			{
				if (_WeaponProfile == null)
				{
					_WeaponProfile = new WeaponProfile();
				}
				return _WeaponProfile;
			}
		}

		public static IGrowUpProfile GrowUpProfile
		{
			get
			{
				if (_GrowUpProfile == null)
				{
					_GrowUpProfile = new GrowUpProfile();
				}
				return _GrowUpProfile;
			}
		}

		public static EquipmentProfile EquipmentProfile
		{
			get
			{
				if (_EquipmentProfile == null)
				{
					_EquipmentProfile = new EquipmentProfile();
				}
				return _EquipmentProfile;
			}
		}

		public static ICoatProfile CoatProfile
		{
			get
			{
				if (_CoatProfile == null)
				{
					_CoatProfile = new CoatProfile();
				}
				return _CoatProfile;
			}
		}

		public static IBulletinProfile BulletinProfile
		{
			get
			{
				if (_BulletinProfile == null)
				{
					_BulletinProfile = new BulletinProfile();
				}
				return _BulletinProfile;
			}
		}

		public static IDailyPeriodRwdProfile DailyPeriodRwdProfile
		{
			get
			{
				if (_DailyPeriodRwdProfile == null)
				{
					_DailyPeriodRwdProfile = new DailyPeriodRwdProfile();
				}
				return _DailyPeriodRwdProfile;
			}
		}

		public static IShareRwdProfile DailyShareProfile
		{
			get
			{
				if (_DailyShareProfile == null)
				{
					// The return type is the interface, so callers see only IShareRwdProfile
					// members even though a DailyShareProfile is built here.
					_DailyShareProfile = new DailyShareProfile();
				}
				return _DailyShareProfile;
			}
		}

		public static IShareRwdProfile FestivalShareProfile
		{
			get
			{
				if (_FestivalShareProfile == null)
				{
					_FestivalShareProfile = new FestivalShareProfile();
				}
				return _FestivalShareProfile;
			}
		}

		public static IGiftCodeExchangeProfile GiftCodeExchangeProfile
		{
			get
			{
				if (_GiftCodeExchangeProfile == null)
				{
					_GiftCodeExchangeProfile = new GiftCodeExchangeProfile();
				}
				return _GiftCodeExchangeProfile;
			}
		}

		public static IFestivalExchangeProfile FestivalExchangeProfile
		{
			get
			{
				if (_FestivalExchangeProfile == null)
				{
					_FestivalExchangeProfile = new FestivalExchangeProfile();
				}
				return _FestivalExchangeProfile;
			}
		}

		public static IFestivalLoginRwdProfile FestivalLoginRwdProfile
		{
			get
			{
				if (_FestivalLoginRwdProfile == null)
				{
					_FestivalLoginRwdProfile = new FestivalLoginRwdProfile();
				}
				return _FestivalLoginRwdProfile;
			}
		}

		public static IOARewardTaskProfile DailyFestivalFightRwdProfile
		{
			get
			{
				if (_DailyFestivalFightRwdProfile == null)
				{
					// The chosen property, not the return type, decides which reward task object
					// comes back. Here it is the DailyFestivalFightRwdProfile instance.
					_DailyFestivalFightRwdProfile = new DailyFestivalFightRwdProfile();
				}
				return _DailyFestivalFightRwdProfile;
			}
		}

		public static IOARewardTaskProfile SumFestivalFightRwdProfile
		{
			get
			{
				if (_SumFestivalFightRwdProfile == null)
				{
					_SumFestivalFightRwdProfile = new SumFestivalFightRwdProfile();
				}
				return _SumFestivalFightRwdProfile;
			}
		}

		public static IOARewardTaskProfile BigFightRwdProfile
		{
			get
			{
				if (_BigFightRwdProfile == null)
				{
					_BigFightRwdProfile = new BigFightRwdProfile();
				}
				return _BigFightRwdProfile;
			}
		}

		public static IOARewardTaskProfile DailyConsumeRwdProfile
		{
			get
			{
				if (_DailyConsumeRwdProfile == null)
				{
					_DailyConsumeRwdProfile = new DailyConsumeRwdProfile();
				}
				return _DailyConsumeRwdProfile;
			}
		}

		public static IOARewardTaskProfile SumConsumeRwdProfile
		{
			get
			{
				if (_SumConsumeRwdProfile == null)
				{
					_SumConsumeRwdProfile = new SumConsumeRwdProfile();
				}
				return _SumConsumeRwdProfile;
			}
		}

		public static IOARewardTaskProfile DailyRechargeRwdProfile
		{
			get
			{
				if (_DailyRechargeRwdProfile == null)
				{
					_DailyRechargeRwdProfile = new DailyRechargeRwdProfile();
				}
				return _DailyRechargeRwdProfile;
			}
		}

		public static IOARewardTaskProfile SumRechargeRwdProfile
		{
			get
			{
				if (_SumRechargeRwdProfile == null)
				{
					_SumRechargeRwdProfile = new SumRechargeRwdProfile();
				}
				return _SumRechargeRwdProfile;
			}
		}

		public static IIAPFestivalGiftProfile IAPFestivalGiftProfile
		{
			get
			{
				if (_IAPFestivalGiftProfile == null)
				{
					_IAPFestivalGiftProfile = new IAPFestivalGiftProfile();
				}
				return _IAPFestivalGiftProfile;
			}
		}

		public static IDailySignRwdProfile DailySignRwdProfile
		{
			get
			{
				if (_DailySignRwdProfile == null)
				{
					_DailySignRwdProfile = new DailySignRwdProfile();
				}
				return _DailySignRwdProfile;
			}
		}

		public static IIAPRecordProfile IAPRecordProfile
		{
			get
			{
				if (_IAPRecordProfile == null)
				{
					_IAPRecordProfile = new IAPRecordProfile();
				}
				return _IAPRecordProfile;
			}
		}

		public static IVipProfile VipProfile
		{
			get
			{
				if (_VipProfile == null)
				{
					_VipProfile = new VipProfile();
				}
				return _VipProfile;
			}
		}

		public static IRepositoryProfile RepositoryProfile
		{
			get
			{
				if (_RepositoryProfile == null)
				{
					_RepositoryProfile = new RepositoryProfile();
				}
				return _RepositoryProfile;
			}
		}

		public static PremiumProfile PremiumProfile
		{
			get
			{
				if (_PremiumProfile == null)
				{
					_PremiumProfile = new PremiumProfile();
				}
				return _PremiumProfile;
			}
		}

		public static IGrowFundProfile GrowFundProfile
		{
			get
			{
				if (_GrowFundProfile == null)
				{
					_GrowFundProfile = new GrowFundProfile();
				}
				return _GrowFundProfile;
			}
		}

		public static IGoldenHelmetProfile GoldenHelmetProfile
		{
			get
			{
				if (_GoldenHelmetProfile == null)
				{
					_GoldenHelmetProfile = new GoldenHelmetProfile();
				}
				return _GoldenHelmetProfile;
			}
		}

		public static IGoldenHelmetRankProfile GoldenHelmetRankProfile
		{
			get
			{
				if (_GoldenHelmetRankProfile == null)
				{
					_GoldenHelmetRankProfile = new GoldenHelmetRankProfile();
				}
				return _GoldenHelmetRankProfile;
			}
		}

		public static ILuckyChestProfile LuckyChestProfile
		{
			get
			{
				if (_LuckyChestProfile == null)
				{
					_LuckyChestProfile = new LuckyChestProfile();
				}
				return _LuckyChestProfile;
			}
		}

		public static IFriendSysProfile FriendSysProfile
		{
			get
			{
				if (_FriendSysProfile == null)
				{
					_FriendSysProfile = new FriendSysProfile();
				}
				return _FriendSysProfile;
			}
		}

		/// <summary>
		/// Exposed as NewbieRecord, while its backing field is named _NewPlayerHappyDayProfile and
		/// holds a NewbieRecordProfile. Reset clears it through that field name.
		/// </summary>
		public static INewbieRecordProfile NewbieRecord
		{
			get
			{
				if (_NewPlayerHappyDayProfile == null)
				{
					_NewPlayerHappyDayProfile = new NewbieRecordProfile();
				}
				return _NewPlayerHappyDayProfile;
			}
		}

		public static IOwnAvatarProfile OwnAvatar
		{
			get
			{
				if (_OwnAvatarProfile == null)
				{
					_OwnAvatarProfile = new OwnAvatarProfile();
				}
				return _OwnAvatarProfile;
			}
		}

		public static IGameEtcProfile GameEtcProfile
		{
			get
			{
				if (_GameEtcProfile == null)
				{
					_GameEtcProfile = new GameEtcProfile();
				}
				return _GameEtcProfile;
			}
		}

		public static TeamProfile TeamProfile
		{
			get
			{
				if (_TeamProfile == null)
				{
					_TeamProfile = new TeamProfile();
				}
				return _TeamProfile;
			}
		}

		public static TeamEtcProfile TeamEtcProfile
		{
			get
			{
				if (_TeamEtcProfile == null)
				{
					_TeamEtcProfile = new TeamEtcProfile();
				}
				return _TeamEtcProfile;
			}
		}

		public static ChatEtcProfile ChatEtcProfile
		{
			get
			{
				if (_ChatEtcProfile == null)
				{
					_ChatEtcProfile = new ChatEtcProfile();
				}
				return _ChatEtcProfile;
			}
		}

		public static ITeamCarnivalProfile TeamCarnivalProfile
		{
			get
			{
				if (_TeamCarnivalProfile == null)
				{
					_TeamCarnivalProfile = new TeamCarnivalProfile();
				}
				return _TeamCarnivalProfile;
			}
		}

		public static IMedalOfHonorProfile MedalOfHonorProfile
		{
			get
			{
				if (_MedalOfHonorProfile == null)
				{
					_MedalOfHonorProfile = new MedalOfHonorProfile();
				}
				return _MedalOfHonorProfile;
			}
		}

		public static ReputationProfile ReputationProfile
		{
			get
			{
				if (_ReputationProfile == null)
				{
					_ReputationProfile = new ReputationProfile();
				}
				return _ReputationProfile;
			}
		}

		/// <summary>
		/// Callers must use the property name GifeMsgProfile. The field and the constructed class
		/// are both spelled GiftMsgProfile.
		/// </summary>
		public static GiftMsgProfile GifeMsgProfile
		{
			get
			{
				if (_GiftMsgProfile == null)
				{
					_GiftMsgProfile = new GiftMsgProfile();
				}
				return _GiftMsgProfile;
			}
		}

		public static INavalBattleProfile NavalBattleProfile
		{
			get
			{
				if (_NavalBattleProfile == null)
				{
					_NavalBattleProfile = new NavalBattleProfile();
				}
				return _NavalBattleProfile;
			}
		}

		public static ILevelRacePlaneProfile LevelRacePlaneProfile
		{
			get
			{
				if (_LevelRacePlaneProfile == null)
				{
					_LevelRacePlaneProfile = new LevelRacePlaneProfile();
				}
				return _LevelRacePlaneProfile;
			}
		}

		public static INavalBattlePlaneProfile NavalBattlePlaneProfile
		{
			get
			{
				if (_NavalBattlePlaneProfile == null)
				{
					_NavalBattlePlaneProfile = new NavalBattlePlaneProfile();
				}
				return _NavalBattlePlaneProfile;
			}
		}

		public static IWeekInfoProfile WeekInfoProfile
		{
			get
			{
				if (_WeekInfoProfile == null)
				{
					_WeekInfoProfile = new WeekInfoProfile();
				}
				return _WeekInfoProfile;
			}
		}

		public static ILevelRaceProfile LevelRaceProfile
		{
			get
			{
				if (_LevelRaceProfile == null)
				{
					_LevelRaceProfile = new LevelRaceProfile();
				}
				return _LevelRaceProfile;
			}
		}

		/// <summary>
		/// Same interface as LevelRaceProfile but a separate field and class. The two properties
		/// return distinct objects, and Reset clears each one on its own line.
		/// </summary>
		public static ILevelRaceProfile LevelRaceX2Profile
		{
			get
			{
				if (_LevelRaceX2Profile == null)
				{
					_LevelRaceX2Profile = new LevelRaceX2Profile();
				}
				return _LevelRaceX2Profile;
			}
		}

		/// <summary>
		/// Backed by the last field that Reset clears. The next read after a Reset constructs a new
		/// SeasonProfile.
		/// </summary>
		public static SeasonProfile SeasonProfile
		{
			get
			{
				if (_SeasonProfile == null)
				{
					_SeasonProfile = new SeasonProfile();
				}
				return _SeasonProfile;
			}
		}

		/// <summary>
		/// The public parameterless constructor has an empty body. Creating an instance builds none
		/// of the profiles and touches none of the static fields.
		/// </summary>
		public ProfileMgr()
		{
		}

		/// <summary>
		/// Clears every cached profile except local settings and the local user profile, after
		/// three external resets. While those three calls run, every field still holds its old
		/// object, so anything they read through ProfileMgr sees the existing instances rather than
		/// new ones.
		/// </summary>
		public static void Reset()
		{
			// CareerRecordMgr and TutorialMgr are reset before any cached profile is dropped.
			CareerRecordMgr.Reset();
			TutorialMgr.Reset();
			// The namespace qualifier is needed here. Inside this class, the bare name
			// AchievementProfile resolves to the static property of type IAchievementProfile, not
			// to the class. This line calls the class's static Reset.
			Dravinix.AchievementProfile.Reset();
			// From here on every field is set to null except _LocalSettings and _LocalUserProfile.
			// A new profile field added to this class needs its own line here, or it will outlive
			// Reset in the same way those two do.
			_OAProfile = null;
			_TechnologyProfile = null;
			_AchievementProfile = null;
			_PlaneProfile = null;
			_PushPlaneProfile = null;
			_DailyTaskProfile = null;
			_ScoreBoxProfile = null;
			_WeaponProfile = null;
			_GrowUpProfile = null;
			_EquipmentProfile = null;
			_CoatProfile = null;
			_BulletinProfile = null;
			_DailyPeriodRwdProfile = null;
			_DailyShareProfile = null;
			_FestivalShareProfile = null;
			_GiftCodeExchangeProfile = null;
			_FestivalExchangeProfile = null;
			_FestivalLoginRwdProfile = null;
			_DailyFestivalFightRwdProfile = null;
			_SumFestivalFightRwdProfile = null;
			_BigFightRwdProfile = null;
			_DailyConsumeRwdProfile = null;
			_SumConsumeRwdProfile = null;
			_DailyRechargeRwdProfile = null;
			_SumRechargeRwdProfile = null;
			_IAPFestivalGiftProfile = null;
			_DailySignRwdProfile = null;
			_IAPRecordProfile = null;
			_VipProfile = null;
			_RepositoryProfile = null;
			_PremiumProfile = null;
			_GrowFundProfile = null;
			_GoldenHelmetProfile = null;
			_GoldenHelmetRankProfile = null;
			_LuckyChestProfile = null;
			_FriendSysProfile = null;
			_NewPlayerHappyDayProfile = null;
			_OwnAvatarProfile = null;
			_GameEtcProfile = null;
			_TeamProfile = null;
			_TeamEtcProfile = null;
			_ChatEtcProfile = null;
			_TeamCarnivalProfile = null;
			_MedalOfHonorProfile = null;
			_ReputationProfile = null;
			_GiftMsgProfile = null;
			_NavalBattleProfile = null;
			_LevelRacePlaneProfile = null;
			_NavalBattlePlaneProfile = null;
			_WeekInfoProfile = null;
			_LevelRaceProfile = null;
			_LevelRaceX2Profile = null;
			// After this line no profile object is held. Each one is rebuilt lazily by its
			// property, on demand, not all at once.
			_SeasonProfile = null;
		}
	}
}
