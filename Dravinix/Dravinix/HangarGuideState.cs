/*
 * Hangar guide steps, split into stages by value band: Sa steps 1–11, Sb steps 51–57 and Sc steps
 * 101–109, with None at 0. The stage of a step can be found from its value range.
 */
namespace Dravinix
{
    public enum HangarGuideState
    {
        None = 0,
        /// <summary>
        /// None holds 0, so Sa00 takes 1 and every Sa value is one more than the number in its
        /// name.
        /// </summary>
        Sa00_InitGuideStage1 = 1,
        Sa01_DialogGetGoldAndDiamond = 2,
        Sa02_WaitEnterPurchasePlanePage = 3,
        Sa03_WaitPurchasePlane = 4,
        Sa04_WaitPurchasePlaneComplete = 5,
        Sa05_DialogChangeName = 6,
        Sa06_WaitChangeName = 7,
        Sa07_DialogToFight = 8,
        Sa08_WaitTapFlyBtn = 9,
        Sa09_WaitTapSingleBtn = 10,
        Sa10_WaitTapSurvivalBtn = 11,
        /// <summary>
        /// Sb starts at Sb01 = 51 and Sc at Sc01 = 101, so in these stages the value is the number
        /// in the name plus 50 or 100.
        /// </summary>
        Sb01_InitGuideStage2 = 51,
        Sb02_DialogPurchaseMissile = 52,
        Sb03_WaitEnterMissilePage = 53,
        Sb04_WaitPurchaseMissile = 54,
        Sb05_WaitConfirmPurchaseMissile = 55,
        Sb06_DialogPurchaseComplete1 = 56,
        Sb07_DialogPurchaseComplete2 = 57,
        Sc01_InitGuideStage3 = 101,
        Sc02_DialogUnlock = 102,
        Sc03_WaitEnterEquipPage = 103,
        Sc04_WaitGetReward = 104,
        Sc05_DialogIntro = 105,
        Sc06_WaitTapCreate = 106,
        Sc07_WaitConfirmCreate = 107,
        Sc08_DialogCongratulate = 108,
        Sc09_DialogGetCrystal = 109,
    }
}
