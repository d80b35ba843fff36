/*
 * Adds nothing to AIMoveStateGen; the near circle, flee and spiral states derive from this class.
 */
using UnityEngine;
using Dravinix;

namespace Dravinix
{
    public class AIMs_near : AIMoveStateGen
    {
    }
}
