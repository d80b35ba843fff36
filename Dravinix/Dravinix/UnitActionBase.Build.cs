using System;
using System.Collections.Generic;

namespace Dravinix
{
    public abstract partial class UnitActionBase
    {
        /// <summary>
        /// Called after the keeper is built; a revived unit takes its new data again.
        /// </summary>
        public virtual void BuildUnit(Dictionary<byte, object> parameters, bool revive)
        {
            if (revive)
                UpdateUnitData(parameters);
        }

        /// <summary>
        /// Takes the unit's values, current HP and lives from the build parameters.
        /// </summary>
        protected void UpdateUnitData(Dictionary<byte, object> parameters)
        {
            object value;
            if (parameters.TryGetValue((byte)HashCodeMgr.NetEventParam.Index.PlaneProperty, out value))
                UnitProperty = value as UnitProperty;
            if (parameters.TryGetValue((byte)HashCodeMgr.NetEventParam.Index.CurrentHP, out value))
                HP = Convert.ToSingle(value);
            else if (UnitProperty != null)
                HP = UnitProperty.HP;
            LifeCount = parameters.TryGetValue((byte)HashCodeMgr.NetEventParam.Index.LifeCount, out value)
                ? Convert.ToInt32(value) : 1;
        }
    }
}
