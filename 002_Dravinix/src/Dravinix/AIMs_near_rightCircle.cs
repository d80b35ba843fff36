using UnityEngine;
using Dravinix;

namespace Dravinix
{
    // Token: 0x02000150 RID: 336
    public class AIMs_near_rightCircle : AIMs_near_leftCircle
    {
        // Token: 0x06000992 RID: 2450 RVA: 0x00051B64 File Offset: 0x0004FD64
        protected override bool GetDirection()
        {
            // Returning false makes the circle points turn by +60 degrees instead of -60.
            return false;
        }
    }
}
