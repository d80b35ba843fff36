/*
 * VipCfgInfo by id or in full, an id check, and a list of VipExtraCfgInfo.
 */
using System.Collections.Generic;

namespace Dravinix
{
	public interface IVipCfgData : ICfgData
	{
        VipCfgInfo GetVipCfgInfo(int id);
        List<VipCfgInfo> GetAll();
        bool ValidateId(int id);

        List<VipExtraCfgInfo> VipExtraData();
    }
}
