/*
 * Gates game features and play modes on the player's level. The static constructor reads one
 * minimum level per feature from the misc config, once. Each Is...Unlocked property compares the
 * current profile level against its threshold. IsGameModeUnlocked combines level, open-time and
 * reputation checks for a mode and reports the first failure through a numeric reason code.
 * HasAnyGroupActModeOpen runs that check for the three activity modes.
 */
using UnityEngine;



namespace Dravinix
{
    public class GameFuncMgr
    {
        #region 功能开启数据表

        /// <summary>
        /// Threshold read by IsEquipmentUnlocked.
        /// </summary>
        public static int CrtstalLimitLev;

        public static int WorldChatLimitLev;

        public static int TeamLimitLev;

        public static int NavalBattleLimitLev;

        public static int TaskLimitLev;

        public static int GiveLimitLev;

        public static int FriendLimitLev;

        public static int CareerLimitLev;

        public static int LevelRaceLimitLev;

        public static int Pvp4LimitLev;

        public static int ActCFBLimitLev;

        public static int ActBDBLimitLev;

        public static int ActTSCLimitLev;
        #endregion

        /// <summary>
        /// Runs once, before the first use of any member of this class, so the config must already
        /// be loadable at that moment. Each config key string matches its field name. The fields
        /// stay public and writable, so these values hold only until something reassigns them.
        /// </summary>
        static GameFuncMgr()
        {
            CrtstalLimitLev = CfgDataCollection.GetMiscCfgData().Get<int>("CrtstalLimitLev");
            WorldChatLimitLev = CfgDataCollection.GetMiscCfgData().Get<int>("WorldChatLimitLev");
            TeamLimitLev = CfgDataCollection.GetMiscCfgData().Get<int>("TeamLimitLev");
            NavalBattleLimitLev = CfgDataCollection.GetMiscCfgData().Get<int>("NavalBattleLimitLev");
            TaskLimitLev = CfgDataCollection.GetMiscCfgData().Get<int>("TaskLimitLev");
            GiveLimitLev = CfgDataCollection.GetMiscCfgData().Get<int>("GiveLimitLev");
            FriendLimitLev = CfgDataCollection.GetMiscCfgData().Get<int>("FriendLimitLev");
            CareerLimitLev = CfgDataCollection.GetMiscCfgData().Get<int>("CareerLimitLev");
            LevelRaceLimitLev = CfgDataCollection.GetMiscCfgData().Get<int>("LevelRaceLimitLev");
            Pvp4LimitLev = CfgDataCollection.GetMiscCfgData().Get<int>("Pvp4LimitLev");
            ActCFBLimitLev = CfgDataCollection.GetMiscCfgData().Get<int>("ActCFBLimitLev");
            ActBDBLimitLev = CfgDataCollection.GetMiscCfgData().Get<int>("ActBDBLimitLev");
            ActTSCLimitLev = CfgDataCollection.GetMiscCfgData().Get<int>("ActTSCLimitLev");
        }

        /// <summary>
        /// 队伍模块开启标识
        /// </summary>
        public static bool IsTeamUnlocked
        {
            // The comparison is inclusive: with TeamLimitLev 10, a player at level 10 already gets
            // true.
            get { return (int) Singleton<UserProfile>.Inst.Level >= TeamLimitLev; }
        }

        //任务开启，想发起判断的，直接调用
        public static bool IsTaskUnlocked
        {
            get { return (int) Singleton<UserProfile>.Inst.Level >= TaskLimitLev; }
        }

        /// <summary>
        /// 装备系统开启标识
        /// </summary>
        public static bool IsEquipmentUnlocked
        {
            get { return (int) Singleton<UserProfile>.Inst.Level >= CrtstalLimitLev; }
        }

        /// <summary>
        /// 赠送开启标识
        /// </summary>
        public static bool IsGiveUnlocked
        {
            get { return (int) Singleton<UserProfile>.Inst.Level >= GiveLimitLev; }
        }

        /// <summary>
        /// 好友开启标识
        /// </summary>
        public static bool IsFriendUnlocked
        {
            get { return (int) Singleton<UserProfile>.Inst.Level >= FriendLimitLev; }
        }

        /// <summary>
        /// 海战开启标识
        /// </summary>
        public static bool IsNavalBattleUnlocked
        {
            get { return (int) Singleton<UserProfile>.Inst.Level >= NavalBattleLimitLev; }
        }

        /// <summary>
        /// 生涯开启标识
        /// </summary>
        public static bool IsCareerUnlocked
        {
            get { return (int) Singleton<UserProfile>.Inst.Level >= CareerLimitLev; }
        }

