/*
 * Drives a weapon shop page whose bound properties and collections feed the UI. OnCreate reads the
 * display cap, builds the two-entry resource bar and listens for profile updates for the page's
 * whole life. OnBringIn picks a tab from Param and runs it through OnTapBtn, which sets
 * ActiveIndex, rebuilds WeaponList from the config list for that weapon type and scrolls to
 * SelectIndex. Profile updates and weapon switches then adjust the existing WeaponList entries in
 * place, relying on ids and prices that RefreshWeaponList stored on each item.
 */
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UIBinding;
using UIMark;

namespace VelviVo
{
    using Dravinix;
    public class WeaponPage : AbstractPage
    {
        /// <summary>
        /// Tab index read by Refresh: 0 missile, 1 cannon, 2 MissileGr, 3 decoy; any other value
        /// rebuilds nothing but still tries to focus.
        /// </summary>
        private readonly IntProperty _privateActiveIndexProperty = new IntProperty();
        /// <summary>
        /// Position of the active weapon in WeaponList, also used directly as a child index of
        /// scroll.content, so list order and child order must match.
        /// </summary>
        private readonly IntProperty _privateSelectIndexProperty = new IntProperty();
        private readonly Property<string> _privateTipProperty = new Property<string>();
        private readonly BoolProperty _privateShowTipProperty = new BoolProperty();
        /// <summary>
        /// Filled once by InitResList and refreshed on bring-in and on every profile update.
        /// </summary>
        private readonly Collection<ResContext> _privateResList = new Collection<ResContext>();
        /// <summary>
        /// Entries are taken by position and overwritten on each tab change, so one collection
        /// serves all four weapon types.
        /// </summary>
        private readonly Collection<WeaponContext> _privateWeaponList = new Collection<WeaponContext>();

        public int ActiveIndex
        {
            get
            {
                return this._privateActiveIndexProperty.GetValue();
            }
            set
            {
                this._privateActiveIndexProperty.SetValue(value, false);
            }
        }

        public int SelectIndex
        {
            get
            {
                return this._privateSelectIndexProperty.GetValue();
            }
            set
            {
                this._privateSelectIndexProperty.SetValue(value, false);
            }
        }

        public string Tip
        {
            get
            {
                return this._privateTipProperty.GetValue();
            }
            set
            {
                this._privateTipProperty.SetValue(value, false);
            }
        }

        public bool ShowTip
        {
            get
            {
                return this._privateShowTipProperty.GetValue();
            }
            set
            {
                this._privateShowTipProperty.SetValue(value, false);
            }
        }

        public Collection<ResContext> ResList
        {
            get
            {
                return this._privateResList;
            }
        }

        public Collection<WeaponContext> WeaponList
        {
            get
            {
                return this._privateWeaponList;
            }
        }

        public ScrollRect scroll;
        /// <summary>
        /// Display cap for ammo counts: amounts above it show as "cap+" and it also bounds IsMax;
        /// 999999 is the fallback passed to Get.
        /// </summary>
        private int displayMaxAmt;

        public override void OnCreate()
        {
            // Read only once at creation, so later config changes are not seen until the page is
            // recreated.
            displayMaxAmt = CfgDataCollection.GetMiscCfgData(true).Get<int>("MaxDisplayWeaponAmt", 999999);
            InitResList();

            // Paired with the removal in OnDestroy, unlike SwitchActiveWeapon, which only lives
            // between bring-in and dismiss.
            Messenger.AddListener("UserProfileUpdated", OnUserProfileUpdate);
        }

        public override void OnBringIn()
        {
            PageHepler.ActiveCamera3D(false);
            // A missing "index" key opens tab 0; the cast needs a boxed int in Param.
            int index = Param.ContainsKey("index") ? (int)Param["index"] : 0;
            // Goes through the tap handler so opening straight on tab 2 or 3 also records the mark
            // click.
            OnTapBtn(new object[] { index });
            Messenger.AddListener("SwitchActiveWeapon", OnSwitchWeapon);
            // Runs after OnTapBtn, so a tab just marked clicked is already seen as clicked here
            // and its mark stays off.
            RefreshMark();
            for (int i = 0, count = ResList.Count; i < count; i++)
            {
                ResContext item = ResList.GetItem(i);
                item.Refresh();
            }
            if (index == 0 && TutorialMgr.Inst.IsWork)
            {
                HangarGuider.Inst.OnActiveUIObjClick();
            }
        }

        public override void OnDismiss()
        {
            // Param is cleared so the next bring-in falls back to tab 0 unless the caller sets
            // "index" again.
            base.OnDismiss();
            Param.Clear();
            Messenger.RemoveListener("SwitchActiveWeapon", OnSwitchWeapon);
            // Restores the 3D camera turned off in OnBringIn.
            PageHepler.ActiveCamera3D(true);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            Messenger.RemoveListener("UserProfileUpdated", OnUserProfileUpdate);
        }

