/*
 * League match title and reward values, plus a downgrade rule with two source bounds and a target.
 */
namespace Dravinix
{
    public class LeagueMatchCfg
    {
        public string title;
        public int personRwd;
        public int leagueMatchRwd;
    }

    public class DowngradeCfg
    {
        public int fromDown;
        public int fromTop;
        public int to;
    }
}
