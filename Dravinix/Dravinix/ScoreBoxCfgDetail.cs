/*
 * Pairs a score with a reward string for a score box.
 */
namespace Dravinix
{
    public class ScoreBoxCfgDetail
    {
        public int score;
        public string reward;
    }
}
