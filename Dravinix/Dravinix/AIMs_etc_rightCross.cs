/*
 * Keeps all the left-cross movement behaviour but flips it to the right side once base entry has
 * run.
 */
using UnityEngine;
using Dravinix;

namespace Dravinix
{
    public class AIMs_etc_rightCross : AIMs_etc_leftCross
    {
        public override void AIEnter(AIEntity entity)
        {
            base.AIEnter(entity);
            this.leftSide = false;
        }
    }
}
