/*
 * View-model for one weapon entry that can be bought and equipped, where each public property
 * forwards to a bindable value from UIBinding. OnTapAdd and OnTapReduce step BuyTimes, whose
 * setter clamps it against the owned amount, the per-step cellAmt and the configured cap MaxAmt.
 * They then recompute the amount text, total cost, the money check and the IsMin/IsMax flags.
 * OnTapEquip switches the local profile to this weapon, and OnTapBuy opens the purchase popup with
 * the chosen count.
 */
using UIBinding;
using UnityEngine;


namespace VelviVo
{
    using Dravinix;
    public class WeaponContext : ItemContext
    {
        /// <summary>
        /// Used to look up the owned amount, to equip, and passed as "id" to the buy popup.
        /// </summary>
        public int weaponId;

        public WeaponType wType;

        /// <summary>
        /// Resource id that ResHelper.IsResEnough checks against CostVal.
        /// </summary>
        public string costId;

        /// <summary>
        /// Backing values for the public properties below, and every setter passes false as the
        /// second SetValue argument.
        /// </summary>
        private readonly Property<string> _privateWeaponNameProperty = new Property<string>();
        private readonly Property<string> _privateWeaponIconProperty = new Property<string>();
        private readonly Property<string> _privateWeaponAttrProperty = new Property<string>();
        private readonly IntProperty _privateLeftAmtProperty = new IntProperty();
        private readonly Property<string> _privateLeftAmtStrProperty = new Property<string>();
        private readonly Property<string> _privateBuyAmtProperty = new Property<string>();
        private readonly IntProperty _privateStateProperty = new IntProperty();
        private readonly Property<string> _privateCostIconProperty = new Property<string>();
        private readonly IntProperty _privateCostValProperty = new IntProperty();
        private readonly BoolProperty _privateShowGlowProperty = new BoolProperty();
        private readonly BoolProperty _privateLockedProperty = new BoolProperty();
        private readonly BoolProperty _privateIsMinProperty = new BoolProperty();
        private readonly BoolProperty _privateIsMaxProperty = new BoolProperty();
        private readonly BoolProperty _privateAnimEnableProperty = new BoolProperty();
        private readonly BoolProperty _privateMoneyEnoughProperty = new BoolProperty();

        /// <summary>
        /// Upper bound on the total amount, read once per instance from the misc config key
        /// "MaxDisplayWeaponAmt" with 999999 given as the default.
        /// </summary>
        private int MaxAmt = CfgDataCollection.GetMiscCfgData(true).Get<int>("MaxDisplayWeaponAmt", 999999);
        /// <summary>
        /// Amount gained per purchase step, and BuyAmt shows BuyTimes * cellAmt.
        /// </summary>
        public int cellAmt;
        /// <summary>
        /// Cost per step, and CostVal is BuyTimes * cellCostVal.
        /// </summary>
        public int cellCostVal;

        /// <summary>
        /// Stays 0 until BuyTimes is first assigned, because the setter itself never stores less
        /// than 1.
        /// </summary>
        private int buyTimes = 0;

        public string WeaponName
        {
            get { return _privateWeaponNameProperty.GetValue(); }
            set { _privateWeaponNameProperty.SetValue(value, false); }
        }

        public string WeaponIcon
        {
            get { return _privateWeaponIconProperty.GetValue(); }
            set { _privateWeaponIconProperty.SetValue(value, false); }
        }

        public string WeaponAttr
        {
            get { return _privateWeaponAttrProperty.GetValue(); }
            set { _privateWeaponAttrProperty.SetValue(value, false); }
        }

        public int LeftAmt
        {
            get { return _privateLeftAmtProperty.GetValue(); }
            set { _privateLeftAmtProperty.SetValue(value, false); }
        }

        public string LeftAmtStr
        {
            get { return _privateLeftAmtStrProperty.GetValue(); }
            set { _privateLeftAmtStrProperty.SetValue(value, false); }
        }

        public string BuyAmt
        {
            get { return _privateBuyAmtProperty.GetValue(); }
            set { _privateBuyAmtProperty.SetValue(value, false); }
        }

        public int State
        {
            get { return _privateStateProperty.GetValue(); }
            set { _privateStateProperty.SetValue(value, false); }
        }

