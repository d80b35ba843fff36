using UnityEngine;

namespace Dravinix
{
    public class FlagHierarchyKeeper : MonoBehaviour
    {
    }
}
