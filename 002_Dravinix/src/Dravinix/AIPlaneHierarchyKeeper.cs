using UnityEngine;

namespace Dravinix
{
    public class AIPlaneHierarchyKeeper : PlaneHierarchyKeeper
    {
    }
}
