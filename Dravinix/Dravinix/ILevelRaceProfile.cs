using System;

namespace Dravinix
{
    /// <summary>
    /// Level race progress, loaded from JSON text.
    /// </summary>
    public interface ILevelRaceProfile
    {
        /// <summary>
        /// 加载存档
        /// </summary>
        void LoadProfile(String jsonContent);

        /// <summary>
        /// 设置当前关卡
        /// </summary>
        void SetCurLevel(LevelRaceType raceType, Int32 level);

        /// <summary>
        /// 通关当前关卡
        /// </summary>
        void CompletedLevelRace(LevelRaceType raceType);

        /// <summary>
        /// 获取当前关卡
        /// </summary>
        Int32 GetCurLevel(LevelRaceType raceType);

        /// <summary>
        /// 获取下一关
        /// </summary>
        Int32 GetNextLevel(LevelRaceType raceType);

        /// <summary>
        /// 计算关卡进度
        /// </summary>
        Single CalcProgress();

        /// <summary>
        /// 是否已经全部通关
        /// </summary>
        Boolean IsFullPassed(LevelRaceType raceType);

        /// <summary>
        /// 是否是敬请期待
        /// </summary>
        Boolean IsComingSoon(LevelRaceType raceType);

        /// <summary>
        /// 计算开启的时间偏移量
        /// </summary>
        Boolean CalcOpenTimeOffset(out Int32 _restTime);
    }
}
