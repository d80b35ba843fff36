/*
 * Turns game actions into TalkingData calls. Public methods build an event name and its values,
 * and every custom event ends in OnEvent, the one place that calls TalkingDataGA.OnEvent and drops
 * events before Login. Spending flows through CollectGenConsumeEvent and, for diamonds,
 * ConsumeCurrency. Earnings flow through CollectGenRewardEventByTypeAndAmount. Paid orders pass
 * from ChargeRequest to ChargeSuccessRoutine through RequestOrders, and Init must load
 * _gameAnalysisParams before any charge success is reported. The #define above governs only
 * Conditional calls made inside this file, such as PurchaseIAP's call to GA_RewardPurchaseIAP;
 * calls from other files follow their own symbols.
 */
#define TalkingData

using System;
using UnityEngine;

namespace GA
{
	/// <summary>
	/// Static facade that turns game actions into TalkingData analytics calls. Each method is
	/// compiled out unless the TalkingData symbol is defined, and each first defers to its
	/// hot-patch delegate, when one is set, instead of running its own body.
	/// </summary>
	public static class GameAnalysis
	{
		/// <summary>
		/// Loaded once by Init from the config asset named GameAnalysisParams. It supplies the app
		/// id for OnStart and the minimum wait that ChargeSuccessRoutine enforces, and it stays
		/// null until Init has run.
		/// </summary>
		private static GameAnalysisParams _gameAnalysisParams;
		/// <summary>
		/// Set by Login and never cleared in this class. OnEvent, SetLevel, ChargeRequest and
		/// ChargeSuccessRoutine all treat null as not logged in and send nothing.
		/// </summary>
		private static TDGAAccount _account;
		/// <summary>
		/// Last level SetLevel accepted. It starts at 0 and serves only to filter out repeated
		/// calls with the same value.
		/// </summary>
		private static int _preLevel;
		/// <summary>
		/// Makes Init start the SDK at most once per process. Nothing in this class sets it back to
		/// false.
		/// </summary>
		private static bool _inited = false;
		/// <summary>
		/// Maps an order id to its request time in whole seconds since startup. Only ChargeRequest
		/// adds entries, for paid products, and only ChargeSuccessRoutine removes them, so an order
		/// that never succeeds stays here for the rest of the session.
		/// </summary>
		private static readonly System.Collections.Generic.Dictionary<string, int> RequestOrders = new System.Collections.Generic.Dictionary<string, int>();

		/// <summary>
		/// Hot-patch slot. When it is non-null, Init runs the patched delegate and returns, so none
		/// of the code below runs, and _inited stays false.
		/// </summary>
		private static XLua.DelegateBridge __Hotfix0_Init;
		
        /// <summary>
        /// Wherever the TalkingData symbol is not defined in the calling file, calls to this method
        /// are removed at compile time, and the argument expressions at those calls are not
        /// evaluated either. The same holds for every method below that carries this attribute.
        /// </summary>
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void Init()
        {
			if (null != __Hotfix0_Init) {
				__Hotfix0_Init.__Gen_Delegate_Imp4();
				return;
			}
			
			// Only the first call starts the SDK. A second OnStart with a different channel would
			// be ignored here rather than re-reported.
			if (_inited) { return; }
			// The flag is set before the config load and OnStart, so if either throws, a later
			// Init returns early and never tries again.
			_inited = true;

			// The asset is looked up by name, and the result is kept for the whole session.
			// ChargeSuccessRoutine reads it later without a null check.
			_gameAnalysisParams = Loader.ScriptableConfigLoader<GameAnalysisParams>("GameAnalysisParams");

			// Channel string is Region_Platform, with _ChannelName appended only when a channel id
			// is set. For example, region "CN" and platform "Android" with no channel id give
			// "CN_Android".
			string channel = GameFramework.GameConfig.Region + "_" + GameFramework.GameConfig.Platform;
			if (!string.IsNullOrEmpty(GameFramework.GameConfig.ChannelId))
			{
				// The appended part is the channel name that GAHelper gives for the id, not the
				// raw id. ChargeRequest passes the same name as the payment channel.
				channel += "_" + GAHelper.ChannelId2Name(GameFramework.GameConfig.ChannelId);
			}
			// _gameAnalysisParams must have loaded here, because AppId is read from it without a
			// null check.
			TalkingDataGA.OnStart(_gameAnalysisParams.AppId, channel);
			// Runs after OnStart, so the SDK has already been started when verbose logging is
			// turned off.
			TalkingDataGA.SetVerboseLogDisabled();
        }
		private static XLua.DelegateBridge __Hotfix0_Login;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void Login()
        {
			if (null != __Hotfix0_Login) {
				__Hotfix0_Login.__Gen_Delegate_Imp4();
				return;
			}
			
            // Every event path checks _account, so until Login runs, OnEvent drops all events and
            // the charge methods report nothing.
            _account = TDGAAccount.SetAccount(Identifys.UserId);
            // Name and level come from the UserProfile singleton at the moment of login. Later
            // level changes reach the account only through SetLevel. Calling Login again replaces
            // _account with a new account object.
            _account.SetAccountName(Singleton<UserProfile>.Inst.UserAlias);
            _account.SetLevel(Singleton<UserProfile>.Inst.Level);
        }
		private static XLua.DelegateBridge __Hotfix0_OnEvent;
		
        /// <summary>
        /// The single exit to TalkingDataGA.OnEvent. Every consume, reward and custom event in this
        /// class passes through here, so the null checks below apply to all of them.
        /// </summary>
        private static void OnEvent(string eventName, System.Collections.Generic.Dictionary<string, object> parameters, bool needAppendExtraParams)
        {
			if (null != __Hotfix0_OnEvent) {
				__Hotfix0_OnEvent.__Gen_Delegate_Imp107(eventName, parameters, needAppendExtraParams);
				return;
			}
			
            // Events are silently dropped when there is no name or no logged-in account. Callers
            // that pass an empty event name, such as an unknown consume type, still get through
            // this check.
            if (eventName == null) { return; }
            if (_account == null) { return; }
            // A null parameter map is replaced so that AppendExtraParams and the SDK always
            // receive a dictionary.
            if (parameters == null) { parameters = new System.Collections.Generic.Dictionary<string, object>(); }
            if (needAppendExtraParams) { AppendExtraParams(parameters); }
            
            // The dictionary sent is the caller's own. When extra params are on, the caller's map
            // itself gains the bucket keys, because AppendExtraParams writes into it rather than
            // into a copy.
            TalkingDataGA.OnEvent(eventName, parameters);
        }
		private static XLua.DelegateBridge __Hotfix0_OnCustomEvent;
		
        /// <summary>
        /// Used for events with a single value. arg may be a string label or a number, such as the
        /// 1 that the counter events pass.
        /// </summary>
        private static void OnCustomEvent(string eventName, object arg)
        {
			if (null != __Hotfix0_OnCustomEvent) {
				__Hotfix0_OnCustomEvent.__Gen_Delegate_Imp60(eventName, arg);
				return;
			}
			
            // Wraps a single value under one fixed key. The daily-task event is the only one sent
            // without the balance buckets.
            OnCustomEventWithKey(eventName, "参数", arg, eventName != "完成每日任务");
        }
		private static XLua.DelegateBridge __Hotfix0_OnCustomEventWithKey;
		
        /// <summary>
        /// Builds a one-entry map in which the caller's key names the parameter and arg is its
        /// value. The win-rate and plane-usage events use this to put a plane name or a medal
        /// bucket in the key.
        /// </summary>
        private static void OnCustomEventWithKey(string eventName, string key, object arg, bool needAppendExtraParams)
        {
			if (null != __Hotfix0_OnCustomEventWithKey) {
				__Hotfix0_OnCustomEventWithKey.__Gen_Delegate_Imp181(eventName, key, arg, needAppendExtraParams);
				return;
			}
			
            // A new dictionary is made on each call, so AppendExtraParams never writes into a map
            // shared between events.
            System.Collections.Generic.Dictionary<string, object> parameters
                = new System.Collections.Generic.Dictionary<string, object>() { { key, arg } };
            OnEvent(eventName, parameters, needAppendExtraParams);
        }
		private static XLua.DelegateBridge __Hotfix0_OnCustomEventWithParam;
		
        /// <summary>
        /// Hands a map built by the caller straight to OnEvent. The single-player mode records pass
        /// false, so their maps carry only the result entry and no balance buckets.
        /// </summary>
        private static void OnCustomEventWithParam(string eventName, System.Collections.Generic.Dictionary<string, object> parameters, bool needAppendExtraParams)
        {
			if (null != __Hotfix0_OnCustomEventWithParam) {
				__Hotfix0_OnCustomEventWithParam.__Gen_Delegate_Imp107(eventName, parameters, needAppendExtraParams);
				return;
			}
			
            OnEvent(eventName, parameters, needAppendExtraParams);
        }
		private static XLua.DelegateBridge __Hotfix0_AppendExtraParams;
		
        /// <summary>
        /// Adds bucketed snapshots of level and balances. The code overwrites these keys, so a
        /// caller's own values under the same names are replaced.
        /// </summary>
        private static void AppendExtraParams(System.Collections.Generic.Dictionary<string, object> parameters)
        {
			if (null != __Hotfix0_AppendExtraParams) {
				__Hotfix0_AppendExtraParams.__Gen_Delegate_Imp70(parameters);
				return;
			}
			
            // Level uses a step of 5 and the three balances use the default step of 100. For
            // example, level 12 reads "11-15", and 12 diamonds and 12 gold both read "0-100".
            parameters["等级区间"] = CalcInterval(Singleton<UserProfile>.Inst.Level, 5);
            parameters["钻石区间"] = CalcInterval(Singleton<UserProfile>.Inst.Diamond);
            parameters["金币区间"] = CalcInterval(Singleton<UserProfile>.Inst.Gold);
            parameters["勋章区间"] = CalcInterval(Singleton<UserProfile>.Inst.VSPoint);
        }
		private static XLua.DelegateBridge __Hotfix0_CalcInterval;
		
        /// <summary>
        /// Maps a value to a bucket label. The lower bound is shifted by one above the first
        /// bucket, so buckets do not share an edge. With step 100: 0 gives "0-100", 100 gives
        /// "101-200", 250 gives "201-300". With step 5: level 12 gives "11-15". Integer division
        /// truncates toward zero, so a negative value such as -50 gives "0-100".
        /// </summary>
        private static string CalcInterval(int value, int step = 100)
        {
			if (null != __Hotfix0_CalcInterval) {
				return __Hotfix0_CalcInterval.__Gen_Delegate_Imp494(value, step);
			}
			
            int lower = (value / step) * step;
            if (lower > 0) { ++lower; }
            // step must not be 0, or the division above throws DivideByZeroException; the callers
            // here pass 5, 100 or 1000. Below the first bucket, -150 gives lower -100 and upper 0,
            // so the label is "-100-0".
            int upper = ((value / step) + 1) * step;

            return lower + "-" + upper;
        }
		private static XLua.DelegateBridge __Hotfix0_SetLevel;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void SetLevel(int level)
        {
			if (null != __Hotfix0_SetLevel) {
				__Hotfix0_SetLevel.__Gen_Delegate_Imp9(level);
				return;
			}
			
            // The account level is only pushed when it changes. _preLevel starts at 0, so a first
            // call with 0 is skipped.
            if (_preLevel == level) { return; }

            _preLevel = level;
            // A level set before Login is remembered in _preLevel but never sent, because Login
            // reads the level from the profile itself.
            if (_account != null) { _account.SetLevel(level); }
        }
		private static XLua.DelegateBridge __Hotfix0_PurchaseIAP;
		
