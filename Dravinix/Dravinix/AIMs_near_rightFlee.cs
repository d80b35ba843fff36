/*
 * Same flee as the left version, with the random yaw offset applied the other way.
 */
using UnityEngine;
using Dravinix;

namespace Dravinix
{
    public class AIMs_near_rightFlee : AIMs_near_leftFlee
    {
        protected override bool GetDirection()
        {
            return false;
        }
    }
}
