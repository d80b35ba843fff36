using System.Collections.Generic;

public class PlaneCategoryComparer : IEqualityComparer<PlaneCategory>
{
}
