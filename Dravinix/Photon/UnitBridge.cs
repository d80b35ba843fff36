using UnityEngine;

namespace Photon
{
    /// <summary>
    /// Links a network unit to its unit in the scene.
    /// </summary>
    public class UnitBridge
    {
        public UnitBridge(UnitManager unit)
        {
            Unit = unit;
        }

        public UnitManager Unit { get; private set; }

        public GameObject GameObject
        {
            get { return Unit != null ? Unit.gameObject : null; }
        }

        /// <summary>
        /// The transform that the network state moves.
        /// </summary>
        public Transform Model
        {
            get { return Unit != null && Unit.Keeper != null ? Unit.Keeper.Root : null; }
        }
    }
}