        /// <summary>
        /// Reports a completed store purchase twice: as a custom event naming the product, and as a
        /// diamond reward through GA_RewardPurchaseIAP.
        /// </summary>
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void PurchaseIAP(string productId)
        {
			if (null != __Hotfix0_PurchaseIAP) {
				__Hotfix0_PurchaseIAP.__Gen_Delegate_Imp70(productId);
				return;
			}
			
            IAP.IAPProduct product = Dravinix.CfgDataCollection.GetIAPProductCfgData(true).Take(productId);
            // A product id that is not found in the IAP config sends neither event.
            if (product != null)
            {
                // The label has the form "name(price元)", the same form ChargeRequest uses, so
                // purchase and charge reports share one product name.
                string eventName = string.Format("{0}({1}元)", GAHelper.GetIAPName(product.primaryKey), product.price_CNY);
                OnCustomEvent("IAP购买", eventName);
                // GA_RewardPurchaseIAP is Conditional too, but this call is kept because the
                // symbol is defined at the top of this file.
                GA_RewardPurchaseIAP(product);
            }
        }
		private static XLua.DelegateBridge __Hotfix0_ChargeRequest;
		
        /// <summary>
        /// Announces a paid order and starts its timer in RequestOrders. It must come before
        /// ChargeSuccess for the same order id, or that success is never reported. Without a
        /// logged-in account nothing is sent or tracked.
        /// </summary>
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void ChargeRequest(string orderId, string iapProductId)
        {
			if (null != __Hotfix0_ChargeRequest) {
				__Hotfix0_ChargeRequest.__Gen_Delegate_Imp60(orderId, iapProductId);
				return;
			}
			
            if (_account != null)
            {
                IAP.IAPProduct product = Dravinix.CfgDataCollection.GetIAPProductCfgData(true).Take(iapProductId);
                if (product != null)
                {
                    string iapName = string.Format("{0}({1}元)", GAHelper.GetIAPName(product.primaryKey), product.price_CNY);
                    float iapMoney = product.price_CNY;
                    string iapcurrencyType = "CNY";
                    // Virtual currency granted is the sum of every "diamond" entry in the
                    // product's resource list. Other resources are not counted.
                    int iapQuantity = 0;
                    // Example: a resource list holding diamond 60, gold 500 and diamond 6 gives a
                    // quantity of 66. Null entries and a null list are skipped, which leaves 0.
                    var iapResList = product.ResList;
                    if (iapResList != null)
                    {
                        foreach (var res in iapResList)
                        {
                            if (res != null && res.Id == "diamond")
                            {
                                iapQuantity += res.Amount;
                            }
                        }
                    }

                    // Free products (price 0 or less) are neither reported as a charge request nor
                    // tracked, so their ChargeSuccess later finds no entry and sends nothing.
                    if (iapMoney > 0)
                    {
                        // The channel name is looked up again here rather than taken from Init's
                        // channel string, so it holds only the channel part, without region or
                        // platform.
                        string channelName1 = GAHelper.ChannelId2Name(GameFramework.GameConfig.ChannelId);
                        TDGAVirtualCurrency.OnChargeRequest(orderId, iapName, iapMoney, iapcurrencyType, iapQuantity, channelName1);
                        // Records the request time in whole seconds, rounded up, keyed by order
                        // id. A repeated request for the same order overwrites the earlier time.
                        RequestOrders[orderId] = (int)Mathf.CeilToInt(Time.realtimeSinceStartup); 
                    }
                }
            }
        }
		private static XLua.DelegateBridge __Hotfix0_ChargeSuccess;
		
        /// <summary>
        /// Pairs with ChargeRequest through RequestOrders. An empty or null order id returns at
        /// once, and no coroutine is started.
        /// </summary>
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void ChargeSuccess(string orderId)
        {
			if (null != __Hotfix0_ChargeSuccess) {
				__Hotfix0_ChargeSuccess.__Gen_Delegate_Imp70(orderId);
				return;
			}
			
            // Reporting is deferred to a coroutine so the success can be held back until a minimum
            // time after the request.
            if (string.IsNullOrEmpty(orderId)) { return; }
            // The coroutine runs on the Invoker singleton. If that object is destroyed or its
            // GameObject deactivated before the wait ends, the routine stops, and the order stays
            // in RequestOrders unreported.
            MonoSingletonAC<Dravinix.Invoker>.Inst.StartCoroutine(_ChargeSuccess(orderId));
        }
		private static XLua.DelegateBridge __Hotfix0__ChargeSuccess;
		
        /// <summary>
        /// Because this is a plain method rather than an iterator, it checks the hot-patch slot as
        /// soon as it is called. ChargeSuccessRoutine, being an iterator, runs none of its body
        /// until StartCoroutine first advances it.
        /// </summary>
        private static System.Collections.IEnumerator _ChargeSuccess(string orderId)
        {
			if (null != __Hotfix0__ChargeSuccess) {
				return __Hotfix0__ChargeSuccess.__Gen_Delegate_Imp169(orderId);
			}
			
            return ChargeSuccessRoutine(orderId);
        }

        /// <summary>
        /// Waits one frame, then tops up the wait so that at least ChargeSuccessWaitingTime seconds
        /// pass between request and success. Example: waiting time 10, request at 100 (rounded up)
        /// and success at 104.7 (floored to 104) give a used time of 4, so it waits 6 more seconds.
        /// </summary>
        private static System.Collections.IEnumerator ChargeSuccessRoutine(string orderId)
        {
            // Because of this one-frame wait, a ChargeRequest made later in the same frame as
            // ChargeSuccess is still found in the lookup below.
            yield return null;

            // Orders not requested through ChargeRequest in this session are ignored, so success
            // is only reported for a tracked request.
            if (RequestOrders.ContainsKey(orderId))
            {
                // The request time was rounded up and the current time is rounded down, so
                // usedTime can come out almost 2 seconds short and the wait errs long, never
                // short. For example, a request at 99.1 is stored as 100, and at 100.9 usedTime is
                // 0. Both times come from realtimeSinceStartup, so Time.timeScale does not affect
                // the gap.
                int usedTime = Mathf.FloorToInt(Time.realtimeSinceStartup) - RequestOrders[orderId];
                if (usedTime < _gameAnalysisParams.ChargeSuccessWaitingTime)
                {
                    float waitSec = _gameAnalysisParams.ChargeSuccessWaitingTime - usedTime;
                    yield return Yielders.GetWaitForSecondsRealtime(waitSec);
                }
                // The order is removed before reporting, so a later duplicate success for the same
                // order sends nothing.
                RequestOrders.Remove(orderId);
                // The account is checked after the wait, so if no account exists by then, the
                // order is removed without being reported.
                if (_account != null)
                    TDGAVirtualCurrency.OnChargeSuccess(orderId);
            }
        }
		private static XLua.DelegateBridge __Hotfix0_GiveConsumData;
		
        /// <summary>
        /// Lets callers holding a raw type string and an amount use the consume path. It builds a
        /// ResCost and hands it straight to CollectGenConsumeEvent.
        /// </summary>
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void GiveConsumData(string type, int amount, string detail)
        {
			if (null != __Hotfix0_GiveConsumData) {
				__Hotfix0_GiveConsumData.__Gen_Delegate_Imp192(type, amount, detail);
				return;
			}
			
            Dravinix.ResCost cost = new Dravinix.ResCost(type, amount);
            CollectGenConsumeEvent(cost, detail);
        }
		private static XLua.DelegateBridge __Hotfix0_CollectGenConsumeEvent;
		
        /// <summary>
        /// Reports spending of one currency. Zero or negative amounts are skipped. A type not in
        /// the switch leaves the event name empty, so the event is sent with an empty name rather
        /// than dropped.
        /// </summary>
        public static void CollectGenConsumeEvent(Dravinix.ResCost cost, string detail)
        {
			if (null != __Hotfix0_CollectGenConsumeEvent) {
				__Hotfix0_CollectGenConsumeEvent.__Gen_Delegate_Imp60(cost, detail);
				return;
			}
			
            if (cost.CostValue <= 0) { return; }
            // This method has no Conditional attribute, so calls to it stay in every build, and
            // only the checks in OnEvent hold the events back.
            var param = new System.Collections.Generic.Dictionary<string, object>();
            string eventName = string.Empty;
            switch (cost.CostType)
            {
                case "diamond":
                    eventName = "消耗虚拟币钻石";
                    break;
                case "gold":
                    eventName = "消耗金币";
                    break;
                case "darkCrystal":
                    eventName = "消耗黑暗能量水晶";
                    break;
                case "powerFragment":
                    eventName = "消耗能量颗粒";
                    break;
                case "powerShard":
                    eventName = "消耗能量碎片";
                    break;
                case "powerCrystal":
                    eventName = "消耗能量水晶";
                    break;
                case "coinF":
                    eventName = "消耗友谊币";
                    break;
                case "coinL":
                    eventName = "消耗幸运币";
                    break;
                case "keyC":
                    eventName = "消耗宝箱钥匙";
                    break;
            }
            // Detail and amount are the only event-specific entries. With needAppendExtraParams
            // true, OnEvent then adds the level and balance buckets to the same map.
            param["细节"] = detail;
            param["数量"] = cost.CostValue;

            OnEvent(eventName, param, needAppendExtraParams:true);
        }
		private static XLua.DelegateBridge __Hotfix0_ConsumeCurrency;
		
        /// <summary>
        /// Records a diamond spend as one item purchase, named by the enum member's name and priced
        /// at the diamond amount.
        /// </summary>
        private static void ConsumeCurrency(ConsumePoint consumePoint, int diamondNumber)
        {
			if (null != __Hotfix0_ConsumeCurrency) {
				__Hotfix0_ConsumeCurrency.__Gen_Delegate_Imp1060(consumePoint, diamondNumber);
				return;
			}
			
            // ToString on an enum gives the member's name, and that name is the item label
            // TDGAItem receives. Renaming a ConsumePoint member therefore changes the reported
            // item.
            string item = consumePoint.ToString();
            // The quantity is always 1 and the price is the diamond count, so an action paying 300
            // diamonds records one item priced at 300.
            TDGAItem.OnPurchase(item, 1, diamondNumber);
        }
		private static XLua.DelegateBridge __Hotfix0_NeedMoreMoneyRecord;
		