        /// <summary>
        /// Updates existing items without rebuilding, using weaponId, wType, cellAmt, cellCostVal
        /// and costId left by RefreshWeaponList; purchase quantity is reset to a single bundle.
        /// </summary>
        private void OnUserProfileUpdate()
        {
            for (int i = 0, count = ResList.Count; i < count; i++)
            {
                ResContext item = ResList.GetItem(i);
                item.Refresh();
            }

            for (int i = 0, count = WeaponList.Count; i < count; i++)
            {
                WeaponContext item = WeaponList.GetItem(i);
                int Amt = ProfileMgr.WeaponProfile.GetAmount(item.weaponId);
                item.LeftAmt = Amt;
                // CostVal here still holds the value set by the last rebuild or update. Example:
                // cap 999, Amt 1200, paid weapon gives "999+"; a weapon with cost 0 gives an empty
                // string.
                item.LeftAmtStr = (item.CostVal > 0) ? (Amt > displayMaxAmt ? (displayMaxAmt + "+") : (Amt + string.Empty)) : string.Empty;
                int activeWeaponId = ProfileMgr.LocalUserProfile.GetActiveWeapon(item.wType);
                bool isFreeWeapon = CfgDataCollection.GetWeaponPriceCfgData(true).IsFreeWeapon(item.weaponId);

                item.BuyTimes = 1;
                item.IsMin = true;
                // True when one more bundle would pass the cap: cap 999, Amt 950, cellAmt 100
                // gives 49 < 100, so true.
                item.IsMax = displayMaxAmt - Amt < item.cellAmt;
                item.BuyAmt = LocalizeUtils.GetWeaponAmmoStr(item.cellAmt);
                item.CostVal = item.cellCostVal;
                item.MoneyEnough = ResHelper.IsResEnough(item.costId, item.CostVal, false);
                // State 2 is the owned-or-free active weapon, 1 owned or free, 0 neither.
                if (Amt > 0 || isFreeWeapon)
                {
                    item.State = (activeWeaponId == item.weaponId) ? 2 : 1;
                }
                else
                {
                    item.State = 0;
                }
                // SelectIndex changes only if some item matches the active weapon; no scroll
                // happens here.
                if (activeWeaponId == item.weaponId)
                {
                    SelectIndex = i;
                    item.ShowGlow = item.CostVal > 0;
                }
                else
                {
                    item.ShowGlow = false;
                }
            }
        }

        /// <summary>
        /// The MissileGr mark needs the unlock and no recorded click; the Interference mark needs
        /// only no recorded click.
        /// </summary>
        private void RefreshMark()
        {
            if (GameFuncMgr.IsNavalBattleUnlocked && !MarkManager.Inst.CheckIfMarkClicked("WeaponBtn", "MissileGr"))
            {
                MarkManager.Inst.RefreshMark("WeaponBtn", "MissileGr", true);
            }
            else
            {
                MarkManager.Inst.RefreshMark("WeaponBtn", "MissileGr", false);
            }

            if (!MarkManager.Inst.CheckIfMarkClicked("WeaponBtn", "Interference"))
            {
                MarkManager.Inst.RefreshMark("WeaponBtn", "Interference", true);
            }
            else
            {
                MarkManager.Inst.RefreshMark("WeaponBtn", "Interference", false);
            }
        }

        /// <summary>
        /// Only State, glow and AnimEnable change here; amounts and prices are left as they were.
        /// The active item gets State 2 regardless of its amount.
        /// </summary>
        private void OnSwitchWeapon()
        {
            for (int i = 0, count = WeaponList.Count; i < count; i++)
            {
                WeaponContext item = WeaponList.GetItem(i);
                int activeWeaponId = ProfileMgr.LocalUserProfile.GetActiveWeapon(item.wType);
                if (activeWeaponId == item.weaponId)
                {
                    SelectIndex = i;
                    item.State = 2;
                    item.ShowGlow = item.CostVal > 0;
                    item.AnimEnable = true;
                }
                else
                {
                    int Amt = ProfileMgr.WeaponProfile.GetAmount(item.weaponId);
                    bool isFreeWeapon = CfgDataCollection.GetWeaponPriceCfgData(true).IsFreeWeapon(item.weaponId);
                    item.State = (Amt > 0 || isFreeWeapon) ? 1 : 0;
                    item.ShowGlow = false;
                    item.AnimEnable = false;
                }
            }
        }

