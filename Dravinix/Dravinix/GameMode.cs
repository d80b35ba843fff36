/*
 * Game modes grouped by value band: 0–9 for the base modes, 100–111 and 199 for the PHOTON modes,
 * 200 for NULL, and 201–205 for the Demo modes.
 */
namespace Dravinix
{
    public enum GameMode
    {
        SURVIVAL = 0,
        BOSS = 1,
        DUEL = 2,
        CANNON_ONLY = 3,
        SCUFFLE = 4,
        LEVEL_RACE = 5,
        LEVEL_RACE_X2 = 6,
        LABS_NAVAL_BATTLE = 7,
        TUTORIAL = 8,
        PHOTON_VER_QuickMatch = 9,
        PHOTON_VER_1V1 = 100,
        PHOTON_VER_2V2 = 101,
        PHOTON_VER_3V3 = 102,
        PHOTON_VER_4V4 = 103,
        PHOTON_VER_5V5 = 104,
        PHOTON_ACT_BDB = 105,
        PHOTON_ACT_CFB = 106,
        PHOTON_ACT_TSC = 107,
        PHOTON_ACT_SC = 108,
        PHOTON_ACT_MELEE = 109,
        PHOTON_FREE_FLIGHT = 110,
        PHOTON_PRACTICE_1V1 = 111,
        /// <summary>
        /// This value is 199, not 112, so 112–198 are unused.
        /// </summary>
        PHOTON_PRACTICE_2V2 = 199,
        NULL = 200,
        /// <summary>
        /// Invalid aliases NULL, so both equal 200 and a switch cannot list both as separate cases.
        /// </summary>
        Invalid = NULL,
        Demo_AI_CFB = 201,
        Demo_AI_Melee4v4 = 202,
        Demo_BDB = 203,
        Demo_AI = 204,
        Demo_Camera = 205,
    }
}
