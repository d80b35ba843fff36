using UnityEngine;

namespace Dravinix
{
    public class AIPlaneStateMachine
    {
    }
}
