// Stand-in for Unity's UnityEngine.Gradient (held in a field by the code, no member called).
using System;

namespace UnityEngine
{
    [Serializable]
    public class Gradient { }
}