        public string CostIcon
        {
            get { return _privateCostIconProperty.GetValue(); }
            set { _privateCostIconProperty.SetValue(value, false); }
        }

        public int CostVal
        {
            get { return _privateCostValProperty.GetValue(); }
            set { _privateCostValProperty.SetValue(value, false); }
        }

        public bool ShowGlow
        {
            get { return _privateShowGlowProperty.GetValue(); }
            set { _privateShowGlowProperty.SetValue(value, false); }
        }

        public bool Locked
        {
            get { return _privateLockedProperty.GetValue(); }
            set { _privateLockedProperty.SetValue(value, false); }
        }

        public bool IsMin
        {
            get { return _privateIsMinProperty.GetValue(); }
            set { _privateIsMinProperty.SetValue(value, false); }
        }

        public bool IsMax
        {
            get { return _privateIsMaxProperty.GetValue(); }
            set { _privateIsMaxProperty.SetValue(value, false); }
        }

        public bool AnimEnable
        {
            get { return _privateAnimEnableProperty.GetValue(); }
            set { _privateAnimEnableProperty.SetValue(value, false); }
        }

        public bool MoneyEnough
        {
            get { return _privateMoneyEnoughProperty.GetValue(); }
            set { _privateMoneyEnoughProperty.SetValue(value, false); }
        }

        public int BuyTimes
        {
            get { return this.buyTimes; }
            set 
            {
                // The limit is how many whole cells still fit between the owned amount and MaxAmt.
                // For example, MaxAmt 1000, owned 700 and cellAmt 100 give floor(300 / 100) = 3,
                // so assigning 5 stores 3 and assigning 0 stores 1.
                var outputAmt = ProfileMgr.WeaponProfile.GetAmount(this.weaponId);
                var times = Mathf.FloorToInt((float)(MaxAmt - outputAmt) / this.cellAmt);
                // When no whole cell fits, the count is pinned at 1 whatever value was assigned.
                // Owned 950 gives floor(50 / 100) = 0, and an owned amount above MaxAmt gives a
                // negative limit.
                if (times <= 0)
                    this.buyTimes = 1;
                else
                    this.buyTimes = Mathf.Clamp(value, 1, times); 
            }
        }

        public void OnTapAdd()
        {
            if (IsMax)
                return;

            IsMin = false;
            // The setter clamps, so at the step limit this leaves BuyTimes unchanged.
            BuyTimes++;

            var addVal = BuyTimes * this.cellAmt;
       
            // Max is set once one more cell on top of the current total would pass MaxAmt. With
            // cellAmt 100 and MaxAmt 1000, BuyTimes 9 gives 900 + 100 = 1000, which is not max,
            // while BuyTimes 10 gives 1100, which is. This flag ignores the owned amount, which
            // only the BuyTimes setter counts.
            IsMax = addVal + cellAmt > MaxAmt;
            BuyAmt = LocalizeUtils.GetWeaponAmmoStr(BuyTimes * this.cellAmt);
            CostVal = BuyTimes * this.cellCostVal;

            // Rechecked after each change because CostVal has just changed.
            MoneyEnough = ResHelper.IsResEnough(this.costId, this.CostVal, false);
        }

        public void OnTapReduce()
        {
            // Blocks reducing below one step, and OnTapAdd clears the flag again.
            if (IsMin)
                return;
            IsMax = false;
            BuyTimes--;
            var addVal = BuyTimes * this.cellAmt;

            // The setter also floors at 1, so IsMin is set exactly where another decrement would
            // change nothing.
            IsMin = BuyTimes == 1;

            BuyAmt = LocalizeUtils.GetWeaponAmmoStr(addVal);
            CostVal = BuyTimes * this.cellCostVal;

            MoneyEnough = ResHelper.IsResEnough(this.costId, this.CostVal, false);
        }

        public void OnTapEquip()
        {
            var p = ProfileMgr.LocalUserProfile;
            // Switches the local user's weapon immediately, without going through the buy flow.
            p.SwitchWeapon(weaponId, true);
        }

        public void OnTapBuy()
        {
            // Only opens the popup, passing weaponId as "id" and the clamped BuyTimes as "times",
            // and nothing is spent or added here.
            PageMgr.ShowPopPage("PopPage_BuyWeapon", PageParam.Hash("id", this.weaponId, "times", BuyTimes));
        }
    }
}