        /// <summary>
        /// Sends detail under the fixed key that OnCustomEvent uses, with the balance buckets
        /// attached.
        /// </summary>
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void NeedMoreMoneyRecord(string detail)
        {
			if (null != __Hotfix0_NeedMoreMoneyRecord) {
				__Hotfix0_NeedMoreMoneyRecord.__Gen_Delegate_Imp70(detail);
				return;
			}
			
            OnCustomEvent("虚拟币钻石消耗—代扣钻石记录", detail);
        }
		private static XLua.DelegateBridge __Hotfix0_GA_ChangeName;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void GA_ChangeName(Dravinix.ResCost cost, bool flag)
        {
			if (null != __Hotfix0_GA_ChangeName) {
				__Hotfix0_GA_ChangeName.__Gen_Delegate_Imp76(cost, flag);
				return;
			}
			
            // Only diamond costs count toward the item-purchase record, but the consume event
            // below is still sent whatever the currency. The same pattern repeats in the purchase
            // methods that follow.
            if (cost.CostType == "diamond")
            {
                ConsumeCurrency(ConsumePoint.付费改名, cost.CostValue);
            }

            // flag true means the rename card was missing and diamonds made up the difference.
            // Only then is the spend recorded.
            if (flag == true)
            {
                CollectGenConsumeEvent(cost, "付费个人改名");

                OnCustomEvent("个人改名", "改名卡不足钻石直接补足");
            }
            else
            {
                OnCustomEvent("个人改名", "使用改名卡改名");
            }
        }
		private static XLua.DelegateBridge __Hotfix0_GA_ChangeTeamName;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void GA_ChangeTeamName(Dravinix.ResCost cost, bool flag)
        {
			if (null != __Hotfix0_GA_ChangeTeamName) {
				__Hotfix0_GA_ChangeTeamName.__Gen_Delegate_Imp76(cost, flag);
				return;
			}
			
            // Unlike GA_ChangeName, this method makes no item-purchase record even for diamonds.
            // It sends the consume event only when flag is true.
            if (flag == true)
            {
                CollectGenConsumeEvent(cost, "付费战队改名");

                OnCustomEvent("战队改名", "战队改名卡不足钻石直接补足");
            }
            else
            {
                OnCustomEvent("战队改名", "使用战队改名卡改名");
            }
        }
		private static XLua.DelegateBridge __Hotfix0_GA_PurchaseAvatar;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void GA_PurchaseAvatar(Dravinix.ResCost cost, string avatarId)
        {
			if (null != __Hotfix0_GA_PurchaseAvatar) {
				__Hotfix0_GA_PurchaseAvatar.__Gen_Delegate_Imp60(cost, avatarId);
				return;
			}
			
            if (cost.CostType == "diamond")
            {
                ConsumeCurrency(ConsumePoint.购买头像, cost.CostValue);
            }
            CollectGenConsumeEvent(cost, "购买头像");

            // avatarId is sent as it is, joined to a fixed prefix, without being looked up as a
            // name.
            OnCustomEvent("购买头像", "头像_" + avatarId);
        }
		private static XLua.DelegateBridge __Hotfix0_GA_PurchaseStoreItem;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void GA_PurchaseStoreItem(Dravinix.ResCost cost, string resId)
        {
			if (null != __Hotfix0_GA_PurchaseStoreItem) {
				__Hotfix0_GA_PurchaseStoreItem.__Gen_Delegate_Imp60(cost, resId);
				return;
			}
			
            if (cost.CostType == "diamond")
            {
                ConsumeCurrency(ConsumePoint.购买商品, cost.CostValue);
            }
            // No custom event follows. The item name appears only inside the consume detail, and
            // resId itself is never sent.
            CollectGenConsumeEvent(cost, "购买商品" + GAHelper.GetItemNamebyResId(resId));
        }
		private static XLua.DelegateBridge __Hotfix0_GA_PurchasePlaneCoat;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void GA_PurchasePlaneCoat(Dravinix.ResCost cost, int coatId)
        {
			if (null != __Hotfix0_GA_PurchasePlaneCoat) {
				__Hotfix0_GA_PurchasePlaneCoat.__Gen_Delegate_Imp58(cost, coatId);
				return;
			}
			
            if (cost.CostType == "diamond")
            {
                ConsumeCurrency(ConsumePoint.购买涂装, cost.CostValue);
            }

            // The coat name is looked up once and used both in the consume detail and as the
            // custom event value.
            string coatName = GAHelper.GetCoatName(coatId);
            CollectGenConsumeEvent(cost, "购买涂装_" + coatName);

            OnCustomEvent("购买涂装_", coatName);
        }
		private static XLua.DelegateBridge __Hotfix0_GA_GivePlaneToOther;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void GA_GivePlaneToOther(Dravinix.ResCost cost, int planeId)
        {
			if (null != __Hotfix0_GA_GivePlaneToOther) {
				__Hotfix0_GA_GivePlaneToOther.__Gen_Delegate_Imp58(cost, planeId);
				return;
			}
			
            // Gifts make no item-purchase record, whatever the currency. Only the consume event
            // and the custom event are sent, and GA_GiveCoatToOther below follows the same shape
            // for coats.
            string planeName = GAHelper.GetPlaneName(planeId);
            CollectGenConsumeEvent(cost, "赠送飞机" + planeName);

            OnCustomEvent("赠送飞机", planeName);
        }
		private static XLua.DelegateBridge __Hotfix0_GA_GiveCoatToOther;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void GA_GiveCoatToOther(Dravinix.ResCost cost, int coatId)
        {
			if (null != __Hotfix0_GA_GiveCoatToOther) {
				__Hotfix0_GA_GiveCoatToOther.__Gen_Delegate_Imp58(cost, coatId);
				return;
			}
			
            string coatName = GAHelper.GetCoatName(coatId);
            CollectGenConsumeEvent(cost, "赠送涂装" + coatName);

            OnCustomEvent("赠送涂装", coatName);
        }
		private static XLua.DelegateBridge __Hotfix0_GA_DailyPeriod;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void GA_DailyPeriod(int i)
        {
			if (null != __Hotfix0_GA_DailyPeriod) {
				__Hotfix0_GA_DailyPeriod.__Gen_Delegate_Imp9(i);
				return;
			}
			
            // i equal to 1 picks the first label. Every other value, including 0 and negatives,
            // picks the second.
            OnCustomEvent("运营活动", i == 1 ? "午间登陆" : "晚间登陆");
        }
		private static XLua.DelegateBridge __Hotfix0_GA_PurchaseGoldHelmet;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void GA_PurchaseGoldHelmet(int ticketId)
        {
			if (null != __Hotfix0_GA_PurchaseGoldHelmet) {
				__Hotfix0_GA_PurchaseGoldHelmet.__Gen_Delegate_Imp9(ticketId);
				return;
			}
			
            // The ticket is used without a null check, so ticketId must exist in the golden helmet
            // config.
            var ticket = Dravinix.CfgDataCollection.GetGoldenHelmetCfgData(true).GetTicket(ticketId);
            // The price is always taken as diamonds from config. ticketId 1 gets the first label,
            // and every other id gets the second.
            Dravinix.ResCost cost = new Dravinix.ResCost("diamond", ticket.price);
            string helmetTicket = ticketId == 1 ? "进阶版金头盔" : "进阶版钻石等级包";
            // The cost is in diamonds, but no ConsumeCurrency call is made here, so this spend
            // reaches only the consume event and not the item-purchase record.
            CollectGenConsumeEvent(cost, "金头盔购买" + helmetTicket);

            OnCustomEvent("进阶金头盔", helmetTicket);
        }
		private static XLua.DelegateBridge __Hotfix0_GA_PurchaseGoldhHelmetLevel;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void GA_PurchaseGoldhHelmetLevel(Dravinix.ResCost cost)
        {
			if (null != __Hotfix0_GA_PurchaseGoldhHelmetLevel) {
				__Hotfix0_GA_PurchaseGoldhHelmetLevel.__Gen_Delegate_Imp70(cost);
				return;
			}
			
            CollectGenConsumeEvent(cost, "金头盔购买金头盔积分（等级）");
            OnCustomEvent("进阶金头盔", "金头盔积分（等级）");
        }
		private static XLua.DelegateBridge __Hotfix0_GA_PurchaseChat;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void GA_PurchaseChat(Dravinix.ResCost cost)
        {
			if (null != __Hotfix0_GA_PurchaseChat) {
				__Hotfix0_GA_PurchaseChat.__Gen_Delegate_Imp70(cost);
				return;
			}
			
            if (cost.CostType == "diamond")
            {
                ConsumeCurrency(ConsumePoint.世界聊天, cost.CostValue);
            }
            // Sends no custom event, only the consume event and, for diamonds, the item-purchase
            // record.
            CollectGenConsumeEvent(cost, "世界聊天室发言");
        }
		private static XLua.DelegateBridge __Hotfix0_GA_PurchaseAvatarBox;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void GA_PurchaseAvatarBox(Dravinix.ResCost cost, string id, int type)
        {
			if (null != __Hotfix0_GA_PurchaseAvatarBox) {
				__Hotfix0_GA_PurchaseAvatarBox.__Gen_Delegate_Imp155(cost, id, type);
				return;
			}
			
            if (cost.CostType == "diamond")
            {
                ConsumeCurrency(ConsumePoint.购买头像框, cost.CostValue);
            }
            // GetAvatarBoxName is called twice with the same id and type: once for the consume
            // detail and once for the custom event value.
            CollectGenConsumeEvent(cost, "购买头像框" + GAHelper.GetAvatarBoxName(id, type));
            OnCustomEvent("购买头像框", "头像框_" + GAHelper.GetAvatarBoxName(id, type));
        }
		private static XLua.DelegateBridge __Hotfix0_GA_PurchasePlane;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void GA_PurchasePlane(Dravinix.ResCost cost, int planeCode, int flag)
        {
			if (null != __Hotfix0_GA_PurchasePlane) {
				__Hotfix0_GA_PurchasePlane.__Gen_Delegate_Imp73(cost, planeCode, flag);
				return;
			}
			
            string planeName = GAHelper.GetPlaneName(planeCode);

            // Only flags 1 and 2 record the spend. Any other flag sends just the purchase event
            // below, with no cost.
            switch (flag)
            {
                case 1:
                    {
                        if (cost.CostType == "diamond")
                        {
                            ConsumeCurrency(ConsumePoint.普通购买飞机, cost.CostValue);
                        }

                        CollectGenConsumeEvent(cost, "购买飞机_" + planeName);
                        break;
                    }
                case 2:
                    {
                        if (cost.CostType == "diamond")
                        {
                            ConsumeCurrency(ConsumePoint.提前购买飞机, cost.CostValue);
                        }

                        CollectGenConsumeEvent(cost, "提前购买飞机_" + planeName);
                        break;
                    }
            }

            OnCustomEvent("购买飞机", planeName);
        }
		private static XLua.DelegateBridge __Hotfix0_GA_UpgradeTech;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void GA_UpgradeTech(System.Collections.Generic.List<Dravinix.ResCost> priceList, int planeCode, int techPos, int step)
        {
			if (null != __Hotfix0_GA_UpgradeTech) {
				__Hotfix0_GA_UpgradeTech.__Gen_Delegate_Imp283(priceList, planeCode, techPos, step);
				return;
			}
			
            Dravinix.PlaneNature planeNature = Dravinix.CfgDataCollection.GetPlaneParameterCfgData(true).GetPlaneParameter(planeCode).Nature;
            string eventName = string.Empty;

            Dravinix.TechnologyAttr techAttr = Dravinix.CfgDataCollection.GetTechAttrCfgData(true).GetTechnologyAttr(techPos);
            string planeName = GAHelper.GetPlaneName(planeCode);
            string techName = GAHelper.GetTechName(techAttr.Id);
            // The step shown in the label is one-based, so step 0 appears as level 1.
            eventName = "升级" + planeName + "_" + techName + "_" + (step + 1);

            int totalUsedDiamond = 0;
            // Each cost is reported on its own, while diamond costs are also summed into a single
            // item-purchase record, so a multi-currency upgrade gives one purchase entry.
            foreach (Dravinix.ResCost cost in priceList)
            {
                // Compares with the enum member's name, which the language makes the text
                // "diamond", the same string other methods use as a literal.
                if (cost.CostType == Dravinix.CostType.diamond.ToString())
                {
                    totalUsedDiamond += cost.CostValue;
                }

                CollectGenConsumeEvent(cost, eventName);
            }
            // Example: costs of diamond 50, gold 2000 and diamond 30 send three consume events and
            // one item purchase of 80 diamonds. A gold-only upgrade sends no item purchase.
            if (totalUsedDiamond > 0)
            {
                ConsumeCurrency(ConsumePoint.升级科技, totalUsedDiamond);
            }

            OnCustomEvent("升级飞机科技", eventName);
        }
		private static XLua.DelegateBridge __Hotfix0_GA_PurchaseWeapon;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void GA_PurchaseWeapon(Dravinix.ResCost cost, int weaponCode)
        {
			if (null != __Hotfix0_GA_PurchaseWeapon) {
				__Hotfix0_GA_PurchaseWeapon.__Gen_Delegate_Imp58(cost, weaponCode);
				return;
			}
			
            if (cost.CostType == "diamond")
            {
                ConsumeCurrency(ConsumePoint.购买武器, cost.CostValue);
            }

            string weaponName = GAHelper.GetWeaponName(weaponCode);
            // The consume detail is the bare weapon name with no prefix, while the other purchase
            // methods put a label before the name.
            CollectGenConsumeEvent(cost, weaponName);

            OnCustomEvent("购买武器", weaponName);
        }
		private static XLua.DelegateBridge __Hotfix0_GA_UpgradeTeam;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void GA_UpgradeTeam(Dravinix.ResCost cost)
        {
			if (null != __Hotfix0_GA_UpgradeTeam) {
				__Hotfix0_GA_UpgradeTeam.__Gen_Delegate_Imp70(cost);
				return;
			}
			
            if (cost.CostType == "diamond")
            {
                ConsumeCurrency(ConsumePoint.扩充战队, cost.CostValue);
            }
            
            CollectGenConsumeEvent(cost, "扩充战队");
            // The value is the number 1, so each call counts once. GA_CreateTeam below uses the
            // same form.
            OnCustomEvent("扩充战队", 1);
        }
		private static XLua.DelegateBridge __Hotfix0_GA_PurchaseVip;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void GA_PurchaseVip(Dravinix.ResCost cost, int vipId)
        {
			if (null != __Hotfix0_GA_PurchaseVip) {
				__Hotfix0_GA_PurchaseVip.__Gen_Delegate_Imp58(cost, vipId);
				return;
			}
			
            // vipInfo is used without a null check, so vipId must exist in the VIP config.
            Dravinix.VipCfgInfo vipInfo = Dravinix.CfgDataCollection.GetVipCfgData(true).GetVipCfgInfo(vipId);
            // sustain is in seconds, and dividing by a double gives days that may be fractional.
            // For example, 604800 gives "7天", and 129600 gives "1.5天".
            string eventName = "购买高级账号" + (vipInfo.sustain / (24 * 60 * 60d)) + "天";
            if (cost.CostType == Dravinix.CostType.diamond.ToString())
            {
                ConsumeCurrency(ConsumePoint.购买Vip, cost.CostValue);
            }

            // The custom event is sent before the consume event, the reverse of the other purchase
            // methods. Both carry the same day label.
            OnCustomEvent("购买高级账号", eventName);

            CollectGenConsumeEvent(cost, eventName);
        }
		private static XLua.DelegateBridge __Hotfix0_GA_UserVipCard;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void GA_UserVipCard(int day)
        {
			if (null != __Hotfix0_GA_UserVipCard) {
				__Hotfix0_GA_UserVipCard.__Gen_Delegate_Imp9(day);
				return;
			}
			
            // day is written straight after the label with no separator, so day 3 ends the value
            // with 3.
            OnCustomEvent("购买高级账号体验卡", string.Format("高级账号体验卡{0}", day));
        }
		private static XLua.DelegateBridge __Hotfix0_GA_CreateTeam;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void GA_CreateTeam(Dravinix.ResCost cost)
        {
			if (null != __Hotfix0_GA_CreateTeam) {
				__Hotfix0_GA_CreateTeam.__Gen_Delegate_Imp70(cost);
				return;
			}
			
            // No item-purchase record is made here, even when the cost is in diamonds.
            CollectGenConsumeEvent(cost, "创建战队");
            OnCustomEvent("创建战队", 1);
        }
		private static XLua.DelegateBridge __Hotfix0_GA_CreateEquipment;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void GA_CreateEquipment(Dravinix.ResCost cost, int planeId, int equipType)
        {
			if (null != __Hotfix0_GA_CreateEquipment) {
				__Hotfix0_GA_CreateEquipment.__Gen_Delegate_Imp73(cost, planeId, equipType);
				return;
			}
			
            // The consume detail holds the raw equipType number, while the custom event value uses
            // the plane and equipment names.
            CollectGenConsumeEvent(cost, "制造装备_" + equipType);
            OnCustomEvent("制造装备", "制造_" + GAHelper.GetPlaneName(planeId) + "_" + GAHelper.GetEquipmentName(equipType));
        }
		private static XLua.DelegateBridge __Hotfix0_GA_StrengthenEquipment;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void GA_StrengthenEquipment(Dravinix.ResCost cost, int planeId, int equipType, int equipLevel, bool isMaxLevel)
        {
			if (null != __Hotfix0_GA_StrengthenEquipment) {
				__Hotfix0_GA_StrengthenEquipment.__Gen_Delegate_Imp1061(cost, planeId, equipType, equipLevel, isMaxLevel);
				return;
			}
			
            // isMaxLevel picks one of two labels. That label becomes the custom event name and
            // also the prefix of both details.
            string eventName = isMaxLevel ? "进阶装备" : "强化装备";
            CollectGenConsumeEvent(cost, eventName + "_" + GAHelper.GetEquipmentName(equipType));

            OnCustomEvent(eventName, eventName + "_" + GAHelper.GetPlaneName(planeId) + "_" + GAHelper.GetEquipmentName(equipType));
        }
		private static XLua.DelegateBridge __Hotfix0_CollectGenRewardEventByCost;
		