        /// <summary>
        /// Rebuilds the list for the current tab and sets the tip; only tab 2 shows a tip, with
        /// text depending on the naval battle unlock.
        /// </summary>
        private void Refresh()
        {
            switch (ActiveIndex)
            {
                case 0:
                    RefreshMissile();
                    ShowTip = false;
                    break;
                case 1:
                    RefreshCannon();
                    ShowTip = false;
                    break;
                case 2:
                    RefreshMissileGr();
                    ShowTip = true;
                    if (GameFuncMgr.IsNavalBattleUnlocked)
                    {
                        Tip = LanguageManager.GetValue("MissileGrNotice");
                    }
                    else
                    {
                        Tip = LanguageManager.GetValue("WeaponLockedHint");
                        // Runs after RefreshMissileGr may have set SelectIndex, overriding it with
                        // a value past the child range when the content has 999 or fewer children,
                        // so no item is focused while locked.
                        SelectIndex = 999;
                    }
                    break;
                case 3:
                    RefreshDecoy();
                    ShowTip = false;
                    break;
                default:
                    break;
            }

            // Runs for every ActiveIndex, including unknown ones.
            FocusActiveWeapon();
        }

        private void FocusActiveWeapon()
        {
            if (scroll != null)
            {
                // If no item in the new list was active, SelectIndex keeps its earlier value and
                // that position is the one focused.
                if (SelectIndex >= 0 && SelectIndex < scroll.content.childCount)
                {
                    var range = scroll.content.GetChild(SelectIndex);
                    RectTransform child = range.GetComponent<RectTransform>();
                    // Half-second linear move of the scroll toward the selected child.
                    ScrollRectExtend.Move2TargetPosition(scroll, child, 0.5f, false, Vector2.zero, Ease.Linear);
                }
            }
        }

        private void RefreshMissile()
        {
            List<int> missileList = CfgDataCollection.GetWeaponAttrCfgData(true).MissileList;
            RefreshWeaponList(missileList, WeaponType.Missile);
        }

        private void RefreshCannon()
        {
            List<int> cannonList = CfgDataCollection.GetWeaponAttrCfgData(true).CannonList;
            RefreshWeaponList(cannonList, WeaponType.Cannon);
        }

        private void RefreshMissileGr()
        {
            List<int> missileGrList = CfgDataCollection.GetWeaponAttrCfgData(true).MissileGrList;
            RefreshWeaponList(missileGrList, WeaponType.MissileGr);
        }


        private void RefreshDecoy()
        {
            List<int> decoyList = CfgDataCollection.GetWeaponAttrCfgData(true).DecoyList;
            RefreshWeaponList(decoyList, WeaponType.Decoy);
        }

