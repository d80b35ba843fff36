/*
 * Returns an int parameter for an area and a parameter name string.
 */
using UnityEngine;

namespace Dravinix
{
    public interface IOnlineGameRwdExpCfgData
    {
        int GetParamValue(int area, string paramName);
    }
}