        /// <summary>
        /// Unpacks a ResCost into its type and amount, so reward callers that hold a cost share the
        /// type switch of CollectGenRewardEventByTypeAndAmount.
        /// </summary>
        private static void CollectGenRewardEventByCost(Dravinix.ResCost cost, string detail)
        {
			if (null != __Hotfix0_CollectGenRewardEventByCost) {
				__Hotfix0_CollectGenRewardEventByCost.__Gen_Delegate_Imp60(cost, detail);
				return;
			}
			
            CollectGenRewardEventByTypeAndAmount(cost.CostType, cost.CostValue, detail);
        }
		private static XLua.DelegateBridge __Hotfix0_CollectGenRewardEventByTypeAndAmount;
		
        /// <summary>
        /// Reports an earned currency. Types not listed, including "coinF", produce no event.
        /// Unlike the consume path, zero and negative amounts are not filtered out here.
        /// </summary>
        private static void CollectGenRewardEventByTypeAndAmount(string costType, int costAmount, string detail)
        {
			if (null != __Hotfix0_CollectGenRewardEventByTypeAndAmount) {
				__Hotfix0_CollectGenRewardEventByTypeAndAmount.__Gen_Delegate_Imp192(costType, costAmount, detail);
				return;
			}
			
            var param = new System.Collections.Generic.Dictionary<string, object>();
            string eventName = string.Empty;
            // Callers pass CostType member names through ToString. For gold, diamond and the other
            // cases listed, the language makes those names the same strings as the case labels.
            switch (costType)
            {
                case "diamond":
                    eventName = "奖励钻石";
                    break;
                case "gold":
                    eventName = "奖励金币";
                    break;
                case "darkCrystal":
                    eventName = "奖励黑暗水晶";
                    break;
                case "powerCrystal":
                    eventName = "奖励能量水晶";
                    break;
                case "powerFragment":
                    eventName = "奖励能量颗粒";
                    break;
                case "powerShard":
                    eventName = "奖励能量碎片";
                    break;
                case "coinL":
                    eventName = "奖励幸运币";
                    break;
                case "keyC":
                    eventName = "奖励幸运钥匙";
                    break;
            }

            // An empty name means the type matched no case. The consume path still sends such
            // events with an empty name; this reward path does not.
            if (!string.IsNullOrEmpty(eventName))
            {
                param["细节"] = detail;
                param["数量"] = costAmount;

                OnEvent(eventName, param, needAppendExtraParams:true);
            }
        }
		private static XLua.DelegateBridge __Hotfix0_Reward_FirstSharePlane;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void Reward_FirstSharePlane(int rewardDiamond)
        {
			if (null != __Hotfix0_Reward_FirstSharePlane) {
				__Hotfix0_Reward_FirstSharePlane.__Gen_Delegate_Imp9(rewardDiamond);
				return;
			}
			
            // The amount is always reported as diamonds. Zero or negative amounts still send,
            // because the reward path does not filter them.
            CollectGenRewardEventByTypeAndAmount("diamond", rewardDiamond, "首次分享游戏");
        }
		private static XLua.DelegateBridge __Hotfix0_Reward_PlayerUpgrade;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void Reward_PlayerUpgrade(Dravinix.ResCost reward)
        {
			if (null != __Hotfix0_Reward_PlayerUpgrade) {
				__Hotfix0_Reward_PlayerUpgrade.__Gen_Delegate_Imp70(reward);
				return;
			}
			
            CollectGenRewardEventByCost(reward, "玩家升级奖励");
        }
		private static XLua.DelegateBridge __Hotfix0_Reward_NewPlayerRegister;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void Reward_NewPlayerRegister()
        {
			if (null != __Hotfix0_Reward_NewPlayerRegister) {
				__Hotfix0_Reward_NewPlayerRegister.__Gen_Delegate_Imp4();
				return;
			}
			
            // Fixed registration grant amounts are reported here and are not read from config.
            CollectGenRewardEventByTypeAndAmount("diamond", 20, "新玩家注册");
            CollectGenRewardEventByTypeAndAmount("gold", 1800, "新玩家注册");
        }
		private static XLua.DelegateBridge __Hotfix0_GA_RecieveAchievement;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void GA_RecieveAchievement(int achievementId, int rewardNum)
        {
			if (null != __Hotfix0_GA_RecieveAchievement) {
				__Hotfix0_GA_RecieveAchievement.__Gen_Delegate_Imp351(achievementId, rewardNum);
				return;
			}
			
            // The achievement is used without a null check. Its tag, not the id, is the key for
            // both the name lookup and the star count.
            Dravinix.Achievement ach = Dravinix.CfgDataCollection.GetAchievementCfgData(true).GetAchievement(achievementId);
            string achTag = ach.tag;
            string achName = GAHelper.GetAchievementName(achTag);
            // rewardNum is always treated as diamonds, whatever the achievement grants.
            CollectGenRewardEventByCost(new Dravinix.ResCost(Dravinix.CostType.diamond.ToString(), rewardNum), "完成成就" + achName);

            // The star count is read after the reward is reported and reflects whatever
            // AchievementProfile holds at this call.
            int achAchievedNum = Dravinix.ProfileMgr.AchievementProfile.GetStarNum(achTag);
            OnCustomEvent("完成成就", achName + "_" + achAchievedNum);
        }
		private static XLua.DelegateBridge __Hotfix0_RecordGoldHelmet;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void RecordGoldHelmet(string title, string missionName)
        {
			if (null != __Hotfix0_RecordGoldHelmet) {
				__Hotfix0_RecordGoldHelmet.__Gen_Delegate_Imp60(title, missionName);
				return;
			}
			
            // The caller's title becomes the event name, so each distinct title shows up as a
            // separate event with missionName as its value. RecordLuckyChestRwd follows the same
            // pattern.
            OnCustomEvent(title, missionName);
        }
		private static XLua.DelegateBridge __Hotfix0_GA_RecieveDailyCommonTask;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void GA_RecieveDailyCommonTask(int taskId)
        {
			if (null != __Hotfix0_GA_RecieveDailyCommonTask) {
				__Hotfix0_GA_RecieveDailyCommonTask.__Gen_Delegate_Imp9(taskId);
				return;
			}
			
            // The record's own id, not taskId, is the key for the name lookup.
            var task = Dravinix.ProfileMgr.DailyTaskProfile.GetDailyTaskRecordDetail(taskId);
            string taskName = GAHelper.GetDailyCommonTaskName(task.id);

            // The level bracket is part of the event value, and this event is sent without the
            // balance buckets, as chosen in OnCustomEvent.
            OnCustomEvent("完成每日任务", GetPlayerLevel() + "完成" + taskName);
        }
		private static XLua.DelegateBridge __Hotfix0_GetPlayerLevel;
		
