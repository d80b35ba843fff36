/*
 * Holds per-weapon stock counts loaded from a JSON profile and keyed by numeric weapon id. Load
 * fills the counts and keeps the parsed raw object, and PruneJsonContent later reads from that raw
 * object to serialize a subset. GetAmount, AddWeaponAmount and SubWeaponAmount read and change the
 * counts only locally. VerifyActiveWeapon uses GetAmount to swap out-of-stock active weapons for
 * the free ones. RequestPurchase asks the server and, on success, shows a tip, equips the weapon
 * and reports the price to analytics.
 */
namespace Dravinix
{
    using MiniJSON;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using XLua;

    [Hotfix]
    public class WeaponProfile : JsonProfile
    {
        private Dictionary<int, int> weaponAmountDic;
        private Dictionary<string, object> rawDataDic;

        public WeaponProfile()
        {
            this.weaponAmountDic = new Dictionary<int, int>();
        }

        protected override void Load(string jsonContent)
        {
            // Clearing first means a failed parse leaves no stocks, but rawDataDic keeps the
            // previous value if the deserialize itself throws.
            this.weaponAmountDic.Clear();
            try
            {
                // The whole parsed object is kept, including entries skipped below, because
                // PruneJsonContent reads from it rather than from weaponAmountDic.
                this.rawDataDic = Json.Deserialize(jsonContent) as Dictionary<string, object>;
                if (this.rawDataDic != null)
                {
                    foreach (KeyValuePair<string, object> pair in this.rawDataDic)
                    {
                        int num = 0;
                        // A non-numeric amount is stored as 0.
                        int.TryParse(pair.Value.ToString(), out num);
                        int num2 = 0;
                        // Keys are either numeric ids or weapon names mapped through
                        // CompatibleHelper; if both forms name one weapon, whichever is enumerated
                        // later overwrites the other.
                        if (!int.TryParse(pair.Key, out num2))
                        {
                            num2 = CompatibleHelper.WeaponName2Id(pair.Key);
                        }
                        // The config lookup uses the resolved id, so a name key is checked after
                        // mapping.
                        WeaponAttr weaponAttr = CfgDataCollection.GetWeaponAttrCfgData(true).GetWeaponAttr(num2);
                        // Weapons unknown to the weapon config are skipped.
                        if (weaponAttr != null)
                        {
                            this.weaponAmountDic[num2] = num;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Entries added to weaponAmountDic before the exception stay in place; the raw
                // content is logged alongside the stack trace.
                Debugger.LogError("数据载入错误," + exception.StackTrace);
                Debugger.LogError(base.GetType() + " => " + jsonContent);
            }
        }

        /// <summary>
        /// Only entries whose raw key is the numeric id match, so entries stored under a weapon
        /// name are left out of the result.
        /// </summary>
        public string PruneJsonContent(List<int> activeWeapons)
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            if (this.rawDataDic != null)
            {
                foreach (int num in activeWeapons)
                {
                    string item = num.ToString();
                    object obj2 = null;
                    if (this.rawDataDic.TryGetValue(item, out obj2))
                    {
                        dictionary[item] = obj2;
                    }
                }
            }
            return Json.Serialize(dictionary);
        }

        public int GetAmount(int weaponId)
        {
            int num = 0;
            // TryGetValue sets num to 0 for a missing id, so unknown weapons report 0.
            this.weaponAmountDic.TryGetValue(weaponId, out num);
            // Stored negatives are reported as 0.
            return ((num > 0) ? num : 0);
        }

        public void VerifyActiveWeapon()
        {
            foreach (KeyValuePair<WeaponType, int> pair in CfgDataCollection.GetWeaponPriceCfgData(true).FreeWeaponDic)
            {
                WeaponType key = pair.Key;
                int activeWeapon = ProfileMgr.LocalUserProfile.GetActiveWeapon(key);
                // For each weapon type that has a free weapon, an active weapon that is out of
                // stock falls back to that free weapon.
                if (this.GetAmount(activeWeapon) <= 0)
                {
                    int freeWeapon = CfgDataCollection.GetWeaponPriceCfgData(true).GetFreeWeapon(key);
                    ProfileMgr.LocalUserProfile.SwitchWeapon(freeWeapon, true);
                }
            }
        }

        public void AddWeaponAmount(int weaponId, int amount)
        {
            // GetAmount already clamps, so a stored negative counts as 0 before amount is added.
            int num = this.GetAmount(weaponId) + amount;
            // Clamped so stock never drops below zero; subtracting 5 from 3 leaves 0.
            this.weaponAmountDic[weaponId] = (num > 0) ? num : 0;
            this.BroadcastMsgAfterAmountUpdate(weaponId);
        }

        public void SubWeaponAmount(int weaponId, int amount)
        {
            // Passing a negative amount therefore adds stock instead of removing it.
            this.AddWeaponAmount(weaponId, -amount);
        }

        public void RequestPurchase(int weaponId, int times, bool isTutorial)
        {
            // isTutorial is sent as 1 or 0, and no stock count is changed locally here.
            Client.Request("PurchaseWeapon", new object[] { weaponId, times, isTutorial ? 1 : 0 }).ContinueWith(delegate (Task<JsonRPCResult> t) {
                try
                {
                    // The continuation runs on the caller's synchronization context, and reading
                    // Result of a faulted task throws, which the catch below logs.
                    if (t.Result.Success)
                    {
                        this.HandleAfter_PurchaseWeapon(weaponId);
                    }
                }
                catch (Exception exception)
                {
                    Debugger.LogError(exception.StackTrace);
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void HandleAfter_PurchaseWeapon(int weaponId)
        {
            // While the tutorial is running, the hangar guide advances as though its highlighted
            // object was clicked.
            if (MonoSingletonAC<TutorialMgr>.Inst.IsWork)
            {
                MonoSingletonAC<HangarGuider>.Inst.OnActiveUIObjClick();
            }
            MonoSingleton<TipsMar>.Inst.Create("PurchaseSuccess", TipsType.Common);
            // The purchased weapon becomes the active one straight away.
            ProfileMgr.LocalUserProfile.SwitchWeapon(weaponId, true);
            GA.GameAnalysis.GA_PurchaseWeapon(CfgDataCollection.GetWeaponPriceCfgData(true).GetWeaponWares(weaponId).Price, weaponId);
        }

        private void BroadcastMsgAfterSwitch(int weaponId)
        {
            Messenger.Broadcast("SwitchActiveWeapon", MessengerMode.DONT_REQUIRE_LISTENER);
            // SwitchMissileInMenu goes out only for ids the weapon attr config knows, while
            // SwitchActiveWeapon is always broadcast.
            if (CfgDataCollection.GetWeaponAttrCfgData(true).GetWeaponAttr(weaponId) != null)
            {
                Messenger<int>.Broadcast("SwitchMissileInMenu", weaponId, MessengerMode.DONT_REQUIRE_LISTENER);
            }
        }

        private void BroadcastMsgAfterAmountUpdate(int weaponId)
        {
        }
    }
}
