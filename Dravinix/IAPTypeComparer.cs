using System.Collections.Generic;

/// <summary>
/// Compares IAP types as numbers, so dictionaries keyed by them do not box.
/// </summary>
public class IAPTypeComparer : IEqualityComparer<IAP.IAPType>
{
    public bool Equals(IAP.IAPType x, IAP.IAPType y)
    {
        return x == y;
    }

    public int GetHashCode(IAP.IAPType obj)
    {
        return (int)obj;
    }
}
