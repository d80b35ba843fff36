/*
 * An IJsonProfile of item amounts by string resource id. It reads, checks, adds and subtracts
 * counts, lists all held RepositoryRes, and sells or uses items.
 */
using System.Collections.Generic;

namespace Dravinix
{
    public interface IRepositoryProfile : IJsonProfile
    {
        int GetAmount(string resId);
        bool IsEnough(string resId, int amount);
        void AddAmount(string resId, int amount);
        void SubAmount(string resId, int amount);

        List<RepositoryRes> GetAllRes();

        // 出售
        void SellRepositoryRes(string resId, int amount);

        // 使用物品
        void UseRepositoryRes(string resId, int amount);

        bool IsRepositoryEmpty();

        // 自动出售过期物品
        void TryAutoSellOutdateExpiredDB();
    }
}
