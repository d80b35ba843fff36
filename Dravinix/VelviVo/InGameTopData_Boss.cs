/*
 * Fills the two text labels of an in-game top bar for boss waves. Each public member first checks
 * its own static XLua bridge and, when one is set, hands the call over and returns, so the C# body
 * runs only while no patch is loaded. Init seeds the left label after the base setup. The two
 * RefreshData overloads rewrite both labels; UpdateWave changes only the left one and
 * UpdateSubtask only the right one. Both labels are backed by UIBinding properties that the
 * getters read and the setters write.
 */
using UIBinding;
using XLua;
namespace VelviVo
{
    using Dravinix;
    /// <summary>
    /// Top bar for boss waves: wave count on the left, armour or remaining time on the right.
    /// </summary>
    public class InGameTopData_Boss : VelviVo.InGameTopData
    {
        /// <summary>
        /// Backing store for LabelLeft, holding the wave text written by Init, both RefreshData
        /// overloads and UpdateWave.
        /// </summary>
        private readonly UIBinding.Property<string> _privateLabelLeftProperty = new UIBinding.Property<string>();

        /// <summary>
        /// Backing store for LabelRight, holding armour, time or HP text written by RefreshData and
        /// UpdateSubtask.
        /// </summary>
        private readonly UIBinding.Property<string> _privateLabelRightProperty = new UIBinding.Property<string>();

        private static XLua.DelegateBridge _c__Hotfix0_ctor;

        private static XLua.DelegateBridge __Hotfix0_get_LabelLeft;

        private static XLua.DelegateBridge __Hotfix0_set_LabelLeft;

        private static XLua.DelegateBridge __Hotfix0_get_LabelRight;

        private static XLua.DelegateBridge __Hotfix0_set_LabelRight;

        private static XLua.DelegateBridge __Hotfix0_Init;

        private static XLua.DelegateBridge __Hotfix0_RefreshData;

        /// <summary>
        /// A separate bridge for the float overload of RefreshData, so each overload can be patched
        /// on its own.
        /// </summary>
        private static XLua.DelegateBridge __Hotfix1_RefreshData;

        private static XLua.DelegateBridge __Hotfix0_UpdateWave;

        private static XLua.DelegateBridge __Hotfix0_UpdateSubtask;

        /// <summary>
        /// Field initialisers have already created both label properties before this body runs; the
        /// body only forwards to a patch if one is registered.
        /// </summary>
        public InGameTopData_Boss()
        {
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp70(this);
            }
        }

        public string LabelLeft
        {
            get
            {
                if (__Hotfix0_get_LabelLeft != null)
                {
                    return __Hotfix0_get_LabelLeft.__Gen_Delegate_Imp59(this);
                }
                return this._privateLabelLeftProperty.GetValue();
            }

            set
            {
                if (__Hotfix0_set_LabelLeft != null)
                {
                    __Hotfix0_set_LabelLeft.__Gen_Delegate_Imp60(this, value);
                    return;
                }
                this._privateLabelLeftProperty.SetValue(value, false);
            }
        }

        public string LabelRight
        {
            get
            {
                if (__Hotfix0_get_LabelRight != null)
                {
                    return __Hotfix0_get_LabelRight.__Gen_Delegate_Imp59(this);
                }
                return this._privateLabelRightProperty.GetValue();
            }

            set
            {
                if (__Hotfix0_set_LabelRight != null)
                {
                    __Hotfix0_set_LabelRight.__Gen_Delegate_Imp60(this, value);
                    return;
                }
                this._privateLabelRightProperty.SetValue(value, false);
            }
        }

        public override void Init(Dravinix.GameMode gameMode)
        {
            if (__Hotfix0_Init != null)
            {
                __Hotfix0_Init.__Gen_Delegate_Imp281(this, gameMode);
                return;
            }
            base.Init(gameMode);
            // Starts at wave 1 of 3 until RefreshData or UpdateWave sends real numbers; the right
            // label stays empty until then.
            this.LabelLeft = LanguageManager.GetValue("Wave") + " 1/3";
        }

        public void RefreshData(int currentWave, int maxWave, int armor)
        {
            if (__Hotfix0_RefreshData != null)
            {
                __Hotfix0_RefreshData.__Gen_Delegate_Imp283(this, currentWave, maxWave, armor);
                return;
            }
            // Example: currentWave 2 and maxWave 3 give the localised wave word followed by "
            // 2/3"; the numbers are not checked, so 4/3 would be shown as given.
            this.LabelLeft = LanguageManager.GetValue("Wave") + " " + currentWave + "/" + maxWave;
            // Armour is given as a whole percentage, e.g. 75 shows "75%".
            this.LabelRight = LanguageManager.GetAddColonValue("Armor", AppendPos.Rear) + " " + armor + "%";
        }

        /// <summary>
        /// Chosen when the third argument is a float; an int third argument, such as the literal 5,
        /// resolves to the armour overload instead.
        /// </summary>
        public void RefreshData(int currentWave, int maxWave, float time)
        {
            if (__Hotfix1_RefreshData != null)
            {
                __Hotfix1_RefreshData.__Gen_Delegate_Imp284(this, currentWave, maxWave, time);
                return;
            }
            this.LabelLeft = LanguageManager.GetValue("Wave") + " " + currentWave + "/" + maxWave;
            // Time is in seconds and shown as minutes and seconds.
            this.LabelRight = Dravinix.Utils.SecondToMinSecFormate(time);
        }

        /// <summary>
        /// Leaves LabelRight untouched, so the last armour or time text stays on screen while only
        /// the wave count changes.
        /// </summary>
        public void UpdateWave(int currentWave, int maxWave)
        {
            if (__Hotfix0_UpdateWave != null)
            {
                __Hotfix0_UpdateWave.__Gen_Delegate_Imp73(this, currentWave, maxWave);
                return;
            }
            this.LabelLeft = LanguageManager.GetValue("Wave") + " " + currentWave + "/" + maxWave;
        }

        /// <summary>
        /// Task types other than TimeLimit and HpLimit fall through and change neither label.
        /// </summary>
        public void UpdateSubtask(CareerSubtaskType taskType, object value)
        {
            if (__Hotfix0_UpdateSubtask != null)
            {
                __Hotfix0_UpdateSubtask.__Gen_Delegate_Imp285(this, taskType, value);
                return;
            }
            // The value is unboxed as float, so a caller passing a boxed int or double would throw
            // an invalid cast here.
            if (taskType == CareerSubtaskType.TimeLimit)
            {
                this.LabelRight = Dravinix.Utils.SecondToMinSecFormate((float)value);
            }
            else if (taskType == CareerSubtaskType.HpLimit)
            {
                // HP limit arrives as a fraction: 0.456 becomes "46%" after scaling by 100 and
                // rounding to no decimals.
                this.LabelRight = LanguageManager.GetAddColonValue("Armor", AppendPos.Rear) + " " + ((float)value * 100f).ToString("F0") + "%";
            }
        }
    }
}