        /// <summary>
        /// 竞速开启标识
        /// </summary>
        public static bool IsLevelRaceUnlocked
        {
            get { return (int) Singleton<UserProfile>.Inst.Level >= LevelRaceLimitLev; }
        }

        public static bool IsPvp4Unlocked
        {
            get { return (int)Singleton<UserProfile>.Inst.Level >= Pvp4LimitLev; }
        }
        
        public static bool IsActCFBUnlocked
        {
            get { return (int)Singleton<UserProfile>.Inst.Level >= ActCFBLimitLev; }
        }
        
        public static bool IsActBDBUnlocked
        {
            get { return (int)Singleton<UserProfile>.Inst.Level >= ActBDBLimitLev; }
        }
        public static bool IsActTSCUnlocked
        {
            get { return (int)Singleton<UserProfile>.Inst.Level >= ActTSCLimitLev; }
        }
        
        /// <summary>
        /// 世界聊天频道开启标识
        /// </summary>
        public static bool IsWorldChatUnlocked
        {
            get { return (int) Singleton<UserProfile>.Inst.Level >= WorldChatLimitLev; }
        }

        //玩法是否开启
        public static bool IsGameModeUnlocked(GameMode gameMode, out int reason)
        {
            // Reason codes: 0 for unlocked, 1 for level too low, 2 for outside the mode's open
            // time, 3 for reputation too low. Checks return on the first failure, so their order
            // decides which reason is reported. Modes that are not quick match, PVP or activity
            // modes return true with reason 0 and skip the reputation check.
            var ret = true;
            reason = 0;

            // Quick match has no level gate; only reputation can block it.
            if (gameMode == GameMode.PHOTON_VER_QuickMatch)
            {
                //信誉分不足时不许战斗
                if (!ProfileMgr.ReputationProfile.CanBattle())
                {
                    reason = 3;
                    ret = false;
                    return ret;
                }
            }
            else if (GameModeHelper.IsPVPMode(gameMode))
            {
                // The 4v4 level gate runs before the reputation check, so a player failing both
                // gets reason 1.
                if (gameMode == GameMode.PHOTON_VER_4V4 && !IsPvp4Unlocked)
                {
                    reason = 1;
                    ret = false;
                    return ret;
                }
                //信誉分不足时不许战斗
                if (!ProfileMgr.ReputationProfile.CanBattle())
                {
                    reason = 3;
                    ret = false;
                    return ret;
                }
            }
            else if (GameModeHelper.IsActMode(gameMode))
            {
                // Activity modes other than these three fall through and return true with reason
                // 0.
                if (gameMode == GameMode.PHOTON_ACT_BDB
                    || gameMode == GameMode.PHOTON_ACT_CFB
                    || gameMode == GameMode.PHOTON_ACT_TSC
                )
                {
                    // The open-time table is consulted only after the level gate passes. A
                    // low-level player therefore gets reason 1 even when the mode is closed.
                    if ((int)Singleton<UserProfile>.Inst.Level >= GetActLevelLimite(gameMode))
                    {
                        // When this is true, ret stays true and the reputation check below still
                        // gets the final say.
                        ret = CfgDataCollection.GetACTModeOpenTimeCfgData().IsModeOpen(gameMode);
                        if (!ret)
                        {
                            reason = 2;
                            return ret;
                        }
                    }
                    else
                    {
                        reason = 1;
                        ret = false;
                        return ret;
                    }
                    
                    //信誉分不足时不许战斗
                    if (!ProfileMgr.ReputationProfile.CanBattle())
                    {
                        reason = 3;
                        ret = false;
                        return ret;
                    }
                }
                
            }

            return ret;
        }

        /// <summary>
        /// Any mode other than the three listed returns 1, so it needs only level 1.
        /// </summary>
        public static int GetActLevelLimite(GameMode gameMode)
        {
            switch (gameMode)
            {
                default: return 1;
                case GameMode.PHOTON_ACT_BDB: return ActBDBLimitLev;
                case GameMode.PHOTON_ACT_CFB : return ActCFBLimitLev;
                case GameMode.PHOTON_ACT_TSC : return ActTSCLimitLev;
            }
        }

        /// <summary>
        /// All three checks always run, because each is assigned before the ||. Each call
        /// overwrites reason, so on return it holds the outcome of the TSC check only. The bool
        /// result is true when any one mode is open.
        /// </summary>
        public static bool HasAnyGroupActModeOpen(out int reason)
        {
            bool ret1 = IsGameModeUnlocked(GameMode.PHOTON_ACT_BDB, out reason);
            bool ret2 = IsGameModeUnlocked(GameMode.PHOTON_ACT_CFB, out reason);
            bool ret3 = IsGameModeUnlocked(GameMode.PHOTON_ACT_TSC, out reason);

            return ret1 || ret2 || ret3;
        }
    }
}
