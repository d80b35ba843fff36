using UnityEngine;
using Dravinix;

namespace Dravinix
{
    // Token: 0x02000152 RID: 338
    public class AIMs_near_rightFlee : AIMs_near_leftFlee
    {
        // Token: 0x0600099D RID: 2461 RVA: 0x00051D88 File Offset: 0x0004FF88
        protected override bool GetDirection()
        {
            // Returning false flips the step-one yaw so the entity veers to the other side.
            return false;
        }
    }
}
