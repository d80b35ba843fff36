/*
 * ICfgData returning a NavalBattleUnitCoord for a string id.
 */
namespace Dravinix
{
    public interface INavalBattleUnitCoordCfgData : ICfgData
    {
        NavalBattleUnitCoord GetCoord(string id);
    }
}
