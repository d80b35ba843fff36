using System;
using System.Collections.Generic;
using Dravinix;

namespace Photon
{
    /// <summary>
    /// Replays another client's weapon fire on the unit in the scene.
    /// </summary>
    public class OffensiveUnitBridge : UnitBridge
    {
        public OffensiveUnitBridge(UnitManager unit) : base(unit)
        {
        }

        public void CannonFire(Dictionary<byte, object> dict)
        {
            var action = Unit.Action as MirrorActionBase;
            if (action != null)
                action.CannonFire(dict);
        }

        /// <summary>
        /// Launches the missile that the fire event names (weapon 120, fire id 173, target 209)
        /// from the unit, as a mirrored, not locally simulated, missile.
        /// </summary>
        public void MissileFire(Dictionary<byte, object> dict)
        {
            var action = Unit.Action as OffensiveUnitActionBase;
            if (action == null || Model == null)
                return;
            int weaponId = Convert.ToInt32(dict[120]);
            var property = action.MissilePropertyToGround != null && action.MissilePropertyToGround.Id == weaponId
                ? action.MissilePropertyToGround : action.MissilePropertyToAir;
            object target;
            var targetUnit = dict.TryGetValue(209, out target) ? BattleContext.GetUnit(Convert.ToInt32(target)) : null;
            var missile = UnityObjectPool.GenericPoolManager<MissileTrace>.CreatePooled(Model.position, Model.rotation);
            missile.SetUp(Convert.ToInt32(dict[173]), Unit, property, Unit.GetSpeed(), UnityEngine.Vector3.zero, targetUnit, false);
        }
    }
}
