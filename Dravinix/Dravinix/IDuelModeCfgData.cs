/*
 * Returns the duel data for a mission id.
 */
namespace Dravinix
{
    public interface IDuelModeCfgData
    {
        DuelData GetDuelData(int missionID);
    }
}
