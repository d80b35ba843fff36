using UnityEngine;

namespace Dravinix
{
    /// <summary>
    /// The object of a battle flag: it keeps the flag and its base and follows the flag's
    /// position.
    /// </summary>
    public class FlagHierarchyKeeper : MonoBehaviour
    {
        public BattleFlag BattleFlag { get; private set; }
        public BattleFlagBase FlagBase { get; private set; }

        public void SetUp(BattleFlag flag, BattleFlagBase flagBase)
        {
            BattleFlag = flag;
            FlagBase = flagBase;
            transform.position = flag.position;
        }

        /// <summary>
        /// LateUpdate, so the flag follows its carrier after the carrier has moved this frame.
        /// </summary>
        private void LateUpdate()
        {
            if (BattleFlag != null)
                transform.position = BattleFlag.position;
        }
    }
}
