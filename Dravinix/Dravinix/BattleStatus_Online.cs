/*
 * Battle report for online matches, filled from a server response rather than built during play;
 * it carries camp, medal, score, event and honor data.
 */
using System;
using System.Collections.Generic;

namespace Dravinix
{
    public class BattleStatus_Online : BattleStatus
    {
        public Camp camp;       //玩家阵营
        public int medal;       //获得勋章

        public int seed;        //对局种子
        public int score_blue;  //比分
        public int score_red;   //比分
        public float fightScore;
        public int fightRank;
        public float avgMedal_blue;
        public float avgMedal_red;

        public List<object> events;

        public int playEntry;
        public GameResult gameResult;
        public int reputation;
        public Dictionary<string, object> teamHonor;

        public bool legalFinishGame = false;

        public override int GetKillNpcCount()
        {
            // Neither kill count is available on this report, so callers must check the report
            // type before calling either method or they get a NotSupportedException.
            throw new NotSupportedException();
        }

        public override int GetPlayerKilledCount()
        {
            throw new NotSupportedException();
        }

        public override string ToString()
        {
            return DataUtil.ToString(this);
        }
    }
}
