using UnityEngine;
using Dravinix;

namespace Dravinix
{
    // Token: 0x0200014B RID: 331
    public class AIMs_near : AIMoveStateGen
    {
    }
}
