/*
 * Career config keyed by game mode and mission id. It holds display items, tasks, the stars each
 * stage needs, and the maximum star total.
 */
using System;
using System.Collections.Generic;

namespace Dravinix
{
    public interface ICareerCfgData : ICfgData
    {
        List<CareerDisplayItem> DisplayItemList { get; }
        List<CareerTask> TaskList { get; }

        /// <summary>
        /// 获取生涯关卡显示项
        /// </summary>
        CareerDisplayItem GetDisplayItem(GameMode mode, Int32 missionID);
        /// <summary>
        /// 获取生涯关卡任务
        /// </summary>
        CareerTask GetCareerTask(GameMode mode, Int32 missionID);
        /// <summary>
        /// 获取某关所需星数
        /// </summary>
        Int32 GetStageNeedStar(Int32 stageID);
        /// <summary>
        /// 获取某个Stage下的若干个任务
        /// </summary>
        List<CareerTask> GetTaskListInStage(Int32 stageID);
        /// <summary>
        /// Returns one total for the whole career, unlike the per-stage GetStageNeedStar.
        /// </summary>
        Int32 GetMaxStarWholeCareer();
        /// <summary>
        /// 获取某任务的主要子任务类型
        /// </summary>
        CareerSubtaskType GetMajorSubtaskType(GameMode mode, Int32 missionID);
        /// <summary>
        /// Maps a mission id to its stage id, which is the key GetStageNeedStar and
        /// GetTaskListInStage take.
        /// </summary>
        Int32 GetStage(Int32 missionId);
    }
}
