/*
 * Returns the league match and downgrade config lists.
 */
using System.Collections.Generic;

namespace Dravinix
{
    public interface ILeagueMatchCfgData : ICfgData
    {
        List<LeagueMatchCfg> GetList();
        List<DowngradeCfg> GetDownGradeList();
    }
}
