/*
 * Plain config records for the golden helmet feature: score levels with platinum and golden
 * rewards, tickets with a price, level gain and scale, and numbered seasons bounded by start and
 * close timestamps.
 */
using Dravinix;

namespace Dravinix
{
    //黄金头盔的积分奖励配置
    public class GoldenHelmetRwdCfgItem
    {
        //获奖积分
        public int score;

        //铂金奖品
        public string platinumRwd;

        //黄金奖品
        public string goldenRwd;

        public override string ToString()
        {
            return string.Format("[GoldenHelmetRwdCfgItem: score={0}, platinumRwd={1}, goldenRwd={2}]", this.score, this.platinumRwd, this.goldenRwd);
        }
    }

    public class GoldenHelmetCfgTicket
    {
        public int id;
        public int price;
        public int addLevel;
        public float scale;
    }

    public class GoldenHelmetSeason
    {
        public int id;
        public int number;
        public double startTimestamp;
        public double closeTimestamp;
    }
}
