using UnityEngine;
using Dravinix;

namespace Dravinix
{
    // Token: 0x02000153 RID: 339
    public class AIMs_near_rightSpiral : AIMs_near_leftSpiral
    {
    }
}
