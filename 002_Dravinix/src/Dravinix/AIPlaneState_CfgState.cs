using UnityEngine;

namespace Dravinix
{
    public abstract class AIPlaneState_CfgState : IAIPlaneState
    {
    }
}
