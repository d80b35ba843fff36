/*
 * An IJsonProfile with an int Score, ScoreBoxRecordDetail entries by box id, a refresh countdown
 * and reward claiming.
 */
using System.Collections.Generic;

namespace Dravinix
{
    public interface IScoreBoxProfile : IJsonProfile
    {
        int Score { get; }
        List<ScoreBoxRecordDetail> GetAllScoreBox();
        ScoreBoxRecordDetail GetScoreBoxWithId(int boxId);
        double TimeToNextRefresh();
        void ReceiveScoreBoxReward(int boxId);
    }
}