        /// <summary>
        /// Fills position i of WeaponList from the i-th config id: names, icon, stock, attribute
        /// text, price, state, glow and lock. GetWeaponWares and GetWeaponAttr results are used
        /// without null checks, so every id in the list needs price and attribute config.
        /// </summary>
        private void RefreshWeaponList(List<int> list, WeaponType wType)
        {
            int count = list.Count;
            for (int i = 0; i < count; i++)
            {
                int weaponId = list[i];
                WeaponWares weaponWares = CfgDataCollection.GetWeaponPriceCfgData(true).GetWeaponWares(weaponId);
                WeaponContext item = UIBinding.UIBindingHelper.GetItem(i, this.WeaponList);
                item.weaponId = weaponId;
                item.wType = wType;
                // Bundle size and price are kept separately so OnUserProfileUpdate can reset
                // BuyAmt and CostVal to a single bundle.
                item.cellAmt = weaponWares.Amount;
                item.cellCostVal = weaponWares.Price.CostValue;
                // Cleared for every item on rebuild; only OnSwitchWeapon turns it on.
                item.AnimEnable = false;
                item.WeaponName = LocalizeUtils.GetWeaponName(weaponId);
                item.WeaponIcon = UIDataUtils.GetWeaponSprite(weaponId);

                int Amt = ProfileMgr.WeaponProfile.GetAmount(weaponId);
                item.LeftAmt = Amt;
                item.LeftAmtStr = (weaponWares.Price.CostValue > 0) ? (Amt > displayMaxAmt ? (displayMaxAmt + "+") : (Amt + string.Empty)) : string.Empty;


                // Each attribute not marked ignore-on-UI becomes one coloured label, a colon, the
                // value and a newline, in dictionary enumeration order.
                Dictionary<ParameterType, float> attr = CfgDataCollection.GetWeaponAttrCfgData(true).GetWeaponAttr(weaponId).Attr;
                string text = string.Empty;
                using (Dictionary<ParameterType, float>.Enumerator enumerator = attr.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        KeyValuePair<ParameterType, float> keyValuePair = enumerator.Current;
                        bool flag = CfgDataCollection.GetWeaponAttrCfgData(true).IsIgnoreOnUI(keyValuePair.Key);
                        if (!flag)
                        {
                            text = string.Concat(new object[]
                            {
                            text,'<', "color=#9DD9EFFF>",
                            LocalizeUtils.GetWeaponEffectAttr(keyValuePair.Key),
                            LanguageManager.GetLanguageColon(),
                            "</color>",
                            keyValuePair.Value,
                            "\n"
                            });
                        }
                    }
                }
                // Trim removes the outer newlines; if every attribute is ignored the text is
                // empty.
                text = (item.WeaponAttr = text.Trim(new char[] { '\n' }));
                item.BuyTimes = 1;
                item.IsMin = true;
                item.IsMax = displayMaxAmt - Amt < weaponWares.Amount;
                item.BuyAmt = LocalizeUtils.GetWeaponAmmoStr(weaponWares.Amount);
                // The cost type's string form is the key for both the icon and the affordability
                // check.
                item.costId = weaponWares.Price.CostType + string.Empty;
                item.CostIcon = UIDataUtils.GetResIcon(item.costId);
                item.CostVal = weaponWares.Price.CostValue;
                item.MoneyEnough = ResHelper.IsResEnough(item.costId, item.CostVal, false);

                int activeWeaponId = ProfileMgr.LocalUserProfile.GetActiveWeapon(wType);
                bool isFreeWeapon = CfgDataCollection.GetWeaponPriceCfgData(true).IsFreeWeapon(item.weaponId);
                if (Amt > 0 || isFreeWeapon)
                {
                    item.State = (activeWeaponId == weaponId) ? 2 : 1;
                }
                else
                {
                    item.State = 0;
                }

                if (activeWeaponId == weaponId)
                {
                    SelectIndex = i;
                    item.ShowGlow = item.CostVal > 0;
                }
                else
                {
                    item.ShowGlow = false;
                }

                // MissileGr entries stay locked until naval battle is unlocked; all other types
                // are always unlocked.
                if (wType == WeaponType.MissileGr && !GameFuncMgr.IsNavalBattleUnlocked)
                {
                    item.Locked = true;
                }
                else
                {
                    item.Locked = false;
                }
            }

            // Called with the new list length once positions 0 to count-1 have been filled.
            PageHepler.RemoveMoreoutItem(count, WeaponList);
        }

        /// <summary>
        /// Builds the resource bar with diamond first and gold second; fromBasePage tags each entry
        /// with this page.
        /// </summary>
        private void InitResList()
        {
            List<string> list = new List<string>
            {
                "diamond",
                "gold"
            };
            int count = list.Count;
            for (int i = 0; i < count; i++)
            {
                ResContext item = UIBinding.UIBindingHelper.GetItem(i, this.ResList);
                item.Init(list[i], true);
                item.Active = true;
                item.fromBasePage = "WeaponPage";
                item.Refresh();
            }
        }

        /// <summary>
        /// Only the first element is read and must be a boxed int; an empty array does nothing.
        /// </summary>
        public void OnTapBtn(object[] param)
        {
            if (param.Length > 0)
            {
                var index = (int)param[0];
                ActiveIndex = index;
                Refresh();
                switch (index)
                {
                    // The MissileGr click is recorded only once unlocked, but the mark is hidden
                    // on every tap.
                    case 2:
                        if (GameFuncMgr.IsNavalBattleUnlocked)
                        {
                            MarkManager.Inst.SetMarkClicked("WeaponBtn", "MissileGr");
                        }
                        MarkManager.Inst.RefreshMark("WeaponBtn", "MissileGr", false);
                        break;
                    case 3:
                        MarkManager.Inst.SetMarkClicked("WeaponBtn", "Interference");
                        MarkManager.Inst.RefreshMark("WeaponBtn", "Interference", false);
                        break;
                    default:
                        break;
                }
            }
        }

        public void OnTapReturn()
        {
            // While the BuyEngine tutorial stage is unfinished, the tutorial is told the hangar is
            // being entered before the redirect.
            if (!TutorialMgr.Inst.IsComplete(TutorialStage.BuyEngine))
            {
                TutorialMgr.Inst.EnterHangar();
            }
            PageHepler.RedircetToPage(1001);
        }

        public void OnTapInfo()
        {
            // Popup title and message come from the "WeaponIntroTitle" and "WeaponIntro" language
            // keys.
            PageMgr.ShowPopPage("PopPage_InfoWithPoints", PageParam.Hash(new object[] { "title", LanguageManager.GetValue("WeaponIntroTitle"), "msg", LanguageManager.GetValue("WeaponIntro") }));
        }
    }
}
