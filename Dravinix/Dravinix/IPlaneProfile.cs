/*
 * An IJsonProfile over the planes the player owns. It holds the OwnerPlanes list and settable
 * slots for the current, last-got, three main, three practice, exercise and free-fly planes. It
 * also gives readiness checks for modes and per-plane state and checked marks.
 */
using System.Collections.Generic;

namespace Dravinix
{
    public interface IPlaneProfile : IJsonProfile
    {     
        List<int> OwnerPlanes { get; }
        //默认飞机
        int CurrentPlane { get; set; }
        int LastGotPlane { get; set; }
        //currentPlane 和 lastgotplane 一样, 都是已经拥有的飞机
        int Plane1 { get; set; }
        int Plane2 { get; set; }
        int Plane3 { get; set; }

        int PracticePlane1 { get; set; }
        int PracticePlane2 { get; set; }
        int PracticePlane3 { get; set; }
        int ExercisePlane { get; set; }

        int FreeFlyPlane {get;set;}

        bool HasPlane();
        //已经拥有的飞机
        bool ContainsPlane(int planeId);
        //某类别已拥有的飞机数量
        int GetOwnedPlaneCount(PlaneCategory planeCategory);
        //是否选中
        bool IsSelectedPlane(int planeId);
        //清除选中失效的飞机
        void TrimInvalidSelected();
        //判断是否可进入1v1
        bool ReadyForVersusMode();
        //判断是否可进入活动
        bool ReadyForActMode();
        int GetLastOwnPlanes();
        
        /// <summary>
        /// PlaneState has no member at 0, so an unset result would carry no named state.
        /// </summary>
        PlaneState GetPlaneState(int planeId);
        void PurchaseNormalPlane(int planeId);
        void SetOwnPlaneChecked(int planeId);
        bool IfOwnPlaneChecked(int planeId);
    }
}
