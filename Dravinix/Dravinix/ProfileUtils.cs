/*
 * Static helpers shared by profile and UI code: local exp changes, plane unlock checks, region
 * currency, date-range text, version comparison and special-plane checks. Several wrappers send
 * server requests. Some are fire-and-forget. Others attach a continuation on the caller's
 * synchronization context that reads keys from a successful reply to show tips, open pages and log
 * analytics. Exceptions inside a continuation are logged and swallowed. Every method forwards to
 * its XLua DelegateBridge field first when one is set.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GameFramework;
using UnityEngine;

namespace Dravinix
{
	public static class ProfileUtils
	{
		public const string ResId_GMK_1 = "GMK_1";
        public const string ResId_GMK_2 = "GMK_2";
        public const int ResId_GMK_2_Id = 10;

        private static XLua.DelegateBridge __Hotfix0_LocalAddExp;
        private static XLua.DelegateBridge __Hotfix0_CheckPlaneUnlocked;
        private static XLua.DelegateBridge __Hotfix0_GetCurrencySymbol;
        private static XLua.DelegateBridge __Hotfix0_MakeTimePeriod;
        private static XLua.DelegateBridge __Hotfix0_RequestResExchange_Store;
        private static XLua.DelegateBridge __Hotfix0_RequestResExchange_LuckyCoin;
        private static XLua.DelegateBridge __Hotfix0_RequestPurchaseStoreProp;
        private static XLua.DelegateBridge __Hotfix0_GivePlaneToOther;
        private static XLua.DelegateBridge __Hotfix0_GiveCoatToOther;
        private static XLua.DelegateBridge __Hotfix0_ViewPlayerProfile;
        private static XLua.DelegateBridge __Hotfix0_ViewOtherPlayerAirportFleet;
        private static XLua.DelegateBridge __Hotfix0_CalcVersionVal;
        private static XLua.DelegateBridge __Hotfix0_CompareVersion;
        private static XLua.DelegateBridge __Hotfix0_IsSpecialPushPlaneBlocked;
        private static XLua.DelegateBridge __Hotfix0_IsSpecialPushPlane;

		public static void LocalAddExp(int exp)
		{
            XLua.DelegateBridge a = __Hotfix0_LocalAddExp;
            if (a != null)
            {
                a.__Gen_Delegate_Imp9(exp); return;
            }

            UserProfile user = Singleton<UserProfile>.Inst;
			// Changes only the local profile value without sending a request; a negative exp
			// lowers it.
			user.Exp = user.Exp + exp;
		}

		public static bool CheckPlaneUnlocked(PlaneUnlockType unlockType, int unlockArg)
		{
            XLua.DelegateBridge a = __Hotfix0_CheckPlaneUnlocked;
            if (a != null)
            {
                return a.__Gen_Delegate_Imp895(unlockType, unlockArg);
            }

            bool unlocked = false;
			// The star case returns at once, while the other cases set the flag and reach the
			// shared return.
			switch (unlockType)
			{
				case PlaneUnlockType.starNum:
					if (CareerRecordMgr.Inst.GetTotalStar() >= unlockArg)
					{
						return true;
					}
					break;
				case PlaneUnlockType.level:
					if (Singleton<UserProfile>.Inst.Level >= unlockArg)
					{
						unlocked = true;
					}
					break;
				case PlaneUnlockType.medal:
					// Uses the higher of the two point values; for example, a season value of 120
					// and a VSPoint of 80 test 120 against unlockArg.
					int medal = Mathf.Max(ProfileMgr.SeasonProfile.SeasonVSPoint, Singleton<UserProfile>.Inst.VSPoint);
					if (medal >= unlockArg)
					{
						unlocked = true;
					}
					break;
				case PlaneUnlockType.free:
					unlocked = true;
					break;
				// Unhandled unlock types stay locked.
				default:
					break;
			}

			return unlocked;
		}

		public static CurrencySymbol GetCurrencySymbol()
		{
            XLua.DelegateBridge a = __Hotfix0_GetCurrencySymbol;
            if (a != null)
            {
                return a.__Gen_Delegate_Imp896();
            }

			ServerRegion region = GameConfig.Region;
			// Only the CN region maps to CNY; every other region gets USD.
			if (region == ServerRegion.CN)
			{
				return CurrencySymbol.CNY;
			}
			else
			{
				return CurrencySymbol.USD;
			}
		}

		public static string MakeTimePeriod(double start, double duration)
		{
            XLua.DelegateBridge a = __Hotfix0_MakeTimePeriod;
            if (a != null)
            {
                return (string)a.__Gen_Delegate_Imp521(start, duration);
            }

            var s = TimeManager.TimestampToLocalTime(start);
			// The end time is measured from sMin, the value TimeManager.Get00am returns for the
			// start, not from the raw start timestamp.
			var sMin = TimeManager.Get00am(s);
			var sStr = UIDataUtils.GetFormatTime(sMin);

			var e = sMin.AddSeconds(duration);
			var eStr = UIDataUtils.GetFormatTime(e);

			// The result has the form "<start> ~ <end>", using UIDataUtils formatting for both
			// ends.
			return string.Format("{0} ~ {1}", sStr, eStr);
		}

        public static void RequestResExchange_Store(int cfgItemId, int chunk)
        {
            XLua.DelegateBridge a = __Hotfix0_RequestResExchange_Store;
            if (a != null)
            {
                a.__Gen_Delegate_Imp351(cfgItemId, chunk); return;
            }

            // Fire-and-forget: the reply is not observed here.
            Client.Request("ResExchange_Store", new object[] { cfgItemId, chunk });
        }

        public static void RequestResExchange_LuckyCoin(int cfgItemId, int chunk)
        {
            XLua.DelegateBridge a = __Hotfix0_RequestResExchange_LuckyCoin;
            if (a != null)
            {
                a.__Gen_Delegate_Imp351(cfgItemId, chunk); return;
            }

            // The exchange result is handled only when the reply's Success flag is set, so a
            // failed reply shows nothing.
            Client.Request("ResExchange_LuckyCoin", new object[] { cfgItemId, chunk }).ContinueWith(t =>
            {
                try
                {
                    if (t.Result.Success)
                    {
                        // The item is looked up again by id in the lucky-coin config to decide
                        // what to show; a missing item throws and is only logged.
                        ResExchangeItem item = CfgDataCollection.GetResExchangeCfgData_LuckyCoin(true).GetResExchangeItem(cfgItemId);
                        if (item.toRes.StartsWith("FJ_"))
                        {
                            int planeId = 0;
                            // Plane rewards use the form "FJ_<id>"; for example "FJ_210" gives
                            // planeId 210. If parsing fails, planeId stays 0 and no notification
                            // or message is sent, but the tip below is still created with it.
                            if (int.TryParse(item.toRes.Split('_')[1], out planeId))
                            {
                                MonoSingleton<Han>.Inst.NotifyNewPlaneParticleReady(planeId);
                                var planeCategory = CfgDataCollection.GetPlaneEtcInfoCfgData(true).GetPlaneCategory(planeId);
                                // The chest message is sent only for S and X category planes.
                                if (planeCategory == PlaneCategory.S || planeCategory == PlaneCategory.X)
                                {
                                    MonoSingleton<MessageHandler>.Inst.SendLuckyChestMsg(Singleton<UserProfile>.Inst.UserAlias, planeId, true);
                                }
                            }

                            MonoSingleton<TipsMar>.Inst.Create(LanguageManager.GetValue("YouGetPlane", LocalizeUtils.GetPlaneName(planeId)), TipsType.CommonBuy);
                        }
                        else
                        {
                            MonoSingleton<TipsMar>.Inst.Create(LanguageManager.GetValue("ExchangeSuccessful", LocalizeUtils.GetRewardName(item.toRes), item.toAmount), TipsType.CommonBuy);
                        }

                        // Only gold and darkCrystal rewards log a give event, while the lucky-coin
                        // spend is logged for every successful exchange.
                        if (item.toRes == "gold")
                        {
                            GA.GameAnalysis.GiveData("gold", item.toAmount, "幸运币兑换");
                        }
                        if (item.toRes == "darkCrystal")
                        {
                            GA.GameAnalysis.GiveData("darkCrystal", item.toAmount, "幸运币兑换");
                        }
                        GA.GameAnalysis.GiveConsumData(CostType.coinL.ToString(), item.fromAmount, "兑换道具" + LocalizeUtils.GetResNameByResId(item.toRes));
                    }
                }
                catch (Exception ex) { Debugger.LogError(ex.StackTrace); }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        public static void RequestPurchaseStoreProp(int cfgItemId, int chunk)
        {
            XLua.DelegateBridge a = __Hotfix0_RequestPurchaseStoreProp;
            if (a != null)
            {
                a.__Gen_Delegate_Imp351(cfgItemId, chunk); return;
            }

            // Fire-and-forget like RequestResExchange_Store.
            Client.Request("PurchaseStoreProp", new object[] { cfgItemId, chunk });
        }

        public static void GivePlaneToOther(int planeId, int playerId)
        {
            XLua.DelegateBridge a = __Hotfix0_GivePlaneToOther;
            if (a != null)
            {
                a.__Gen_Delegate_Imp351(planeId, playerId); return;
            }

            // The continuation reads task.Result, and t and task are the same request here.
            var task = Client.Request("GivePlaneToOther", new object[] { planeId, playerId });

            task.ContinueWith(t =>
            {
                try
                {
                    // Success alone does not mean the gift happened: a refusal is carried in
                    // "#GivePlaneError", and only its absence shows the success tip.
                    if (task.Result.Success)
                    {
                        object planeErrorObj = null;
                        if (task.Result.TryGetValue("#GivePlaneError", out planeErrorObj))
                        {
                            // Unrecognized error codes show no tip.
                            switch (planeErrorObj.ToString())
                            {
                                case "NeedMoreCoinF":
                                    MonoSingleton<TipsMar>.Inst.Create("NotEnoughCoinF", TipsType.Common);
                                    break;
                                case "AlreadyHasPlane":
                                    MonoSingleton<TipsMar>.Inst.Create("GiveFailedTip_1", TipsType.Warning);
                                    break;
                                case "PlaneLocked":
                                    MonoSingleton<TipsMar>.Inst.Create("GiveFailedTip_2", TipsType.Warning);
                                    break;
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            MonoSingleton<TipsMar>.Inst.Create("GiveSuccessfully", TipsType.Common);
                            // The analytics cost is the plane's configured GifPri in coinF, taken
                            // from config rather than from the reply.
                            GA.GameAnalysis.GA_GivePlaneToOther(new ResCost(CostType.coinF.ToString(), CfgDataCollection.GetPlaneEtcInfoCfgData(true).GetPlaneEtcInfo(planeId).GifPri), planeId);
                        }
                    }
                }
                catch (Exception ex) { Debugger.LogError(ex.StackTrace); }
            }, TaskScheduler.FromCurrentSynchronizationContext());

        }

        public static void GiveCoatToOther(int coatId, int playerId)
        {
            XLua.DelegateBridge a = __Hotfix0_GiveCoatToOther;
            if (a != null)
            {
                a.__Gen_Delegate_Imp351(coatId, playerId); return;
            }

            var task = Client.Request("GiveCoatToOther", new object[] { coatId, playerId });

            task.ContinueWith(t =>
            {
                try
                {
                    if (task.Result.Success)
                    {
                        object planeErrorObj = null;
                        // Follows the same pattern as GivePlaneToOther, using "#GiveCoatError" and
                        // coat-specific reasons.
                        if (task.Result.TryGetValue("#GiveCoatError", out planeErrorObj))
                        {
                            switch (planeErrorObj.ToString())
                            {
                                case "NeedMoreCoinF":
                                    MonoSingleton<TipsMar>.Inst.Create("NotEnoughCoinF", TipsType.Common);
                                    break;
                                case "AlreadyHasCoat":
                                    MonoSingleton<TipsMar>.Inst.Create("GiveFailedTip_3", TipsType.Warning);
                                    break;
                                case "NoSuitPlane":
                                    MonoSingleton<TipsMar>.Inst.Create("GiveFailedTip_4", TipsType.Warning);
                                    break;
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            MonoSingleton<TipsMar>.Inst.Create("GiveSuccessfully", TipsType.Common);
                            // The analytics cost is the coat's configured giftPrice in coinF.
                            GA.GameAnalysis.GA_GiveCoatToOther(new ResCost(CostType.coinF.ToString(), CfgDataCollection.GetCoatCfgData(true).GetCoatEtcInfo(coatId).giftPrice), coatId);
                        }
                    }

                }
                catch (Exception ex) { Debugger.LogError(ex.StackTrace); }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        public static void ViewPlayerProfile(int playerId)
        {
            XLua.DelegateBridge a = __Hotfix0_ViewPlayerProfile;
            if (a != null)
            {
                a.__Gen_Delegate_Imp9(playerId); return;
            }

            // Viewing your own id sends no request.
            if (playerId == Singleton<UserProfile>.Inst.id)
                return;

            var request = Client.Request("GetPlayerInfo", new object[] { playerId });
            request.ContinueWith(task =>
            {
                try
                {
                    if (task.Result.Success)
                    {
                        object RequestUserRet = null;
                        // The reply's "RequestUser" entry must be a Dictionary<string, object>;
                        // any other type throws in the cast and is logged.
                        if (task.Result.TryGetValue("RequestUser", out RequestUserRet) && RequestUserRet != null)
                        {
                            var profile = new PlayerProfile((Dictionary<string, object>)RequestUserRet);
                            PageMgr.ShowPopPage("PopPage_Profile", PageParam.Hash("playerId", profile.id, "profile", profile));
                        }
                    }
                }
                catch (Exception ex) { Debugger.LogError(ex.StackTrace); }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        public static void ViewOtherPlayerAirportFleet(int playerId, string otherPlayerAlias)
        {
            XLua.DelegateBridge a = __Hotfix0_ViewOtherPlayerAirportFleet;
            if (a != null)
            {
                a.__Gen_Delegate_Imp381(playerId, otherPlayerAlias); return;
            }

            // Unlike ViewPlayerProfile, this does not skip the local player's own id.
            var request = Client.Request("GetPlayerAirportFleet", new object[] { playerId });
            request.ContinueWith(task =>
            {
                try
                {
                    if (task.Result.Success)
                    {
                        object result;
                        // Nothing is shown when the reply lacks "#AirportFleet"; the alias is
                        // passed through unchanged.
                        if (task.Result.TryGetValue("#AirportFleet", out result))
                        {
                            var airportFleetDict = (Dictionary<string, object>)result;
                            AirportFleet.EnterAirportFleet_OtherPlayer(airportFleetDict, otherPlayerAlias);
                        }
                    }
                }
                catch (Exception ex) { Debugger.LogError(ex.StackTrace); }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        // 版本号的字符串表示X.X.X，转为整数表示int准备比较大小
        public static int CalcVersionVal(string version)
		{
            XLua.DelegateBridge a = __Hotfix0_CalcVersionVal;
            if (a != null)
            {
                return (int)a.__Gen_Delegate_Imp57(version);
            }

            // Null or empty gives 0, which sorts below any version with a non-zero segment.
            if (string.IsNullOrEmpty(version))
                return 0;

			int val = 0;
			var subVersions = version.Split('.');
			for (int i = 0; i < subVersions.Length; i++)
			{
				// Each segment shifts the earlier ones by 1000, so "1.2.3" becomes
				// (1*1000+2)*1000+3 = 1002003. A non-numeric segment counts as 0 but still shifts,
				// so "1.x.3" gives 1000003.
				val *= 1000;
				int subVal = 0;
				if (int.TryParse(subVersions[i], out subVal))
				{
					val += subVal;
				}
			}
			// Ordering holds only when both strings have the same segment count and every segment
			// is below 1000: "1.2" gives 1002 but "1.2.0" gives 1002000. Four segments starting at
			// 3 or more exceed the int range and wrap.
			return val;
		}

		public static int CompareVersion(string v1, string v2)
		{
            XLua.DelegateBridge a = __Hotfix0_CompareVersion;
            if (a != null)
            {
                return (int)a.__Gen_Delegate_Imp276(v1, v2);
            }

            // Negative when v1 is older, zero when equal and positive when newer; "1.2.3" against
            // "1.10.0" gives 1002003 - 1010000 = -7997.
            return CalcVersionVal(v1) - CalcVersionVal(v2);
		}

        public static bool IsSpecialPushPlaneBlocked(int planeId)
        {
            XLua.DelegateBridge a = __Hotfix0_IsSpecialPushPlaneBlocked;
            if (a != null)
            {
                return (bool)a.__Gen_Delegate_Imp138(planeId);
            }

            bool bBlock = false;
            // Ids 108, 210 and 312 are blocked while MedalOfHonorProfile is not out of date, and
            // 310 while NewbieRecord is not; every other id is never blocked.
            if(planeId == 108 || planeId == 210 || planeId == 312)
            {
                if (!ProfileMgr.MedalOfHonorProfile.IsOutOfDate())
                    bBlock = true;
            }
            else if(planeId == 310)
            {
                if(!ProfileMgr.NewbieRecord.IsOutOfDate())
                    bBlock = true;
            }
            else
            {
                bBlock = false;
            }
            return bBlock;
        }

        public static bool IsSpecialPushPlane(int planeId)
        {
            XLua.DelegateBridge a = __Hotfix0_IsSpecialPushPlane;
            if (a != null)
            {
                return (bool)a.__Gen_Delegate_Imp138(planeId);
            }

            // Uses the same four ids as IsSpecialPushPlaneBlocked, but only tells whether an id is
            // in that set, not whether it is currently blocked.
            if (planeId == 108 || planeId == 210 || planeId == 310 || planeId == 312)
                return true;
            return false;
        }
    }
}
