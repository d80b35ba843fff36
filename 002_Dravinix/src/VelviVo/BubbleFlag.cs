using UnityEngine;

namespace VelviVo
{
    /// <summary>
    /// Marks an object (and its children) for BubbleManager: pressing it hides the open bubble only
    /// when hideOnClickMe is set.
    /// </summary>
    public class BubbleFlag : MonoBehaviour
    {
        public bool hideOnClickMe;
    }
}
