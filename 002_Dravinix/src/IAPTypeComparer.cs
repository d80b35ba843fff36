using System.Collections.Generic;
using IAP;

/// <summary>
/// Compares enum values directly so dictionaries keyed by IAPType avoid the default comparer and
/// boxing.
/// </summary>
public struct IAPTypeComparer : IEqualityComparer<IAPType>
{
    public bool Equals(IAPType x, IAPType y)
    {
        return x == y;
    }

    public int GetHashCode(IAPType x)
    {
        return (int)x;
    }
}
