/*
 * Text lookups keyed by mission id, mission level and task index, returning either one subtask
 * string or a list of drama lines.
 */
using System.Collections.Generic;

namespace Dravinix
{
    public interface INavalBattleDramaTxtCfgData : ICfgData
    {
        string GetSubtaskTxt(int missionID, int missionLev, int taskIdx);
        List<string> GetDramaTxt(int missionID, int missionLev, int taskIdx);
    }
}
