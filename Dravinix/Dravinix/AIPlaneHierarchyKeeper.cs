using UnityEngine;

namespace Dravinix
{
    /// <summary>
    /// Keeper of an AI plane; Control is the AI that flies it.
    /// </summary>
    public class AIPlaneHierarchyKeeper : PlaneHierarchyKeeper
    {
        public AIControl Control;

        protected override void OnValidate()
        {
            base.OnValidate();
            if (Control == null)
            {
                Control = GetComponent<AIControl>();
            }
        }
    }
}
