/*
 * Fires the onChange delegates whenever the bound boolean check evaluates to true; false values
 * are dropped without any action.
 */
using System.Collections.Generic;
using EZData;
namespace EZData
{
    public class BoolBindingEvtNotify : BooleanBinding
    {
        public List<EventDelegate> onChange = new List<EventDelegate>();
        protected override void ApplyNewValue(bool newValue)
        {
            if (newValue)
            {
                EventDelegate.Execute(onChange);
            }
        }
    }
}
