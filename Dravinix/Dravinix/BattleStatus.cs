/*
 * Abstract base for battle reports: holds the game mode and plane IDs, and declares the NPC-kill
 * and player-kill counts.
 */
using System.Collections.Generic;

namespace Dravinix
{
    //战报基类
    public abstract class BattleStatus
    {
        public GameMode gameMode;
        public List<int> planes = new List<int>();

        public abstract int GetKillNpcCount();
        public abstract int GetPlayerKilledCount();
    }
}
