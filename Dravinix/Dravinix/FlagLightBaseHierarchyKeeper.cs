using UnityEngine;

namespace Dravinix
{
    /// <summary>
    /// The light that marks a flag base.
    /// </summary>
    public class FlagLightBaseHierarchyKeeper : MonoBehaviour
    {
        public void SetUp(BattleFlagBase flagBase)
        {
            transform.position = flagBase.position;
        }
    }
}
