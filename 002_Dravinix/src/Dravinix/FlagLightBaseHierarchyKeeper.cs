using UnityEngine;

namespace Dravinix
{
    public class FlagLightBaseHierarchyKeeper : MonoBehaviour
    {
    }
}
