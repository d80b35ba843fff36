/*
 * ICfgData over PlaneEtcInfo entries keyed by int plane id. It covers validity, PlaneCategory,
 * unlock and advance-buy checks, and several list builders filtered by category or driven by
 * explicit id lists.
 */
using System.Collections.Generic;

namespace Dravinix
{
    public interface IPlaneEtcInfoCfgData : ICfgData
    {
        int GetBasicPlane();
        PlaneEtcInfo GetPlaneEtcInfo(int planeId);
        bool IsPushPlane(int planeId);

        //飞机编号是否合理
        bool IsValidPlane(int planeId);
        //按照定义消耗类别划分战斗飞机
        PlaneCategory GetPlaneCategory(int planeId);
       //判断前任是否存在，否则返回-1
        int FindPreSameUnlockTypePlane(int planeId);
        //CanAdvanceBuy返回true表示即可以提前购买
        bool CanAdvanceBuy(int _planeName);
        //判断某战斗飞机已经解锁，可以使用或者购买currentAvailablePlane
        bool IsPlaneUnlocked(int planeId);
        //返回是否可以提前购买，以及如果可以提前购买 返回解锁所需的物品
        void GetPurchaseInfo(int planeId, ref int flag, ref ResCost cost);
        //解锁的飞机列表包含 Owner和当前可用飞机currentAvailablePlane
        List<int> GetCurrentUnlockedAndOwnedPlane();
        List<int> GetPlaneList(PlaneCategory _category);
        List<int> GetPlaneList();
        //SortPlanes
        List<PlaneEtcInfo> GetPlaneEtcInfoList(PlaneCategory _category);
        //Get Planes Average score between high and low
        List<PlaneEtcInfo> GetPlaneEtcInfoList(PlaneCategory _lowCat, PlaneCategory _highCat, int _num);
        /// <summary>
        /// This overload takes plane ids with a parallel list of floats and a count _num, unlike
        /// the category-based overloads above.
        /// </summary>
        List<PlaneEtcInfo> GetPlaneEtcInfoList(List<int> planeIDList, List<float> probList, int _num);

        //ShowAll Planes
        List<PlaneEtcInfo> GetAllPlaneEtcInfo();
    }
}
