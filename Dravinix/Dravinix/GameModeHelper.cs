/*
 * Sorts GameMode values into groups and maps each mode to the settings a battle uses: whether it
 * is online, whether players can team or watch, whether it has a time limit, its player and group
 * counts, its scores and its exit rule. Each method depends only on its argument and there is no
 * shared state, so calls can come in any order. The count methods first split on IsOnlineMode, so
 * an offline mode gets a fixed fallback without reaching the switch. An online mode missing from a
 * switch falls to that switch's default. Four predicates are extension methods and can be called
 * as gameMode.IsPVPMode(); the rest take the mode as a plain argument.
 */
using Photon;

namespace Dravinix
{
    public static class GameModeHelper
    {
        /// <summary>
        /// Online modes are the enum values whose integer lies from 100 to 199 inclusive, so 100
        /// and 199 give true and 99 or 200 give false. GameRoomMgr.IsOnlineGame and the offline
        /// branches of the count methods below depend on this range.
        /// </summary>
        public static bool IsOnlineMode(GameMode gameMode)
        {
            return (int)gameMode >= 100 && !((int)gameMode > 199);
        }

        /// <summary>
        /// True only for the five PHOTON_VER modes, 1V1 through 5V5; IsMultiLife and
        /// IsTimeLimitMode both include this whole set.
        /// </summary>
        public static bool IsPVPMode(this GameMode gameMode)
        {
            return gameMode == GameMode.PHOTON_VER_1V1 || gameMode == GameMode.PHOTON_VER_2V2 || gameMode == GameMode.PHOTON_VER_3V3 || gameMode == GameMode.PHOTON_VER_4V4 || gameMode == GameMode.PHOTON_VER_5V5;
        }

        /// <summary>
        /// True for the five PHOTON_ACT modes. Unlike ModeCanTeam, this set includes ACT_SC and
        /// ACT_MELEE.
        /// </summary>
        public static bool IsActMode(this GameMode gameMode)
        {
            return gameMode == GameMode.PHOTON_ACT_BDB || gameMode == GameMode.PHOTON_ACT_CFB || gameMode == GameMode.PHOTON_ACT_TSC || gameMode == GameMode.PHOTON_ACT_SC || gameMode == GameMode.PHOTON_ACT_MELEE;
        }

        /// <summary>
        /// Teaming is allowed in the VER modes from 2V2 up, in ACT_BDB, ACT_CFB and ACT_TSC, and in
        /// free flight and both practice modes. VER_1V1, ACT_SC, ACT_MELEE and every offline mode
        /// give false.
        /// </summary>
        public static bool ModeCanTeam(GameMode gameMode)
        {
            return gameMode == GameMode.PHOTON_VER_2V2 || gameMode == GameMode.PHOTON_VER_3V3 || gameMode == GameMode.PHOTON_VER_4V4 || gameMode == GameMode.PHOTON_VER_5V5 || gameMode == GameMode.PHOTON_ACT_BDB || gameMode == GameMode.PHOTON_ACT_CFB || gameMode == GameMode.PHOTON_ACT_TSC || gameMode == GameMode.PHOTON_FREE_FLIGHT || gameMode == GameMode.PHOTON_PRACTICE_1V1 || gameMode == GameMode.PHOTON_PRACTICE_2V2;
        }

        /// <summary>
        /// Watching is narrower than teaming: only the VER modes from 2V2 to 5V5 allow it, so
        /// practice and free flight give false even though they can team.
        /// </summary>
        public static bool ModeCanWatching(GameMode gameMode)
        {
            return gameMode == GameMode.PHOTON_VER_2V2 || gameMode == GameMode.PHOTON_VER_3V3 || gameMode == GameMode.PHOTON_VER_4V4 || gameMode == GameMode.PHOTON_VER_5V5;
        }

        /// <summary>
        /// True for LABS_NAVAL_BATTLE and for the two modes that IsBaseDefenseBattle accepts.
        /// </summary>
        public static bool MissileGrEnableMode(GameMode gameMode)
        {
            return gameMode == GameMode.LABS_NAVAL_BATTLE || gameMode == GameMode.PHOTON_ACT_BDB || gameMode == GameMode.Demo_BDB;
        }

