/*
 * Lets the move-state dictionary compare and hash enum keys directly by integer value.
 */
using System.Collections.Generic;

public struct AIMoveStateTypeComparer : IEqualityComparer<AIMoveStateType>
{
    public bool Equals(AIMoveStateType x, AIMoveStateType y)
    {
        return x == y;
    }

    public int GetHashCode(AIMoveStateType x)
    {
        return (int)x;
    }
}
