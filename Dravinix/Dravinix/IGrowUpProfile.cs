/*
 * JSON-backed status of each grow-up level point, and receipt of its reward.
 */
using System;

namespace Dravinix
{
    /// <summary>
    /// 成长基金管理
    /// </summary>
    public interface IGrowUpProfile : IJsonProfile
    {
        GrowUpPointStatus GetGrowUpPointStatus(Int32 level);

        void ReceiveGrowUpPointReward(Int32 level);
    }
}
