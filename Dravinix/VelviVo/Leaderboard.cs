/*
 * Plain data holder for one player's leaderboard entry, with no behavior of its own.
 */
using UIBinding;
using UnityEngine;

namespace VelviVo
{
    public class Leaderboard
    {
        public int id;
        public string userAlias;
        public string userAvatar;
        public int rank;
        public int medal;
        public int exp;
    }
}
