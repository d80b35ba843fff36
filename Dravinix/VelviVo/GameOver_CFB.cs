/*
 * Online game over page variant that adds nothing to GameOver_OnlineBase.
 */
namespace VelviVo
{
    public class GameOver_CFB : GameOver_OnlineBase
    {
        public GameOver_CFB()
        {
        }
    }
}