        /// <summary>
        /// The four career modes are CANNON_ONLY, BOSS, DUEL and SCUFFLE; CannonOnlyMode checks for
        /// the first of these alone.
        /// </summary>
        public static bool IsCareerMode(this GameMode gameMode)
        {
            return gameMode == GameMode.CANNON_ONLY || gameMode == GameMode.BOSS || gameMode == GameMode.DUEL || gameMode == GameMode.SCUFFLE;
        }

        public static bool CannonOnlyMode(GameMode gameMode)
        {
            return gameMode == GameMode.CANNON_ONLY;
        }

        /// <summary>
        /// Free modes are the two practice modes plus PHOTON_FREE_FLIGHT.
        /// </summary>
        public static bool IsFreeMode(this GameMode gameMode)
        {
            return gameMode == GameMode.PHOTON_PRACTICE_1V1 || gameMode == GameMode.PHOTON_PRACTICE_2V2 || gameMode == GameMode.PHOTON_FREE_FLIGHT;
        }

        /// <summary>
        /// Returns the negation of IsNullCampMode, so every mode outside its three counts as a camp
        /// mode, offline and career modes included.
        /// </summary>
        public static bool IsCampMode(GameMode gameMode)
        {
            return !GameModeHelper.IsNullCampMode(gameMode);
        }

        /// <summary>
        /// These are the three modes without camps. GetGroupQueryLimit also gives ACT_SC and
        /// ACT_MELEE its larger limit of 7, and GetGroupMaxPlayerCount gives them groups of 1.
        /// </summary>
        public static bool IsNullCampMode(GameMode gameMode)
        {
            return gameMode == GameMode.PHOTON_ACT_MELEE || gameMode == GameMode.PHOTON_ACT_SC || gameMode == GameMode.SCUFFLE;
        }

        public static bool IsPracticeMode(GameMode gameMode)
        {
            return gameMode == GameMode.PHOTON_PRACTICE_1V1 || gameMode == GameMode.PHOTON_PRACTICE_2V2;
        }

        /// <summary>
        /// Time-limited modes are every ACT and VER mode plus DUEL, SCUFFLE, LEVEL_RACE and
        /// LEVEL_RACE_X2. Free flight and the practice modes are not in this set, although
        /// GetGameTime still gives them a nonzero time.
        /// </summary>
        public static bool IsTimeLimitMode(GameMode gameMode)
        {
            return gameMode == GameMode.PHOTON_ACT_BDB || gameMode == GameMode.PHOTON_ACT_CFB || gameMode == GameMode.PHOTON_ACT_TSC || gameMode == GameMode.PHOTON_ACT_SC || gameMode == GameMode.PHOTON_ACT_MELEE || gameMode == GameMode.PHOTON_VER_1V1 || gameMode == GameMode.PHOTON_VER_2V2 || gameMode == GameMode.PHOTON_VER_3V3 || gameMode == GameMode.PHOTON_VER_4V4 || gameMode == GameMode.PHOTON_VER_5V5 || gameMode == GameMode.DUEL || gameMode == GameMode.SCUFFLE || gameMode == GameMode.LEVEL_RACE || gameMode == GameMode.LEVEL_RACE_X2;
        }

