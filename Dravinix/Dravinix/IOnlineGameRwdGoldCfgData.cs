/*
 * The same area-and-name int lookup as IOnlineGameRwdExpCfgData.
 */
using UnityEngine;

namespace Dravinix
{
    public interface IOnlineGameRwdGoldCfgData
    {
        int GetParamValue(int area, string paramName);
    }
}
