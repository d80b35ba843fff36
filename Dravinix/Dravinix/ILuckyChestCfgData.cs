/*
 * ICfgData lookups for LuckyChestCfgItem entries by int id, plus per-chest lists of plane ids and
 * string reward ids.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Dravinix
{
    public interface ILuckyChestCfgData : ICfgData
    {
        LuckyChestCfgItem GetCfgItem(int id);
        Dictionary<int, LuckyChestCfgItem> GetAllCfgItems();
        List<int> GetCoreRewardPlaneList(int chestId);
        List<int> GetAllRewardPlaneList(int chestId);
        List<string> GetAllRewardOtherList(int chestId);
    }
}
