/*
 * A Unit that forwards cannon and missile fire data to its OffensiveUnitBridge. When no bridge has
 * been set, it does nothing; only subclasses can set the bridge.
 */
using System.Collections.Generic;

namespace Photon
{
    public class OffensiveUnit : Unit
    {
        public OffensiveUnitBridge OffensiveUnitBridge { get; protected set; }

        public void CannonFire(Dictionary<byte, object> dict)
        {
            if (OffensiveUnitBridge != null)
            {
                OffensiveUnitBridge.CannonFire(dict);
            }
        }

        public void MissileFire(Dictionary<byte, object> dict)
        {
            if (OffensiveUnitBridge != null)
            {
                OffensiveUnitBridge.MissileFire(dict);
            }
        }
    }
}
