/*
 * Lets enum-keyed dictionaries such as AIPlaneEntity.BlockStates compare state types with == and
 * hash them by their integer value.
 */
using System.Collections.Generic;

namespace Dravinix
{
    /// <summary>
    /// Compares state types without boxing them.
    /// </summary>
    public struct AIPlaneStateTypeComparer : IEqualityComparer<AIPlaneStateType>
    {
        public bool Equals(AIPlaneStateType x, AIPlaneStateType y)
        {
            return x == y;
        }

        public int GetHashCode(AIPlaneStateType obj)
        {
            // Equal values always cast to the same int, so hashing agrees with Equals.
            return (int)obj;
        }
    }
}