        /// <summary>
        /// Looks up the time by mode without an online check. Any mode not in the switch keeps the
        /// starting value 0, including DUEL, SCUFFLE and the race modes that IsTimeLimitMode
        /// accepts. For the VER modes the value grows with team size: 2V2 gives 180 and 5V5 gives
        /// 360.
        /// </summary>
        public static int GetGameTime(GameMode gameMode)
        {
            int result = 0;
            switch (gameMode)
            {
                case GameMode.PHOTON_VER_1V1:
                    result = 150;
                    break;
                case GameMode.PHOTON_VER_2V2:
                    result = 180;
                    break;
                case GameMode.PHOTON_VER_3V3:
                    result = 240;
                    break;
                case GameMode.PHOTON_VER_4V4:
                    result = 300;
                    break;
                case GameMode.PHOTON_VER_5V5:
                    result = 360;
                    break;
                case GameMode.PHOTON_ACT_BDB:
                    result = 300;
                    break;
                case GameMode.PHOTON_ACT_CFB:
                    result = 300;
                    break;
                case GameMode.PHOTON_ACT_TSC:
                    result = 300;
                    break;
                case GameMode.PHOTON_ACT_SC:
                    result = 300;
                    break;
                case GameMode.PHOTON_ACT_MELEE:
                    result = 300;
                    break;
                case GameMode.PHOTON_FREE_FLIGHT:
                    result = 300;
                    break;
                case GameMode.PHOTON_PRACTICE_1V1:
                    result = 150;
                    break;
                case GameMode.PHOTON_PRACTICE_2V2:
                    result = 180;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Returns 60 for each online mode except free flight and ACT_MELEE, which get 0. Every
        /// offline mode also gets 0.
        /// </summary>
        public static int GetGameOverTime(GameMode gameMode)
        {
            int result;
            if (GameModeHelper.IsOnlineMode(gameMode))
            {
                result = ((gameMode == GameMode.PHOTON_FREE_FLIGHT || gameMode == GameMode.PHOTON_ACT_MELEE) ? 0 : 60);
            }
            else
            {
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// Gives the size of one group: the N of NvN for the VER modes, 4 for ACT_BDB, ACT_CFB and
        /// ACT_TSC, and 1 for the camp-less ACT_SC and ACT_MELEE. Offline modes and unlisted online
        /// modes get 0. Compare GetPlayerCount, which sizes the whole room: 3V3 has groups of 3 in
        /// a room of 6.
        /// </summary>
        public static int GetGroupMaxPlayerCount(GameMode gameMode)
        {
            int num;
            if (!GameModeHelper.IsOnlineMode(gameMode))
            {
                num = 0;
            }
            else
            {
                switch (gameMode)
                {
                    case GameMode.PHOTON_VER_1V1:
                        num = 1;
                        break;
                    case GameMode.PHOTON_VER_2V2:
                        num = 2;
                        break;
                    case GameMode.PHOTON_VER_3V3:
                        num = 3;
                        break;
                    case GameMode.PHOTON_VER_4V4:
                        num = 4;
                        break;
                    case GameMode.PHOTON_VER_5V5:
                        num = 5;
                        break;
                    case GameMode.PHOTON_ACT_BDB:
                        num = 4;
                        break;
                    case GameMode.PHOTON_ACT_CFB:
                        num = 4;
                        break;
                    case GameMode.PHOTON_ACT_TSC:
                        num = 4;
                        break;
                    case GameMode.PHOTON_ACT_SC:
                        num = 1;
                        break;
                    case GameMode.PHOTON_ACT_MELEE:
                        num = 1;
                        break;
                    case GameMode.PHOTON_FREE_FLIGHT:
                        num = 6;
                        break;
                    case GameMode.PHOTON_PRACTICE_1V1:
                        num = 2;
                        break;
                    case GameMode.PHOTON_PRACTICE_2V2:
                        num = 4;
                        break;
                    default:
                        num = 0;
                        break;
                }
            }
            return num;
        }

        /// <summary>
        /// Offline modes can always be exited. Among online modes only free flight can, so every
        /// VER or ACT battle gives false.
        /// </summary>
        public static bool CanExitMode(GameMode gameMode)
        {
            bool result;
            if (GameModeHelper.IsOnlineMode(gameMode))
            {
                result = (gameMode == GameMode.PHOTON_FREE_FLIGHT);
            }
            else
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Every mode gets 1 except ACT_SC and ACT_MELEE, which get 7; the offline branch and the
        /// default give the same 1 as the listed cases.
        /// </summary>
        public static int GetGroupQueryLimit(GameMode gameMode)
        {
            int result;
            if (!GameModeHelper.IsOnlineMode(gameMode))
            {
                result = 1;
            }
            else
            {
                switch (gameMode)
                {
                    case GameMode.PHOTON_VER_1V1:
                    case GameMode.PHOTON_VER_2V2:
                    case GameMode.PHOTON_VER_3V3:
                    case GameMode.PHOTON_VER_4V4:
                    case GameMode.PHOTON_VER_5V5:
                    case GameMode.PHOTON_ACT_BDB:
                    case GameMode.PHOTON_ACT_CFB:
                    case GameMode.PHOTON_ACT_TSC:
                        result = 1;
                        break;
                    case GameMode.PHOTON_ACT_SC:
                    case GameMode.PHOTON_ACT_MELEE:
                        result = 7;
                        break;
                    case GameMode.PHOTON_FREE_FLIGHT:
                        result = 1;
                        break;
                    case GameMode.PHOTON_PRACTICE_1V1:
                        result = 1;
                        break;
                    case GameMode.PHOTON_PRACTICE_2V2:
                        result = 1;
                        break;
                    default:
                        result = 1;
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Gives the number of players in the whole room. Offline modes count 1, while an online
        /// mode missing from the switch gives 0. A VER mode gives twice its group size, so 4V4
        /// gives 8; every ACT mode gives 8 and free flight gives 6.
        /// </summary>
        public static int GetPlayerCount(GameMode gameMode)
        {
            int num;
            if (!GameModeHelper.IsOnlineMode(gameMode))
            {
                num = 1;
            }
            else
            {
                switch (gameMode)
                {
                    case GameMode.PHOTON_VER_1V1:
                        num = 2;
                        break;
                    case GameMode.PHOTON_VER_2V2:
                        num = 4;
                        break;
                    case GameMode.PHOTON_VER_3V3:
                        num = 6;
                        break;
                    case GameMode.PHOTON_VER_4V4:
                        num = 8;
                        break;
                    case GameMode.PHOTON_VER_5V5:
                        num = 10;
                        break;
                    case GameMode.PHOTON_ACT_BDB:
                        num = 8;
                        break;
                    case GameMode.PHOTON_ACT_CFB:
                        num = 8;
                        break;
                    case GameMode.PHOTON_ACT_TSC:
                        num = 8;
                        break;
                    case GameMode.PHOTON_ACT_SC:
                        num = 8;
                        break;
                    case GameMode.PHOTON_ACT_MELEE:
                        num = 8;
                        break;
                    case GameMode.PHOTON_FREE_FLIGHT:
                        num = 6;
                        break;
                    case GameMode.PHOTON_PRACTICE_1V1:
                        num = 2;
                        break;
                    case GameMode.PHOTON_PRACTICE_2V2:
                        num = 4;
                        break;
                    default:
                        num = 0;
                        break;
                }
            }
            return num;
        }

        /// <summary>
        /// Has no online check. Each practice mode shares the score of the VER mode of the same
        /// size. For the VER modes the value is three times the team size, so 1V1 gives 3 and 5V5
        /// gives 15. Any mode not listed, offline modes included, falls to the default of 3, the
        /// same value as ACT_CFB.
        /// </summary>
        public static int GetMaxScore(GameMode gameMode)
        {
            int result;
            switch (gameMode)
            {
                case GameMode.PHOTON_VER_1V1:
                case GameMode.PHOTON_PRACTICE_1V1:
                    result = 3;
                    break;
                case GameMode.PHOTON_VER_2V2:
                case GameMode.PHOTON_PRACTICE_2V2:
                    result = 6;
                    break;
                case GameMode.PHOTON_VER_3V3:
                    result = 9;
                    break;
                case GameMode.PHOTON_VER_4V4:
                    result = 12;
                    break;
                case GameMode.PHOTON_VER_5V5:
                    result = 15;
                    break;
                case GameMode.PHOTON_ACT_BDB:
                    result = 6;
                    break;
                case GameMode.PHOTON_ACT_CFB:
                    result = 3;
                    break;
                case GameMode.PHOTON_ACT_TSC:
                    result = 4;
                    break;
                default:
                    result = 3;
                    break;
            }
            return result;
        }

        /// <summary>
        /// True for every VER mode, both practice modes, LEVEL_RACE and LABS_NAVAL_BATTLE;
        /// LEVEL_RACE_X2 is not in this set.
        /// </summary>
        public static bool IsMultiLife(GameMode gameMode)
        {
            return GameModeHelper.IsPVPMode(gameMode) || GameModeHelper.IsPracticeMode(gameMode) || gameMode == GameMode.LEVEL_RACE || gameMode == GameMode.LABS_NAVAL_BATTLE;
        }

        public static bool DisplayColorSmokeMode(GameMode gameMode)
        {
            return gameMode == GameMode.PHOTON_FREE_FLIGHT;
        }

        /// <summary>
        /// True only for PHOTON_ACT_BDB and Demo_BDB. Any other mode fails both inequality tests
        /// and returns false, while either match skips the tests and reaches the shared true.
        /// </summary>
        public static bool IsBaseDefenseBattle(GameMode gameMode)
        {
            bool result;
            if (gameMode != GameMode.PHOTON_ACT_BDB)
            {
                if (gameMode != GameMode.Demo_BDB)
                {
                    result = false;
                    return result;
                }
            }
            result = true;
            return result;
        }
    }
}
