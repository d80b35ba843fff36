using System.Collections.Generic;

/// <summary>
/// Compares plane categories as numbers, so dictionaries keyed by them do not box.
/// </summary>
public class PlaneCategoryComparer : IEqualityComparer<PlaneCategory>
{
    public bool Equals(PlaneCategory x, PlaneCategory y)
    {
        return x == y;
    }

    public int GetHashCode(PlaneCategory obj)
    {
        return (int)obj;
    }
}
