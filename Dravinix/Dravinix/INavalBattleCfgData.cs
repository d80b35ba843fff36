/*
 * ICfgData for naval battle missions: mission count and open state, ship and warship codes,
 * terrain per scene code or per mission and level, and bean objects keyed by mission, level and
 * task.
 */
namespace Dravinix
{
    public interface INavalBattleCfgData : ICfgData
    {
        //任务总个数
        int MissionCnt { get; }
        bool IsOpen(int missionID);
        int GetOpenMissionCnt();
        //获取 任务船型
        string GetShipShortCode(int missionID);
        string GetWarshipCode(string warhipCode);
        string GetWarshipPrefabName(string warhipCode);
        TerrainName GetTerrainName(string sceneCode);
        TerrainName GetTerrainName(int missionID, int level);
        NavalBattleBean GetNavalBattleBean(int missionID);
        NavalBattleLevelBean GetNavalBattleLevelBean(int missionID, int level);
        NavalBattleRewardBean GetNavalBattleRewardBean(int missionID, int level, int task);
    }
}
