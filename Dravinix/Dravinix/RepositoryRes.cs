/*
 * Plain data record for one resource in a player's repository.
 */
using System;

namespace Dravinix
{
    /// <summary>
    /// 玩家仓库中资源的信息
    /// </summary>
    public class RepositoryRes
    {
        public string id;
        public int amount;
        public int order;
        public int usage;
        public int sellPrice;
        public int effectId;
        public float effectValue;
        public int effectDuration;
        public DateTime expiryDate;
        /// <summary>
        /// A separate flag is needed because a DateTime field cannot hold null.
        /// </summary>
        public bool hasExpiry;
    }
}
