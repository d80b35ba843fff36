/*
 * Runs the onChange delegates each time the bound boolean check turns out true, optionally
 * skipping the very first value applied.
 */
using System.Collections.Generic;
using EZData;
namespace EZData
{
    public class BindingValueCheckerEvtNotifier : BooleanBinding
    {
        public bool ignoreInitValueApplyEvt = false;
        /// <summary>
        /// Set after the first ApplyNewValue call and never cleared, so only the first value ever
        /// applied can be ignored.
        /// </summary>
        private bool initValueApplied;

        public List<EventDelegate> onChange = new List<EventDelegate>();
        protected override void ApplyNewValue(bool newValue)
        {
            bool shouldIgnoreThisTime = false;
            if (ignoreInitValueApplyEvt && !initValueApplied)
            {
                shouldIgnoreThisTime = true;
            }
            // A false result never fires the event, and neither does an ignored first true.
            if (newValue && !shouldIgnoreThisTime)
            {
                EventDelegate.Execute(onChange);
            }

            initValueApplied = true;
        }
    }
}
