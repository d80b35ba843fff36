/*
 * Coat config looked up by coat id, by coat type or by plane, including each plane's default coat
 * and suit coats.
 */
using System.Collections.Generic;

namespace Dravinix
{
    public interface ICoatCfgData : ICfgData
    {
        CoatEtcInfo GetCoatEtcInfo(int coatId);
        int GetDefaultCoat(int planeId);
        List<CoatEtcInfo> GetSuitCoatList(int planeId);
        List<CoatEtcInfo> GetCoatEtcInfoByType(int coatType);
        bool IsSuitCoat(int planeId, int coatId);
    }
}
