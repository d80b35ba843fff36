/*
 * Adds no members to AIMoveStateGen, so this move state behaves exactly as its base class.
 */
using UnityEngine;
using Dravinix;

namespace Dravinix
{
    public class AIMs_far : AIMoveStateGen
    {
    }
}
