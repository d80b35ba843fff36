/*
 * ICfgData of RepositoryCfgRes entries keyed by string id, with a validity check and a per-id int
 * maximum.
 */
using System.Collections.Generic;

namespace Dravinix
{
    public interface IRepositoryCfgData : ICfgData
    {
        RepositoryCfgRes GetRepoCfgRes(string id);
        bool IsValidRes(string id);
        Dictionary<string, RepositoryCfgRes> GetAllRepoCfgRes();
        int GetRepoMax(string id);
    }
}
