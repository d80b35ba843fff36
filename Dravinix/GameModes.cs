/// <summary>
/// NULL is 11, and adding a mode before it shifts that value; default is SURVIVAL. ARCADE and
/// NORMAL_MODE, still read by older screens, come after it.
/// </summary>
public enum GameModes
{
    SURVIVAL,
    BOSS,
    DUEL,
    CANNON_ONLY,
    SCUFFLE,
    PHOTON_VER_1V1,
    PHOTON_VER_2V2,
    LEVEL_RACE,
    LEVEL_RACE_X2,
    LABS_NAVAL_BATTLE,
    TUTORIAL,
    NULL,
    ARCADE,
    NORMAL_MODE
}
