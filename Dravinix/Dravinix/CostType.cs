/*
 * Kinds of currency or material a cost can be charged in, with none (0) as the default.
 * ILevelRaceX2CfgData.CalcBonus fills arrays of these.
 */
namespace Dravinix
{
    public enum CostType
    {
        none = 0,
        gold = 1,
        diamond = 2,
        powerFragment = 3,
        powerShard = 4,
        powerCrystal = 5,
        darkCrystal = 6,
        coinL = 7,
        keyC = 8,
        coinF = 9,
    }
}