        private static string GetPlayerLevel()
        {
			if (null != __Hotfix0_GetPlayerLevel) {
				return __Hotfix0_GetPlayerLevel.__Gen_Delegate_Imp19();
			}
			
            // Reads the profile at call time. Levels below 1, such as 0, also fall in the first
            // bracket.
            int level = Singleton<UserProfile>.Inst.Level;

            // Three fixed brackets. Any level of 30 or more, even above 99, is labelled "30-99级".
            if (level < 10)
            {
                return "1-9级";
            }
            if (level < 30)
            {
                return "10-29级";
            }

            return "30-99级";
        }
		private static XLua.DelegateBridge __Hotfix0_GA_ReceiveTeamSeasonReward;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void GA_ReceiveTeamSeasonReward(int diamond)
        {
			if (null != __Hotfix0_GA_ReceiveTeamSeasonReward) {
				__Hotfix0_GA_ReceiveTeamSeasonReward.__Gen_Delegate_Imp9(diamond);
				return;
			}
			
            CollectGenRewardEventByTypeAndAmount(Dravinix.CostType.diamond.ToString(), diamond, "战队赛季奖励");
        }
		private static XLua.DelegateBridge __Hotfix0_GA_RewardPurchaseIAP;
		
        /// <summary>
        /// Private and Conditional. Its only caller is PurchaseIAP, and that call compiles because
        /// the symbol is defined at the top of this file. ResList must hold at least one entry,
        /// because the first one is read without a check.
        /// </summary>
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        private static void GA_RewardPurchaseIAP(IAP.IAPProduct iapProduct)
        {
			if (null != __Hotfix0_GA_RewardPurchaseIAP) {
				__Hotfix0_GA_RewardPurchaseIAP.__Gen_Delegate_Imp70(iapProduct);
				return;
			}
			
            if (iapProduct != null)
            {
                // Assumes the first resource of the product is the diamond grant. Unlike
                // ChargeRequest, it does not sum the diamond entries.
                CollectGenRewardEventByTypeAndAmount(Dravinix.CostType.diamond.ToString(), iapProduct.ResList[0].Amount, "IAP购买");
            }
        }
		private static XLua.DelegateBridge __Hotfix0_Reward_Contents;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void Reward_Contents(System.Collections.Generic.List<RewardContentItem> chestContents, string rewardFrom)
        {
			if (null != __Hotfix0_Reward_Contents) {
				__Hotfix0_Reward_Contents.__Gen_Delegate_Imp60(chestContents, rewardFrom);
				return;
			}
			
            // Each item is reported as its own event, in list order. A null list throws when the
            // loop starts.
            foreach (var item in chestContents)
            {
                Reward_Content(item, rewardFrom);
            }
        }
		private static XLua.DelegateBridge __Hotfix0_Reward_Content;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void Reward_Content(RewardContentItem chestContent, string rewardSource)
        {
			if (null != __Hotfix0_Reward_Content) {
				__Hotfix0_Reward_Content.__Gen_Delegate_Imp60(chestContent, rewardSource);
				return;
			}
			
            // Chest keys go to their own event, because the generic reward path has no key event
            // with a source breakdown. Unknown types are ignored.
            switch (chestContent.k1)
            {
                case "gold":
                    // Each case passes the CostType member's name, which for these members is the
                    // same text as the chest's type string. Types left out here, coinF among them,
                    // fall to the default and send nothing.
                    CollectGenRewardEventByTypeAndAmount(Dravinix.CostType.gold.ToString(), chestContent.amount, rewardSource);
                    break;
                case "diamond":
                    CollectGenRewardEventByTypeAndAmount(Dravinix.CostType.diamond.ToString(), chestContent.amount, rewardSource);
                    break;
                case "darkCrystal":
                    CollectGenRewardEventByTypeAndAmount(Dravinix.CostType.darkCrystal.ToString(), chestContent.amount, rewardSource);
                    break;
                case "powerCrystal":
                    CollectGenRewardEventByTypeAndAmount(Dravinix.CostType.powerCrystal.ToString(), chestContent.amount, rewardSource);
                    break;
                case "powerFragment":
                    CollectGenRewardEventByTypeAndAmount(Dravinix.CostType.powerFragment.ToString(), chestContent.amount, rewardSource);
                    break;
                case "powerShard":
                    CollectGenRewardEventByTypeAndAmount(Dravinix.CostType.powerShard.ToString(), chestContent.amount, rewardSource);
                    break;
                case "coinL":
                    CollectGenRewardEventByTypeAndAmount(Dravinix.CostType.coinL.ToString(), chestContent.amount, rewardSource);
                    break;
                case "keyC":
                    RewardChestKey(chestContent.amount, rewardSource);
                    break;
                default:
                    break;
            }
        }
		private static XLua.DelegateBridge __Hotfix0_GiveData;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void GiveData(string type, int amount, string rewardSource)
        {
			if (null != __Hotfix0_GiveData) {
				__Hotfix0_GiveData.__Gen_Delegate_Imp192(type, amount, rewardSource);
				return;
			}
			
            // Wraps the raw type and amount in a RewardContentItem, so they follow the same
            // routing as chest contents, including the separate chest-key event.
            RewardContentItem item = new RewardContentItem();
            item.k1 = type;
            item.amount = amount;

            Reward_Content(item, rewardSource);
        }
		private static XLua.DelegateBridge __Hotfix0_RewardChestKey;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void RewardChestKey(int amount, string rewardSource)
        {
			if (null != __Hotfix0_RewardChestKey) {
				__Hotfix0_RewardChestKey.__Gen_Delegate_Imp381(amount, rewardSource);
				return;
			}
			
            var param = new System.Collections.Generic.Dictionary<string, object>();
            param["来源"] = rewardSource;
            // The source is written both as a value and as a key that holds the amount, so
            // per-source totals can be read from the key.
            param[rewardSource] = amount;

            // Example: source "shop" and amount 3 give a source entry holding "shop" and a "shop"
            // key holding 3, and the bucket keys are then added.
            OnEvent("奖励宝箱钥匙", param, needAppendExtraParams: true);
        }
		private static XLua.DelegateBridge __Hotfix0_GA_DailySign;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void GA_DailySign(Dravinix.ResCost cost, string detail, int day, bool flag)
        {
			if (null != __Hotfix0_GA_DailySign) {
				__Hotfix0_GA_DailySign.__Gen_Delegate_Imp176(cost, detail, day, flag);
				return;
			}
			
            // flag picks one of two label sets. The chosen set is the prefix of the reward detail
            // and the label before the day count, and the day number follows with no separator.
            string str = flag ? "首月签到奖励" : "次月签到奖励";
            // A cost type of "none" marks a day with no currency reward. Only the sign-in day
            // count is recorded then.
            if (cost.CostType != "none")
            {
                CollectGenRewardEventByCost(cost, str + detail);
            }

            OnCustomEvent("签到", (flag ? "首月签到天数" : "次月签到天数") + day);
        }
		private static XLua.DelegateBridge __Hotfix0_GA_ReceiveFirstPurchaseIAPReward;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void GA_ReceiveFirstPurchaseIAPReward()
        {
			if (null != __Hotfix0_GA_ReceiveFirstPurchaseIAPReward) {
				__Hotfix0_GA_ReceiveFirstPurchaseIAPReward.__Gen_Delegate_Imp4();
				return;
			}
			
            // A counter event that sends 1 on each call, with the balance buckets attached.
            OnCustomEvent("领取首充礼包", 1);
        }
		private static XLua.DelegateBridge __Hotfix0_GA_SharePlane;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void GA_SharePlane(int flag)
        {
			if (null != __Hotfix0_GA_SharePlane) {
				__Hotfix0_GA_SharePlane.__Gen_Delegate_Imp9(flag);
				return;
			}
			
            // Flags 1 to 3 each name their own event with 1 as the value. Any other flag leaves
            // the name empty, and the check below sends nothing.
            string eventName = string.Empty;
            switch (flag)
            {
                case 1:
                    eventName = "我的机群分享";
                    break;
                case 2:
                    eventName = "战队机群分享";
                    break;
                case 3:
                    eventName = "飞机涂装页面分享";
                    break;
            }
            if (!string.IsNullOrEmpty(eventName)) { OnCustomEvent(eventName, 1); }
        }
		private static XLua.DelegateBridge __Hotfix0_GA_LuckyChest;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void GA_LuckyChest(Dravinix.ResCost cost, string boxName, bool isMulti)
        {
			if (null != __Hotfix0_GA_LuckyChest) {
				__Hotfix0_GA_LuckyChest.__Gen_Delegate_Imp107(cost, boxName, isMulti);
				return;
			}
			
            // isMulti picks which of two suffixes follows the box name. The same text serves as
            // the consume detail and as the custom event value.
            string multiType = isMulti ? "十连抽" : "单抽";

            CollectGenConsumeEvent(cost, boxName + multiType); 

            // The event name embeds boxName, so each box type is a separate event.
            OnCustomEvent(string.Format("购买{0}", boxName), boxName + multiType);
        }
		private static XLua.DelegateBridge __Hotfix0_RecordLuckyChestRwd;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void RecordLuckyChestRwd(string title, string detail)
        {
			if (null != __Hotfix0_RecordLuckyChestRwd) {
				__Hotfix0_RecordLuckyChestRwd.__Gen_Delegate_Imp60(title, detail);
				return;
			}
			
            OnCustomEvent(title, detail);
        }
		private static XLua.DelegateBridge __Hotfix0_GA_OnlineBattleFinish;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void GA_OnlineBattleFinish(Dravinix.BattleStatus_Online battleStatus, System.Collections.Generic.Dictionary<string, object> dic)
        {
			if (null != __Hotfix0_GA_OnlineBattleFinish) {
				__Hotfix0_GA_OnlineBattleFinish.__Gen_Delegate_Imp60(battleStatus, dic);
				return;
			}
			
            // "#win" is 1 for a win, -1 for a loss, and anything else, including missing, counts
            // as a draw.
            string winState = LocalGameResult(Dravinix.DataUtil.TryGetInt(dic, "#win", 0));            

            var planes = battleStatus.planes;
            // An empty plane list leaves this empty, so the free-flight value and the win-rate key
            // become empty strings. A null list throws on the Count check.
            string planeCodeList = string.Empty;
            // Only the first plane in the list names the win-rate and free-flight events. The
            // usage count below covers every plane.
            if (planes.Count > 0)
            {
                planeCodeList = GAHelper.GetPlaneName(planes[0]);
            }

            // The entry prefix is worked out for every mode, but only the final else branch uses
            // it.
            string playEntryDetail = AdaptPlayEntry(battleStatus.playEntry, battleStatus.gameMode);
            Dravinix.GameMode gameMode = battleStatus.gameMode;
            string modeName =  GAHelper.GetGameModeName(gameMode);
            // Free flight sends only this per-plane event, with no match count, no plane usage and
            // no win rate.
            if (gameMode == Dravinix.GameMode.PHOTON_FREE_FLIGHT)
            {
                OnCustomEvent("组队模式自由漫飞各飞机频次", planeCodeList);
            }
            else if (gameMode == Dravinix.GameMode.PHOTON_PRACTICE_1V1 || gameMode == Dravinix.GameMode.PHOTON_PRACTICE_2V2)
            {
                // Only the master client counts the match, so a room of several players reports it
                // once. Per-plane and win-rate events are still sent by each client.
                if (PhotonNetwork.isMasterClient)
                {
                    // The practice match count joins a fixed prefix to the mode name and does not
                    // use AdaptPlayEntry's prefix.
                    OnCustomEvent("组队" + modeName + "次数", 1);
                }
            }
            else
            {
                // Every other mode, including ranked and event modes, sends the match count from
                // the master client only, and plane usage and win rate from each client.
                if (PhotonNetwork.isMasterClient)
                {
                    OnCustomEvent(playEntryDetail + modeName + "次数", 1);
                }

                UsePlaneCode(playEntryDetail + modeName, battleStatus.planes);
                // The plane name is the key and the result label the value, and they are sent
                // without the balance buckets.
                OnCustomEventWithKey(playEntryDetail + modeName + "飞机的胜率", planeCodeList, winState, false);
            }

            // Rewards are reported for every mode, free flight and practice included. Their detail
            // is the mode name plus a fixed suffix, without the entry prefix.
            SingleModeTotalRwd(dic, modeName + "奖励");
        }
		private static XLua.DelegateBridge __Hotfix0_AdaptPlayEntry;
		
