/// <summary>
/// Kinds of progress that can unlock an achievement, numbered explicitly from 1 to 20, so no member
/// is 0 and default(AchievementUnlockType) names none of them.
/// </summary>
public enum AchievementUnlockType
{
    Start = 1, //1
    Career = 2, //2
    BossKill = 3, //3
    PVP1Kill = 4, //4
    PVP2Kill = 5, //5
    PVPWinCount = 6, //6
    VSPoint = 7, //7
    CritCount = 8, //8
    TotleFlyTime = 9, //9
    Exp = 10, //10
    Tech = 11, //11
    A = 12, //12
    S = 13, //13
    SurvivalMaxWave = 14, //14
    X = 15, //15
    SurvivalKill = 16, //16
    Engine = 17,
    Airfoil = 18,
    Armor = 19,
    Mission = 20
}
