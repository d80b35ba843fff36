/*
 * An IJsonProfile with an int RandomSeed and an AI difficulty per GameMode and LevelRaceType.
 */
namespace Dravinix
{
    public interface IWeekInfoProfile : IJsonProfile
    {
        int RandomSeed { get; }
        LevelRaceDiff GetAiDifficult(GameMode levelRaceMode,LevelRaceType _raceType);
        //查看这周信息
        void CheckoutThisWeek();
    }
}