        private static string AdaptPlayEntry(int playEntry, Dravinix.GameMode gameMode)
        {
			if (null != __Hotfix0_AdaptPlayEntry) {
				return __Hotfix0_AdaptPlayEntry.__Gen_Delegate_Imp1062(playEntry, gameMode);
			}
			
            string result = string.Empty;

            // Entry 2 (team play) takes precedence over the mode-name prefix. Modes with no
            // matching prefix get an empty string.
            if (playEntry == 2)
            {
                result = "组队-";
            }
            else
            {
                // The enum member's name is matched by prefix, so renaming a GameMode member can
                // change its label. For example, PHOTON_PRACTICE_1V1 matches neither prefix and
                // gives an empty string.
                string modeStr = gameMode.ToString();

                if (modeStr.StartsWith("PHOTON_ACT_"))
                {
                    result = "活动-";
                }
                else if (modeStr.StartsWith("PHOTON_VER_"))
                {
                    result = "排位-";
                }
            }

            return result;
        }
		private static XLua.DelegateBridge __Hotfix0_UsePlaneCode;
		
        private static void UsePlaneCode(string modeName, System.Collections.Generic.List<int> planeList)
        {
			if (null != __Hotfix0_UsePlaneCode) {
				__Hotfix0_UsePlaneCode.__Gen_Delegate_Imp60(modeName, planeList);
				return;
			}
			
            // Medal buckets use a step of 1000. For example, 2500 gives "2001-3000".
            string medal = "勋章[" + CalcInterval(Singleton<UserProfile>.Inst.VSPoint, 1000) + "]";
            if (planeList != null)
            {
                // One event is sent per list entry, so a plane listed twice is counted twice. The
                // medal bucket is the key and the plane name the value.
                for (int i = 0; i < planeList.Count; i++)
                {
                    OnCustomEventWithKey(modeName + "飞机使用频次", medal, GAHelper.GetPlaneName(planeList[i]), false);
                }
            }
        }
		private static XLua.DelegateBridge __Hotfix0_RecordSurvival;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void RecordSurvival(System.Collections.Generic.Dictionary<string, object> dic)
        {
			if (null != __Hotfix0_RecordSurvival) {
				__Hotfix0_RecordSurvival.__Gen_Delegate_Imp70(dic);
				return;
			}
			
            // While the tutorial is running, finishing survival also records a tutorial step,
            // before any wave events are sent.
            if (MonoSingletonAC<Dravinix.TutorialMgr>.Inst.IsWork)
            {
                GA_TutorialStep("完成生存", 1);
            }

            System.Collections.Generic.Dictionary<string, object> survivalModeDetails;

            // Every wave up to "wave" is logged as won. If the counter stops at any value other
            // than 41, the next wave is logged as lost. So 40 cleared waves is treated as a full
            // clear with no loss, while "wave" 12 logs 1 to 12 as won and 13 as lost.
            int max = Dravinix.DataUtil.TryGetInt(dic, "wave", 0);
            int i = 1;
            // A wave of 0 or less skips the loop and leaves i at 1, so only wave 1 is logged, as
            // lost.
            for (; i <= max; ++i)
            {
                // A fresh map is made for each wave, so each event carries exactly one wave entry.
                survivalModeDetails = new System.Collections.Generic.Dictionary<string, object>();
                survivalModeDetails[i + "波次,胜率"] = "胜利";
                OnCustomEventWithParam("单人-生存模式", survivalModeDetails, false);
            }

            // Only i equal to 41 is exempt. A wave of 45 logs waves 1 to 45 as won and 46 as lost.
            if (i != 41)
            {
                survivalModeDetails = new System.Collections.Generic.Dictionary<string, object>();
                survivalModeDetails[i + "波次,胜率"] = "失败";
                OnCustomEventWithParam("单人-生存模式", survivalModeDetails, false);
            }

            SingleModeTotalRwd(dic, "单人-生存模式奖励");
        }
		private static XLua.DelegateBridge __Hotfix0_RecordCarrer;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void RecordCarrer(CareerTask task, System.Collections.Generic.Dictionary<string, object> dic)
        {
			if (null != __Hotfix0_RecordCarrer) {
				__Hotfix0_RecordCarrer.__Gen_Delegate_Imp60(task, dic);
				return;
			}
			
            // Any positive star gain counts as a victory.
            int newStar = Dravinix.DataUtil.TryGetInt(dic, "newStar", 0);
            // MissionMode gives the sub-mode name, and MissionID gives the stage number from
            // career config.
            string gameMode = GAHelper.GetCareerSubName(task.MissionMode);
            int stageNum = Dravinix.CfgDataCollection.GetCareerCfgData(true).GetStage(task.MissionID);            
            string stageDetail = string.Empty;

            CareerDisplayItem missionDisplayItem = Dravinix.CfgDataCollection.GetCareerCfgData(true).GetDisplayItem(task.MissionMode, task.MissionID); 
            // A display type not in the switch leaves stageDetail empty, so the index ends with a
            // trailing dash.
            switch (missionDisplayItem.DType)
            {
                case CareerDisplayType.BossLv:
                    int bossLv = missionDisplayItem.Para;
                    stageDetail = GAHelper.GetBossName(bossLv) + " 等级" + bossLv;
                    break;
                case CareerDisplayType.Enemy:
                    int enemyId = missionDisplayItem.Para;
                    stageDetail = GAHelper.GetEnemyName(Dravinix.CfgDataCollection.GetPlaneMiscCfgData(true).GetPlanePrefabName(enemyId));
                    break;
                case CareerDisplayType.Time:
                    stageDetail = "时间" + Dravinix.TimeFormatter.ConvertToTimeIgnoreHours(missionDisplayItem.Para);
                    break;
                case CareerDisplayType.Wave:
                    stageDetail = "波次：" + missionDisplayItem.Para;
                    break;
            }
            // The index serves both as the result key and as the reward detail, so a stage's
            // rewards carry the same label as its result.
            var index = "阶段" + stageNum + "-" + gameMode + "-" + stageDetail;
            var param = new System.Collections.Generic.Dictionary<string, object>();
            param[index] = (newStar > 0 ? "胜利" : "失败");
            OnCustomEventWithParam("单人-生涯模式", param, false);

            SingleModeTotalRwd(dic, index);
        }
		private static XLua.DelegateBridge __Hotfix0_RecordAntiWarship;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void RecordAntiWarship(int missionId, System.Collections.Generic.Dictionary<string, object> dic, bool isVictor)
        {
			if (null != __Hotfix0_RecordAntiWarship) {
				__Hotfix0_RecordAntiWarship.__Gen_Delegate_Imp1063(missionId, dic, isVictor);
				return;
			}
			
            // The stage is read from NavalBattleProfile at the time of this call, not passed in,
            // so the report shows whatever mission level the profile holds then.
            bool victor = isVictor;

            int missionLevel = Dravinix.ProfileMgr.NavalBattleProfile.GetMissionLevel(missionId);
            string strName = GAHelper.GetMissionName(missionId);
            string text = strName + "-阶段" + missionLevel;

            var map = new System.Collections.Generic.Dictionary<string, object>();
            map[text] = (victor ? "胜利" : "失败");
            OnCustomEventWithParam("单人-任务模式", map, false);

            SingleModeTotalRwd(dic, text);
        }
		private static XLua.DelegateBridge __Hotfix0_RecordLevelRace;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void RecordLevelRace(LevelRaceData levelRace, bool isComplete, System.Collections.Generic.Dictionary<string, object> dic, int missionId)
        {
			if (null != __Hotfix0_RecordLevelRace) {
				__Hotfix0_RecordLevelRace.__Gen_Delegate_Imp1064(levelRace, isComplete, dic, missionId);
				return;
			}
			
            var missionLvl = missionId;
            // Example: with a max of 10, mission id 0 reports stage 1 and 14 reports stage 10. Ids
            // inside the range pass unchanged.
            int maxLvl = Dravinix.CfgDataCollection.GetLevelRaceCfgData(true).GetMaxLevel(levelRace.RaceType);
            // The reported stage is clamped to 1..max for the race type, so out-of-range mission
            // ids are folded into the end stages.
            int stage = UnityEngine.Mathf.Clamp(missionLvl, 1, maxLvl);
            var victor = levelRace.RaceType + "级挑战赛";
            // The index embeds race type and stage, and it serves both as the result key and as
            // the reward detail.
            string index = "单人-死亡竞赛" + victor + "(" + stage + "阶段)";
            var param = new System.Collections.Generic.Dictionary<string, object>();
            param[index] = (isComplete ? "胜利" : "失败");
            OnCustomEventWithParam("单人-死亡竞赛", param, false);

            SingleModeTotalRwd(dic, index);
        }
		private static XLua.DelegateBridge __Hotfix0_RecordLevelRace2;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void RecordLevelRace2(LevelRaceX2Data levelRace, bool isComplete, System.Collections.Generic.Dictionary<string, object> dic, int missionId)
        {
			if (null != __Hotfix0_RecordLevelRace2) {
				__Hotfix0_RecordLevelRace2.__Gen_Delegate_Imp1064(levelRace, isComplete, dic, missionId);
				return;
			}
			
            var missionLvl = missionId;
            // The max level comes from the same LevelRaceCfgData that RecordLevelRace reads, keyed
            // by this data's raceType, so both race kinds share one stage range per type.
            int maxLvl = Dravinix.CfgDataCollection.GetLevelRaceCfgData(true).GetMaxLevel(levelRace.raceType);
            int stage = UnityEngine.Mathf.Clamp(missionLvl, 1, maxLvl);
            string victor = levelRace.raceType + "级挑战赛";
            string index = "单人-赏金猎人" + victor + "(" + stage + "阶段)";
            var param = new System.Collections.Generic.Dictionary<string, object>();
            param[index] = (isComplete ? "胜利" : "失败");
            OnCustomEventWithParam("单人-赏金猎人", param, false);

            SingleModeTotalRwd(dic, index);
        }
		private static XLua.DelegateBridge __Hotfix0_SingleModeTotalRwd;
		
