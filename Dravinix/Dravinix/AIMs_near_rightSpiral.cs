/*
 * Overrides nothing in AIMs_near_leftSpiral, so it runs the same two timed steps and steering.
 */
using UnityEngine;
using Dravinix;

namespace Dravinix
{
    public class AIMs_near_rightSpiral : AIMs_near_leftSpiral
    {
    }
}
