using UnityEngine;

namespace Dravinix
{
    public class AIPlaneEntity : IAIPlaneEntity
    {
    }
}
