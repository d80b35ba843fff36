/*
 * Tracks which plane fills each numbered slot for a given mission and PlaneCategory, along with a
 * separate wingman slot set. LoadProfile takes no arguments, unlike most profiles here.
 */
namespace Dravinix
{
    public interface INavalBattlePlaneProfile
    {

        void LoadProfile();
        int WingmanPlaneCnt { get; }
        int GetChoosePlane(int slotIdx, int missionID, PlaneCategory planeCategory);

        void ChoosePlane(int plane, int slotIdx, int missionID, PlaneCategory planeCategory);
        int GetChoosePlaneSlotIdx(int planeId, int missionID, PlaneCategory planeCategory);
        bool CanChoosePlane(int planeId, int missionID, PlaneCategory planeCategory);
        bool IsChoosedPlane(int planeId, int missionID, PlaneCategory planeCategory);
        bool IsEnoughPlaneCnt(int missionID, PlaneCategory planeCategory);
        int GetChoosedPlaneCnt(int missionID, PlaneCategory planeCategory);

        /// <summary>
        /// The wingman reads and writes drop missionID and category, yet CanWingmanChoosePlane
        /// still takes both.
        /// </summary>
        void ClearWingmanPlane();
        int GetWingmanChoosedPlane(int slotIdx);
        bool IsWingmanChoosedPlane(int plane);
        bool CanWingmanChoosePlane(int planeId, int missionID, PlaneCategory planeCategory);
        void WingmanChoosePlane(int plane, int slotIdx);
        int GetWingmanChoosePlaneSlotIdx(int planeId);
    }
}