        private static void SingleModeTotalRwd(System.Collections.Generic.Dictionary<string, object> dic, string detail)
        {
			if (null != __Hotfix0_SingleModeTotalRwd) {
				__Hotfix0_SingleModeTotalRwd.__Gen_Delegate_Imp60(dic, detail);
				return;
			}
			
            // Only these five currencies are read from the battle result. Zero or missing values
            // send no event.
            int gold1 = Dravinix.DataUtil.TryGetInt(dic, "gold", 0);
            int gem1 = Dravinix.DataUtil.TryGetInt(dic, "diamond", 0);
            int shard = Dravinix.DataUtil.TryGetInt(dic, "powerFragment", 0);
            int quarz = Dravinix.DataUtil.TryGetInt(dic, "powerShard", 0);
            int blood = Dravinix.DataUtil.TryGetInt(dic, "powerCrystal", 0);

            // Each currency with a positive amount sends its own reward event with the same
            // detail. For example, gold 300 and diamond 5 send two events.
            if (gold1 > 0)
            {
                CollectGenRewardEventByTypeAndAmount(Dravinix.CostType.gold.ToString(), gold1, detail);
            }
            if (gem1 > 0)
            {
                CollectGenRewardEventByTypeAndAmount(Dravinix.CostType.diamond.ToString(), gem1, detail);
            }
            if (quarz > 0)
            {
                CollectGenRewardEventByTypeAndAmount(Dravinix.CostType.powerShard.ToString(), quarz, detail);
            }
            if (shard > 0)
            {
                CollectGenRewardEventByTypeAndAmount(Dravinix.CostType.powerFragment.ToString(), shard, detail);
            }
            if (blood > 0)
            {
                CollectGenRewardEventByTypeAndAmount(Dravinix.CostType.powerCrystal.ToString(), blood, detail);
            }		
        }
		private static XLua.DelegateBridge __Hotfix0_GA_ReceiveSingleBox;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void GA_ReceiveSingleBox(int num)
        {
			if (null != __Hotfix0_GA_ReceiveSingleBox) {
				__Hotfix0_GA_ReceiveSingleBox.__Gen_Delegate_Imp9(num);
				return;
			}
			
            CollectGenRewardEventByTypeAndAmount(Dravinix.CostType.diamond.ToString(), num, "个人赛季奖励");
        }
		private static XLua.DelegateBridge __Hotfix0_LocalGameResult;
		
