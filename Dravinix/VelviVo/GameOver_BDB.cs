/*
 * Declares a game-over class that adds nothing to GameOver_OnlineBase.
 */
using Photon;
using UIBinding;
using UnityEngine;

namespace VelviVo
{
    public class GameOver_BDB : GameOver_OnlineBase
    {
    }
}
