using UnityEngine;
using Dravinix;

namespace Dravinix
{
    // Token: 0x02000143 RID: 323
    public class AIMs_far : AIMoveStateGen
    {
    }
}