        private static string LocalGameResult(int gameResult)
        {
			if (null != __Hotfix0_LocalGameResult) {
				return __Hotfix0_LocalGameResult.__Gen_Delegate_Imp160(gameResult);
			}
			
            return gameResult == 1 ? "胜利" : gameResult == -1 ? "失败" : "平局";
        }
		private static XLua.DelegateBridge __Hotfix0_GA_TapTutorial;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void GA_TapTutorial()
        {
			if (null != __Hotfix0_GA_TapTutorial) {
				__Hotfix0_GA_TapTutorial.__Gen_Delegate_Imp4();
				return;
			}
			
            // A counter event that sends 1 on each call. The next two methods send the same form
            // for their own taps.
            OnCustomEvent("点击教程", 1);
        }
		private static XLua.DelegateBridge __Hotfix0_GA_TapVideoAd;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void GA_TapVideoAd()
        {
			if (null != __Hotfix0_GA_TapVideoAd) {
				__Hotfix0_GA_TapVideoAd.__Gen_Delegate_Imp4();
				return;
			}
			
            OnCustomEvent("点击免费视频广告", 1);
        }
		private static XLua.DelegateBridge __Hotfix0_GA_TapPointWallAd;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void GA_TapPointWallAd()
        {
			if (null != __Hotfix0_GA_TapPointWallAd) {
				__Hotfix0_GA_TapPointWallAd.__Gen_Delegate_Imp4();
				return;
			}
			
            OnCustomEvent("点击积分墙广告", 1);
        }
		private static XLua.DelegateBridge __Hotfix0_GA_RecordGrowup;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void GA_RecordGrowup(int level)
        {
			if (null != __Hotfix0_GA_RecordGrowup) {
				__Hotfix0_GA_RecordGrowup.__Gen_Delegate_Imp9(level);
				return;
			}
			
            // The level is sent as text with a suffix, so each level is a separate value rather
            // than a number.
            OnCustomEvent("成长历程", level + "级");
        }
		private static XLua.DelegateBridge __Hotfix0_ActivityTotalRwd;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void ActivityTotalRwd(System.Collections.Generic.List<Dravinix.ChestRewardResponseItem> list)
        {
			if (null != __Hotfix0_ActivityTotalRwd) {
				__Hotfix0_ActivityTotalRwd.__Gen_Delegate_Imp70(list);
				return;
			}
			
            // Converts the response items into RewardContentItem entries, so activity rewards
            // follow Reward_Content's routing, all under one fixed source label.
            System.Collections.Generic.List<RewardContentItem> tempList = new System.Collections.Generic.List<RewardContentItem>();
            foreach (var obj in list)
            {
                RewardContentItem content = new RewardContentItem();
                content.k1 = obj.resId;
                content.amount = obj.amount;
                tempList.Add(content);
            }
            Reward_Contents(tempList, "运营活动奖励");
        }
		private static XLua.DelegateBridge __Hotfix0_RecordNewbieCarnival;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void RecordNewbieCarnival(Dravinix.ResCost cost, int missionId)
        {
			if (null != __Hotfix0_RecordNewbieCarnival) {
				__Hotfix0_RecordNewbieCarnival.__Gen_Delegate_Imp58(cost, missionId);
				return;
			}
			
            // Mission ids pack the day and the task. The thousands give the name key, and the
            // remainder gives the day. For example, 3005 gives name key 3 and "新手第5天".
            var str2 = GAHelper.GetNewbieCarnivalName(missionId / 1000);
            // A cost type of "none" skips the reward, as in GA_DailySign. The task event is sent
            // in every case.
            if (cost.CostType != "none")
            {
                CollectGenRewardEventByCost(cost, string.Format("新手7天乐奖励{0}", str2));
            }

            // An id below 1000, such as 7, gives name key 0 and the whole id as the day.
            OnCustomEvent("新手7天乐任务", string.Format("新手第{0}天-{1}", missionId % 1000, str2));
        }
		private static XLua.DelegateBridge __Hotfix0_RecordGrowFund;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void RecordGrowFund(Dravinix.ResCost cost, int taskId)
        {
			if (null != __Hotfix0_RecordGrowFund) {
				__Hotfix0_RecordGrowFund.__Gen_Delegate_Imp58(cost, taskId);
				return;
			}
			
            var growFundCfgItem = Dravinix.CfgDataCollection.GetGrowFundCfgData(true).GetTask(taskId);
            // The fund task's targetAmount fills the level number in the detail. The rest of the
            // label is fixed text and is not taken from cost.
            CollectGenRewardEventByCost(cost, string.Format("成长基金角色等级{0}级-580钻", growFundCfgItem.targetAmount));

            // taskId is zero-based, so task 0 is reported as tier 1.
            OnCustomEvent("成长基金", string.Format("成长基金第{0}阶", taskId + 1));
        }
		private static XLua.DelegateBridge __Hotfix0_RecordTeamCarnival;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void RecordTeamCarnival(Dravinix.ResCost cost, int taskId, string detail)
        {
			if (null != __Hotfix0_RecordTeamCarnival) {
				__Hotfix0_RecordTeamCarnival.__Gen_Delegate_Imp192(cost, taskId, detail);
				return;
			}
			
            // The task detail is looked up before the cost check and is used only for the target
            // amount in the custom event. It is read without a null check.
            var taskDetail = Dravinix.CfgDataCollection.GetTeamCarnivalCfgData(true).GetTaskDetail(taskId);
            if (cost.CostType != "none")
            {
                // detail is used as a format string with the task id as its argument.
                CollectGenRewardEventByCost(cost, string.Format(detail, taskId));
            }

            OnCustomEvent("组队狂欢", string.Format("组队战斗赢得{0}场胜利", taskDetail.targetAmount));
        }
		private static XLua.DelegateBridge __Hotfix0_RecordMedalOfHonor;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void RecordMedalOfHonor(string missionName)
        {
			if (null != __Hotfix0_RecordMedalOfHonor) {
				__Hotfix0_RecordMedalOfHonor.__Gen_Delegate_Imp70(missionName);
				return;
			}
			
            OnCustomEvent("勋章好礼", missionName);
        }
		private static XLua.DelegateBridge __Hotfix0_GA_ReceiveFestivalLoginRwd;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void GA_ReceiveFestivalLoginRwd(int festivalId, int dayIdx)
        {
			if (null != __Hotfix0_GA_ReceiveFestivalLoginRwd) {
				__Hotfix0_GA_ReceiveFestivalLoginRwd.__Gen_Delegate_Imp351(festivalId, dayIdx);
				return;
			}
			
            var festivalLoginCfgItem = Dravinix.CfgDataCollection.GetFestivalLoginRwdCfgData(true).GetFestival(festivalId);
            // A festival id missing from config sends nothing.
            if (festivalLoginCfgItem != null)
            {
                // The "Login" suffix is removed from the tag to get the festival name key.
                OnCustomEvent(GAHelper.GetFestivalName(festivalLoginCfgItem.tag.Replace("Login", string.Empty)) + "登陆", "第" + dayIdx + "天");
            }
        }
		private static XLua.DelegateBridge __Hotfix0_GA_FestivalExchange;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void GA_FestivalExchange(int periodId, int voucherId)
        {
			if (null != __Hotfix0_GA_FestivalExchange) {
				__Hotfix0_GA_FestivalExchange.__Gen_Delegate_Imp351(periodId, voucherId);
				return;
			}
			
            var cfgItem = Dravinix.CfgDataCollection.GetFestivalExchangeCfgData(true).GetPeriod(periodId);
            if (cfgItem != null)
            {
                var voucher = cfgItem.GetFestivalExchangeVoucher(voucherId);
                if (voucher != null)
                {
                    // A missing period or voucher sends nothing. For toRes holding gold with 100
                    // and diamond with 5, the loop builds "gold:100,diamond:5,".
                    var resource = string.Empty;
                    foreach (var item in voucher.toRes)
                    {
                        resource += item.ID + ":" + item.Amount + ",";
                    }

                    // Lists the exchanged resources as "id:amount" pairs joined by commas, with
                    // the trailing comma trimmed.
                    OnCustomEvent(GAHelper.GetOATheme(cfgItem.tag), resource.TrimEnd(new char[] { ',' }));
                }
            }
        }
		private static XLua.DelegateBridge __Hotfix0_GA_ReceiveOATaskReward;
		
        private static void GA_ReceiveOATaskReward(Dravinix.OARewardTaskPeriod period, int taskIdx)
        {
			if (null != __Hotfix0_GA_ReceiveOATaskReward) {
				__Hotfix0_GA_ReceiveOATaskReward.__Gen_Delegate_Imp58(period, taskIdx);
				return;
			}
			
            if (period == null) { return; }
            // Out-of-range task indexes and missing periods are ignored. The consume variants
            // below index without these checks.
            if (taskIdx < period.taskList.Count)
            {
                var cfgItem = period.taskList[taskIdx];

                // GetOATaskName's result is used as a format string, with targetAmount as its one
                // argument.
                string targetName = string.Format(GAHelper.GetOATaskName(cfgItem.targetType), cfgItem.targetAmount);
                OnCustomEvent(GAHelper.GetOATheme(period.tag), targetName);
            }
        }
		private static XLua.DelegateBridge __Hotfix0_GA_ReceiveBigFightRwd;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void GA_ReceiveBigFightRwd(int periodId, int taskIdx)
        {
			if (null != __Hotfix0_GA_ReceiveBigFightRwd) {
				__Hotfix0_GA_ReceiveBigFightRwd.__Gen_Delegate_Imp351(periodId, taskIdx);
				return;
			}
			
            // The five reward getters below differ only in which config they read. Each passes the
            // period, which may be null, to GA_ReceiveOATaskReward, which checks it.
            var period = Dravinix.CfgDataCollection.GetBigFightRwdCfgData(true).GetPeriod(periodId);
            GA_ReceiveOATaskReward(period, taskIdx);
        }
		private static XLua.DelegateBridge __Hotfix0_GA_ReceiveSumFFRwd;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void GA_ReceiveSumFFRwd(int periodId, int taskIdx)
        {
			if (null != __Hotfix0_GA_ReceiveSumFFRwd) {
				__Hotfix0_GA_ReceiveSumFFRwd.__Gen_Delegate_Imp351(periodId, taskIdx);
				return;
			}
			
            var period = Dravinix.CfgDataCollection.GetSumFestivalFightRwdCfgData(true).GetPeriod(periodId);
            GA_ReceiveOATaskReward(period, taskIdx);
        }
		private static XLua.DelegateBridge __Hotfix0_GA_ReceiveDailyFFRwd;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void GA_ReceiveDailyFFRwd(int periodId, int taskIdx)
        {
			if (null != __Hotfix0_GA_ReceiveDailyFFRwd) {
				__Hotfix0_GA_ReceiveDailyFFRwd.__Gen_Delegate_Imp351(periodId, taskIdx);
				return;
			}
			
            var period = Dravinix.CfgDataCollection.GetDailyFestivalFightRwdCfgData(true).GetPeriod(periodId);
            GA_ReceiveOATaskReward(period, taskIdx);
        }
		private static XLua.DelegateBridge __Hotfix0_GA_ReceiveSumRechargeRwd;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void GA_ReceiveSumRechargeRwd(int periodId, int taskIdx)
        {
			if (null != __Hotfix0_GA_ReceiveSumRechargeRwd) {
				__Hotfix0_GA_ReceiveSumRechargeRwd.__Gen_Delegate_Imp351(periodId, taskIdx);
				return;
			}
			
            var period = Dravinix.CfgDataCollection.GetSumRechargeRwdCfgData(true).GetPeriod(periodId);
            GA_ReceiveOATaskReward(period, taskIdx);
        }
		private static XLua.DelegateBridge __Hotfix0_GA_ReceiveDailyRechargeRwd;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void GA_ReceiveDailyRechargeRwd(int periodId, int taskIdx)
        {
			if (null != __Hotfix0_GA_ReceiveDailyRechargeRwd) {
				__Hotfix0_GA_ReceiveDailyRechargeRwd.__Gen_Delegate_Imp351(periodId, taskIdx);
				return;
			}
			
            var period = Dravinix.CfgDataCollection.GetDailyRechargeRwdCfgData(true).GetPeriod(periodId);
            GA_ReceiveOATaskReward(period, taskIdx);
        }
		private static XLua.DelegateBridge __Hotfix0_GA_ReceiveSumConsumeRwd;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void GA_ReceiveSumConsumeRwd(int periodId, int taskIdx)
        {
			if (null != __Hotfix0_GA_ReceiveSumConsumeRwd) {
				__Hotfix0_GA_ReceiveSumConsumeRwd.__Gen_Delegate_Imp351(periodId, taskIdx);
				return;
			}
			
            var period = Dravinix.CfgDataCollection.GetSumConsumeRwdCfgData(true).GetPeriod(periodId);
            var taskCfgItem = period.taskList[taskIdx];
            // The name lookup is the same as in GA_ReceiveDailyConsumeRwd; only the fixed prefix
            // before it differs.
            var detail = "累计" + GAHelper.GetComSumName(taskCfgItem.targetType, taskCfgItem.targetAmount);
            OnCustomEvent(GAHelper.GetOATheme(period.tag), detail);
        }
		private static XLua.DelegateBridge __Hotfix0_GA_ReceiveDailyConsumeRwd;
		
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void GA_ReceiveDailyConsumeRwd(int periodId, int taskIdx)
        {
			if (null != __Hotfix0_GA_ReceiveDailyConsumeRwd) {
				__Hotfix0_GA_ReceiveDailyConsumeRwd.__Gen_Delegate_Imp351(periodId, taskIdx);
				return;
			}
			
            var period = Dravinix.CfgDataCollection.GetDailyConsumeRwdCfgData(true).GetPeriod(periodId);
            var taskCfgItem = period.taskList[taskIdx];
            var detail = "每日" + GAHelper.GetComSumName(taskCfgItem.targetType, taskCfgItem.targetAmount);
            OnCustomEvent(GAHelper.GetOATheme(period.tag), detail);
        }
		private static XLua.DelegateBridge __Hotfix0_GA_TutorialStep;
		
        /// <summary>
        /// Called from RecordSurvival as well as from other code. key names both the event
        /// parameter and the mission, and arg is the parameter's value.
        /// </summary>
        [System.Diagnostics.ConditionalAttribute("TalkingData")]
        public static void GA_TutorialStep(string key, object arg)
        {
			if (null != __Hotfix0_GA_TutorialStep) {
				__Hotfix0_GA_TutorialStep.__Gen_Delegate_Imp60(key, arg);
				return;
			}
			
            // Each tutorial step is also reported as a mission that begins and completes at once,
            // so only its reach is recorded, not its duration.
            OnCustomEventWithKey("新手教程", key, arg, false);
            TDGAMission.OnBegin(key); 
            TDGAMission.OnCompleted(key);
        }
	} // class GameAnalysis
} // namespace GA
