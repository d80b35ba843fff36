/*
 * GetArea turns a medal value into an area. The other getters take that area and return ints for
 * 1v1, 2v2 and 4v4 kill gold and exp.
 */
namespace Dravinix
{
    public interface IMedalEtcCfgData
    {
        int MaxArea { get; }
        int GetArea(int medal);
        int GetMinMedal(int area);
        int Get1v1KillGold(int area);
        int Get2v2KillGold(int area);
        int Get4v4KillGold(int area);
        int Get1v1KillExp(int area);
        int Get2v2KillExp(int area);
        int Get4v4KillExp(int area);
    }
}
