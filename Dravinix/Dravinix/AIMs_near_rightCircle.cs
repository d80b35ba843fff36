/*
 * Same circling behaviour as the left version, but the waypoints step in the opposite direction.
 */
using UnityEngine;
using Dravinix;

namespace Dravinix
{
    public class AIMs_near_rightCircle : AIMs_near_leftCircle
    {
        protected override bool GetDirection()
        {
            return false;
        }
    }
}
