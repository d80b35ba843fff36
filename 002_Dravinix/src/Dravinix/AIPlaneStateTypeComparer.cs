using System.Collections.Generic;

namespace Dravinix
{
    public struct AIPlaneStateTypeComparer : IEqualityComparer<AIPlaneStateType>
    {
    }
}
