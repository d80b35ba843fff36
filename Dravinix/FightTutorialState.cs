/// <summary>
/// Fight tutorial steps valued 0 to 16, each value matching its two-digit prefix, so the number
/// gives the step order and s00_Init is the default.
/// </summary>
public enum FightTutorialState
{
    s00_Init = 0,
    s01_DialogWelcome = 1,

    s02_Calibrate = 2,
    s03_DialogCompleteCalibrate = 3,

    s04_LeftTilt = 4,
    s05_RightTilt = 5,
    s06_DialogCompleteTilt = 6,

    s07_FireMissile = 7,
    s08_FireCannon = 8,

    s09_DialogRoll = 9,
    s10_LeftRoll = 10,
    s11_RightRoll = 11,
    s12_DialogCompleteRoll = 12,

    s13_DialogFindEnemy = 13,
    s14_DialogDestroyEnemy = 14,
    s15_DialogCompleteDestroyEnemy = 15,
    s16_DialogCompleteFight = 16
}
