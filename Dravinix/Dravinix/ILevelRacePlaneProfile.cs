using System;

namespace Dravinix
{
    /// <summary>
    /// Plane slots for each level race type.
    /// </summary>
    public interface ILevelRacePlaneProfile
    {
        /// <summary>
        /// 加载存档
        /// </summary>
        void LoadProfile();

        /// <summary>
        /// 选择飞机
        /// </summary>
        void ChoosePlane(Int32 plane, LevelRaceType raceType, Int32 slotIdx);

        /// <summary>
        /// 移除已安排飞机
        /// </summary>
        void RemovePlane(LevelRaceType raceType, Int32 slotIdx);

        /// <summary>
        /// 当前槽安排的飞机
        /// </summary>
        Int32 GetChoosePlane(LevelRaceType raceType, Int32 slotIdx = 0);

        /// <summary>
        /// 该飞机是否已经安排了
        /// </summary>
        Boolean IsChoosedPlane(LevelRaceType raceType, Int32 plane);

        /// <summary>
        /// 飞机是否选择
        /// </summary>
        Boolean IsPlaneMatch(GameMode levelRaceMode, LevelRaceType raceType);

        /// <summary>
        /// 飞机是否已在槽里
        /// </summary>
        Boolean CanChoosePlane(LevelRaceType raceType, Int32 planeId);
        /// <summary>
        /// 获取槽位
        /// </summary>
        Int32 GetChoosePlaneSlotIdx(LevelRaceType raceType, Int32 planeId);
    }
}
