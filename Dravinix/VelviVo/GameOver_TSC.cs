/*
 * Declares the TSC result screen, adding nothing to the online base.
 */
using UIBinding;
using Dravinix;

namespace VelviVo
{
    public class GameOver_TSC : GameOver_OnlineBase
    {
    }
}
