/// <summary>
/// Hangar guide steps in three stages based at 1, 51 and 101, with None as 0. Values do not follow
/// name order in the first two stages: Sa04 is 8, Sa08 is 7 and Sb06 is 58, so sorting by value
/// differs from sorting by prefix.
/// </summary>
public enum HangarGuideState
{
    None = 0,

    Sa00_InitGuideStage1 = 1,
    Sa01_DialogGetGoldAndDiamond = 2,
    Sa02_WaitEnterPurchasePlanePage = 3,
    Sa03_WaitPurchasePlane = 4,
    Sa04_WaitPurchasePlaneComplete = 8,
    Sa05_DialogToFight = 5,
    Sa06_WaitTapFlyBtn = 6,
    Sa07_WaitTapSingleBtn = 9,
    Sa08_WaitTapSurvivalBtn = 7,

    Sb01_InitGuideStage2 = 51,
    Sb02_WaitChangeName = 52,
    Sb03_DialogPurchaseMissile = 53,
    Sb04_WaitEnterMissilePage = 54,
    Sb05_WaitPurchaseMissile = 55,
    Sb06_WaitConfirmPurchaseMissile = 58,
    Sb07_DialogPurchaseComplete1 = 56,
    Sb08_DialogPurchaseComplete2 = 57,

    Sc01_InitGuideStage3 = 101,
    Sc02_DialogUnlock = 102,
    Sc03_DialogIntro = 103,
    Sc04_WaitEnterEquipPage = 104,
    Sc05_WaitGetReward = 105,
    Sc06_WaitTapCreate = 106,
    Sc07_WaitConfirmCreate = 107,
    Sc08_DialogCongratulate = 108
}
