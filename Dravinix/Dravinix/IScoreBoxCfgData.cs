/*
 * ICfgData returning one ScoreBoxCfgDetail per int id.
 */
namespace Dravinix
{
    public interface IScoreBoxCfgData : ICfgData
    {
        ScoreBoxCfgDetail GetScoreBoxCfgDetail(int id);
    }
}
