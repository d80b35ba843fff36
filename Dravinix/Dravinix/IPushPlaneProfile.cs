/*
 * Loaded from a plain string rather than through IJsonProfile. It lists current and past pushed
 * plane ids, gives a per-plane int status, and offers refresh and purchase actions plus a double
 * time to the next refresh.
 */
using System.Collections.Generic;

namespace Dravinix
{
    public interface IPushPlaneProfile 
    {
        void LoadProfile(string content);
        List<int> GetCurrentPushPlanes();
        // 刷新推送飞机
        void RefreshPushPlane();
        // 推送飞机被购买等情况
        int GetPlanePushStatus(int planeId);

        void PurchasePushPlane(int planeId);

        // 得到距离下次刷新的时间
        double TimeToNextRefresh();

        bool HasNewPushPlane();

        void CheckNewPushPlane();

        //历史推送情况
        List<int> GetEverPushPlanes();
    }
}
