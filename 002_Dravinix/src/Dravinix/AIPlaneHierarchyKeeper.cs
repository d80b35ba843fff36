using UnityEngine;

namespace Dravinix
{
    public class AIPlaneHierarchyKeeper : PlaneHierarchyKeeper
    {
        // The AI that flies this plane.
        public AIControl Control
        {
            get { return GetComponent<AIControl>(); }
        }
    }
}
