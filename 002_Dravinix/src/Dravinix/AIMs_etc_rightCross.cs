using UnityEngine;
using Dravinix;

namespace Dravinix
{
    // Token: 0x0200013E RID: 318
    public class AIMs_etc_rightCross : AIMs_etc_leftCross
    {
        // Token: 0x0600094D RID: 2381 RVA: 0x00050000 File Offset: 0x0004E200
        public override void AIEnter(AIEntity entity)
        {
            // Runs the left-cross setup first, then flips the side flag so only the direction
            // differs.
            base.AIEnter(entity);
            this.leftSide = false;
        }
    }
}
