/*
 * Exposes a PageController to Lua through xLua. __Register builds the Lua-side tables for
 * instances (methods, getters and setters) and a class table that holds a constructor and five
 * constant fields. Each entry points at one static callback below. Every callback finds the
 * ObjectTranslator for the Lua state and reads the PageController at stack index 1. It then
 * converts the remaining Lua values into C# arguments, calls the matching PageController member
 * and pushes any result back. Overloads and optional parameters are chosen by argument count and
 * Lua type, and C# exceptions and unmatched calls become Lua errors.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using XLua;
using System.Collections;
namespace XLua.CSObjectWrap
{
    using Utils = XLua.Utils;
    using LuaAPI = XLua.LuaDLL.Lua;
    /// <summary>
    /// Holds only static callbacks and keeps no state between calls. Each callback therefore looks
    /// up its translator again from the state it is handed, and one wrapper type can serve any
    /// number of Lua states.
    /// </summary>
    public class PageControllerWrap 
    {
        /// <summary>
        /// The constructor does nothing. Every callback is static and is reached through the tables
        /// that __Register fills, so no instance of this class is involved in serving a Lua call.
        /// </summary>
        public PageControllerWrap()
		{
		}
		
        
		
		
		/// <summary>
		/// Runs when Lua calls the PageController class table as a constructor. It builds the
		/// object with its parameterless constructor and pushes it so the Lua caller receives it.
		/// It returns 1, the number of values pushed. Any other stack size skips the constructor
		/// entirely and falls through to the invalid-arguments error at the end.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(IntPtr L)
        {
            
            // The try block covers the translator lookup as well as the constructor, so a failure
            // in either one becomes a Lua error rather than an exception escaping into native
            // code.
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				
				// Exactly one value on the stack is the only accepted shape. Passing any argument,
				// as in a call with 5, raises the count to 2 and skips this branch, because no
				// PageController constructor with parameters is exposed here.
				if (LuaAPI.lua_gettop(L) == 1)
				{
					
					PageController gen_ret = new PageController();
					// The translator wraps the new object for Lua. Returning 1 tells Lua that one
					// value was left on the stack as the call's result.
					translator.Push(L, gen_ret);
					return 1;
				}
				
			} catch(System.Exception gen_e) {
				// Exceptions thrown by the PageController constructor become a Lua error whose
				// text is "c# exception:" followed by the exception's ToString output. That output
				// carries the type, the message and the stack trace.
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
            // Reached only when the argument count is wrong. The constructor was never called, so
            // no half-built object exists.
            return LuaAPI.luaL_error(L, "invalid arguments to PageController constructor!");
            
        }
        
		/// <summary>
		/// Installs the PageController bindings for one Lua state in two phases. The object phase,
		/// between BeginObjectRegister and EndObjectRegister, fills the per-instance method, getter
		/// and setter tables. The class phase, between BeginClassRegister and EndClassRegister,
		/// builds the static table that holds the constructor and the constants. Each Begin is
		/// closed by its End before the next phase opens, and Lua code can reach none of these
		/// members until this has run for its state.
		/// </summary>
		public static void __Register(IntPtr L)
		{
			// The translator is found from the state being registered, so registering into a
			// second Lua state binds that state's own translator.
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(PageController);
			// The last three numbers match the registrations that follow. There are 87 methods (80
			// page-specific entries plus 7 general ones), 7 getters and 3 setters. The leading 0
			// matches the absence of any metamethod registrations. Keep these counts in step when
			// a registration is added or removed.
			Utils.BeginObjectRegister(type, L, translator, 0, 87, 7, 3);
			
			
            // Each METHOD_IDX entry maps a Lua-visible name to the static callback that unpacks
            // its arguments. The string is what Lua writes after the colon, as in
            // pc:ShowWeaponPage(). Renaming the C# method without changing this string leaves Lua
            // calling it under the old name.
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowWeaponPage", _m_ShowWeaponPage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowEquipPage", _m_ShowEquipPage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowEquipConfirmPage", _m_ShowEquipConfirmPage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowGameModePage", _m_ShowGameModePage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowCareerPage", _m_ShowCareerPage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowLevelRacePage", _m_ShowLevelRacePage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowSingleModePage", _m_ShowSingleModePage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowLevelRaceBonusPage", _m_ShowLevelRaceBonusPage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowGeneralIntroPage", _m_ShowGeneralIntroPage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowLeveRaceChoosePlanePage", _m_ShowLeveRaceChoosePlanePage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowLeaderboardPage", _m_ShowLeaderboardPage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowTechnologyPage", _m_ShowTechnologyPage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowTechUpgradePage", _m_ShowTechUpgradePage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowTechLevFullPage", _m_ShowTechLevFullPage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowTechIntroPage", _m_ShowTechIntroPage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowCrystalIntroPage", _m_ShowCrystalIntroPage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowCrystalExchangePage", _m_ShowCrystalExchangePage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowWeaponIntroPage", _m_ShowWeaponIntroPage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowPlaneDetailPage", _m_ShowPlaneDetailPage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowShopPage", _m_ShowShopPage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ExitCurPagesThanGotoShop", _m_ExitCurPagesThanGotoShop);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowNeedMoreMoneyPage", _m_ShowNeedMoreMoneyPage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowWarnMoreMoneyPage", _m_ShowWarnMoreMoneyPage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowAchievementPage", _m_ShowAchievementPage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowReceiveAwardPage", _m_ShowReceiveAwardPage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowPremiumPage", _m_ShowPremiumPage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowPremiumConfirmPage", _m_ShowPremiumConfirmPage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowAccountPage", _m_ShowAccountPage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowWeaponConfirmPage", _m_ShowWeaponConfirmPage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowPurchaseSuccess", _m_ShowPurchaseSuccess);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowPurchaseFailed", _m_ShowPurchaseFailed);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowConfirmDialogPage", _m_ShowConfirmDialogPage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowConfirmDialogTutorialPage", _m_ShowConfirmDialogTutorialPage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowGuideRewardPage", _m_ShowGuideRewardPage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowSurvivalRewardPage", _m_ShowSurvivalRewardPage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowNavalBattleRewardPage", _m_ShowNavalBattleRewardPage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowCareerRewardPage", _m_ShowCareerRewardPage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowLevelRaceRewardPage", _m_ShowLevelRaceRewardPage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowPvpRewardPage", _m_ShowPvpRewardPage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowSurvivalExtraBonusPage", _m_ShowSurvivalExtraBonusPage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowFightTutorialPage", _m_ShowFightTutorialPage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowCalibratePage", _m_ShowCalibratePage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "IsCalibrating", _m_IsCalibrating);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "CancelCalibrating", _m_CancelCalibrating);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowFightScorePage", _m_ShowFightScorePage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowPlaneUnlockedPage", _m_ShowPlaneUnlockedPage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowLevelUpPage", _m_ShowLevelUpPage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowWaitOpponentPage", _m_ShowWaitOpponentPage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowWarningTextPage", _m_ShowWarningTextPage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "HideWarningTextPage", _m_HideWarningTextPage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowVersusPage", _m_ShowVersusPage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "HideVersusPage", _m_HideVersusPage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowTestPlanePage", _m_ShowTestPlanePage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowMonthlyRewardPage", _m_ShowMonthlyRewardPage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowPlanePurchasePage", _m_ShowPlanePurchasePage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowPushPlanePurchasePage", _m_ShowPushPlanePurchasePage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowPushPlanePurchasePageDelay", _m_ShowPushPlanePurchasePageDelay);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowHirePlanePurchasePage", _m_ShowHirePlanePurchasePage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowHirePlanePurchasePageDelay", _m_ShowHirePlanePurchasePageDelay);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowPlanePurchaseSuccessPage", _m_ShowPlanePurchaseSuccessPage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowPushPackPurchasePage", _m_ShowPushPackPurchasePage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowPushPackPurchasePageDelay", _m_ShowPushPackPurchasePageDelay);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowSpecialPushPackPurchasePage", _m_ShowSpecialPushPackPurchasePage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowSpecialPushPackPurchasePageDelay", _m_ShowSpecialPushPackPurchasePageDelay);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowAnniversaryBoundsPage", _m_ShowAnniversaryBoundsPage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowChoosePlanePage", _m_ShowChoosePlanePage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowPausePage", _m_ShowPausePage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowUpgradeInfoPage", _m_ShowUpgradeInfoPage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowAnnouncementPage", _m_ShowAnnouncementPage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowRoomListAndChatPage", _m_ShowRoomListAndChatPage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowWarnSwitchPlanePage", _m_ShowWarnSwitchPlanePage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowDailyBonusPage", _m_ShowDailyBonusPage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowIapBonusPage", _m_ShowIapBonusPage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowSpecialDailyBonusPage", _m_ShowSpecialDailyBonusPage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowPvpBonusPackagePage", _m_ShowPvpBonusPackagePage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowAntiWarshipModePage", _m_ShowAntiWarshipModePage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowAntiWarshipChoosePlanePage", _m_ShowAntiWarshipChoosePlanePage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowWingmanChoosePlanePage", _m_ShowWingmanChoosePlanePage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowAntiWarshipPreparePage", _m_ShowAntiWarshipPreparePage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "HideAntiWarshipPreparePage", _m_HideAntiWarshipPreparePage);
			
			// The seven entries from here handle pages in general rather than one screen. Several
			// of them take a page name as their first argument: checking, showing, hiding and
			// fetching pages, plus releasing and dismissing pop pages.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Release", _m_Release);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "IsPageActive", _m_IsPageActive);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "DismissAllPopPage", _m_DismissAllPopPage);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowBasePage", _m_ShowBasePage);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowPopPage", _m_ShowPopPage);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "HidePage", _m_HidePage);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetActivePage", _m_GetActivePage);
			// GETTER_IDX entries answer property reads such as pc.HasPopPage. WDBIPC,
			// IsMainPageActive, IsCloseUpPageActive and HasPopPage have no SETTER_IDX entry, so
			// Lua can read them but not assign them through these tables.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "WDBIPC", _g_get_WDBIPC);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "IsMainPageActive", _g_get_IsMainPageActive);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "IsCloseUpPageActive", _g_get_IsCloseUpPageActive);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "HasPopPage", _g_get_HasPopPage);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "currentPages", _g_get_currentPages);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "CurrentBasePage", _g_get_CurrentBasePage);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "LastBasePage", _g_get_LastBasePage);
            
			// A Lua assignment such as pc.CurrentBasePage = name routes to these setters. Only
			// these three names are registered for writing.
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "currentPages", _s_set_currentPages);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "CurrentBasePage", _s_set_CurrentBasePage);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "LastBasePage", _s_set_LastBasePage);
            
			
			// Null is passed for each of the five trailing hooks. The instance tables therefore
			// get no custom index, newindex or array handlers beyond the names registered above.
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

		    // The class table's constructor slot is __CreateInstance, so a Lua call on the class
		    // goes through the single-shape check described there.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 6, 0, 0);
			// The constants are registered as literal values. Lua reads 0, 1, 1000, 10 and the
			// path string exactly as they are written here, so a different value in PageController
			// itself would not reach Lua until these lines change too.
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Default_tweenGroup", 0);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "SeperateChild_tweenGroup", 1);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "TopDepth", 1000);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "depthInterval", 10);
			// The trailing slash is part of the value. Concatenating a name directly, as in
			// resourcePath .. "Shop", yields "Prefabs/MenuPrefabs_HD/Shop" with no separator to
			// add.
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "resourcePath", "Prefabs/MenuPrefabs_HD/");
            
			
			// Closes the class phase. After this the constructor and the constants are readable
			// from Lua as fields of the class table.
			Utils.EndClassRegister(type, L, translator);
        }
        
        
        
        
        /// <summary>
        /// Bridge for pc:ShowWeaponPage(). The colon syntax puts the PageController at stack index
        /// 1, and FastGetCSObj reads it back as the C# object. The argument count is never checked,
        /// so extra Lua arguments are ignored. The wrapper returns 0 because the method yields no
        /// result.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowWeaponPage(IntPtr L)
        {
            
            try {
                // The translator belongs to this Lua state and converts stack values to and from
                // C# objects for the lines that follow.
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // A wrong or absent self object shows up as an exception, either from the cast or
                // from the call that follows. The catch reports it to Lua. This is what a caller
                // sees after writing pc.ShowWeaponPage() with a dot instead of a colon.
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.ShowWeaponPage(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                // Exceptions raised inside ShowWeaponPage land here as well. A failure in page
                // code therefore reaches Lua as an error starting "c# exception:", never as a
                // return value.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Bridge for pc:ShowEquipPage(). It reads nothing past index 1 and pushes nothing, so
        /// local r = pc:ShowEquipPage() leaves r as nil.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowEquipPage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.ShowEquipPage(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Forwards the plane id from stack index 2 with no count or type check. Lua's string
        /// conversion applies as is: a number such as 12 arrives as "12", while nil, a table or an
        /// absent argument arrives as null.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowEquipConfirmPage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                string _planeId = LuaAPI.lua_tostring(L, 2);
                    
                    gen_to_be_invoked.ShowEquipConfirmPage( _planeId );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Zero-argument bridge for pc:ShowGameModePage(). Since the count is not examined,
        /// pc:ShowGameModePage(1, 2) behaves exactly like the bare call.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowGameModePage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.ShowGameModePage(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Bridge for pc:ShowCareerPage(). Errors in the page code are raised as Lua errors, so a
        /// Lua caller that must carry on after a failed show has to wrap the call in pcall.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowCareerPage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.ShowCareerPage(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Zero-argument bridge for pc:ShowLevelRacePage(). It follows the same unchecked pattern
        /// as the other plain page openers: read self, call, return 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowLevelRacePage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.ShowLevelRacePage(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Zero-argument bridge for pc:ShowSingleModePage(). No value is pushed back, so the call's
        /// only visible outcome in Lua is success or a raised error.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowSingleModePage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.ShowSingleModePage(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Reads three positional arguments. Indices 2 and 3 are converted by translator.Get into
        /// the GameModes and LevelRaceType enums, and index 4 is read as an int. For example,
        /// pc:ShowLevelRaceBonusPage(mode, raceType, 3) passes levelIndex 3. No count or type check
        /// runs first, so any conversion failure inside Get surfaces as an exception that the catch
        /// reports.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowLevelRaceBonusPage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                GameModes _gameMode;translator.Get(L, 2, out _gameMode);
                LevelRaceType _levelRaceType;translator.Get(L, 3, out _levelRaceType);
                // Index 4 is read with xlua_tointeger and no preceding type check, so a non-number
                // in that slot is not rejected here.
                int _levelIndex = LuaAPI.xlua_tointeger(L, 4);
                    
                    gen_to_be_invoked.ShowLevelRaceBonusPage( _gameMode, _levelRaceType, _levelIndex );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Passes three strings from indices 2 to 4, each converted on its own. A shorter call such
        /// as pc:ShowGeneralIntroPage("id", "text") still reaches the method, with _draft null.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowGeneralIntroPage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                string _id = LuaAPI.lua_tostring(L, 2);
                string _descr = LuaAPI.lua_tostring(L, 3);
                string _draft = LuaAPI.lua_tostring(L, 4);
                    
                    gen_to_be_invoked.ShowGeneralIntroPage( _id, _descr, _draft );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Same enum conversion as the bonus-page bridge but without the level index. Only indices
        /// 2 and 3 are read, so a third Lua argument is ignored.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowLeveRaceChoosePlanePage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                GameModes _gameMode;translator.Get(L, 2, out _gameMode);
                LevelRaceType _levelRaceType;translator.Get(L, 3, out _levelRaceType);
                    
                    gen_to_be_invoked.ShowLeveRaceChoosePlanePage( _gameMode, _levelRaceType );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Zero-argument bridge for pc:ShowLeaderboardPage(). Nothing is converted, so the only
        /// possible failures come from resolving self or from the page code.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowLeaderboardPage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.ShowLeaderboardPage(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Passes a single plane id string from index 2. As in the other unchecked string bridges,
        /// nil or an absent value becomes null before ShowTechnologyPage sees it.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowTechnologyPage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                string _planeId = LuaAPI.lua_tostring(L, 2);
                    
                    gen_to_be_invoked.ShowTechnologyPage( _planeId );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Zero-argument bridge for pc:ShowTechUpgradePage(), returning no values to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowTechUpgradePage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.ShowTechUpgradePage(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Zero-argument bridge for pc:ShowTechLevFullPage(). Any arguments after self are left
        /// unread on the stack.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowTechLevFullPage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.ShowTechLevFullPage(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Zero-argument bridge for pc:ShowTechIntroPage(), following the read-self, call, return-0
        /// pattern.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowTechIntroPage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.ShowTechIntroPage(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Zero-argument bridge for pc:ShowCrystalIntroPage(). Its result count is 0, so nothing
        /// from C# is visible to the Lua caller.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowCrystalIntroPage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.ShowCrystalIntroPage(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Resolves an optional trailing int. Four stack values (self plus three arguments) call
        /// the method with the given number, and three stack values call it with num fixed at 1.
        /// Types are checked before any conversion, so pc:ShowCrystalExchangePage(rate, "yes")
        /// fails both branches because index 3 must be a real Lua boolean. That call ends at the
        /// invalid-arguments error.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowCrystalExchangePage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
            
            
                // lua_gettop counts every value on the stack, including the PageController at
                // index 1. gen_param_count is therefore one more than the number of Lua arguments.
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // The full form is tested first. Because the counts differ, the order of the two
                // branches does not change which one matches.
                if(gen_param_count == 4&& translator.Assignable<ExchangeRateID>(L, 2)&& LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3)&& LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 4)) 
                {
                    ExchangeRateID _exchangeRateID;translator.Get(L, 2, out _exchangeRateID);
                    // The type check above already confirmed a real boolean, so lua_toboolean
                    // returns the value as written rather than a truthiness conversion.
                    bool _completeMesssage = LuaAPI.lua_toboolean(L, 3);
                    int _num = LuaAPI.xlua_tointeger(L, 4);
                    
                    gen_to_be_invoked.ShowCrystalExchangePage( _exchangeRateID, _completeMesssage, _num );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 3&& translator.Assignable<ExchangeRateID>(L, 2)&& LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3)) 
                {
                    ExchangeRateID _exchangeRateID;translator.Get(L, 2, out _exchangeRateID);
                    bool _completeMesssage = LuaAPI.lua_toboolean(L, 3);
                    
                    // The omitted num is supplied as 1. pc:ShowCrystalExchangePage(rate, true)
                    // therefore calls ShowCrystalExchangePage(rate, true, 1).
                    gen_to_be_invoked.ShowCrystalExchangePage( _exchangeRateID, _completeMesssage, 1 );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached when neither branch matched, for example with two arguments or a non-boolean
            // second argument. In that case ShowCrystalExchangePage was not called.
            return LuaAPI.luaL_error(L, "invalid arguments to PageController.ShowCrystalExchangePage!");
        }
        
        /// <summary>
        /// Zero-argument bridge for pc:ShowWeaponIntroPage(), returning 0 results.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowWeaponIntroPage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.ShowWeaponIntroPage(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Forwards a plane id string from index 2 unchecked. A number id is turned into its string
        /// form before it reaches ShowPlaneDetailPage.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowPlaneDetailPage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                string _planeId = LuaAPI.lua_tostring(L, 2);
                    
                    gen_to_be_invoked.ShowPlaneDetailPage( _planeId );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Zero-argument bridge for pc:ShowShopPage(). It reads only self and returns no values.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowShopPage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.ShowShopPage(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Zero-argument bridge for pc:ExitCurPagesThanGotoShop(). The Lua name matches the C#
        /// method name exactly, so Lua callers use that spelling.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ExitCurPagesThanGotoShop(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.ExitCurPagesThanGotoShop(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Picks among three calls by count and type. Three stack values pass a Cost and an Action.
        /// Two stack values pass a Cost alone, with null for the callback. Four stack values pass a
        /// CostType, a number and an Action. For example, pc:ShowNeedMoreMoneyPage(costType, 500,
        /// fn) has count 4 and reaches the third branch with _value 500. A CostType and number
        /// without a callback has count 3, fails the Cost check and ends at the invalid-arguments
        /// error.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowNeedMoreMoneyPage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
            
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 3&& translator.Assignable<Cost>(L, 2)&& translator.Assignable<System.Action>(L, 3)) 
                {
                    // GetObject converts index 2 to Cost after Assignable has already accepted it,
                    // so the cast here matches the checked type.
                    Cost _cost = (Cost)translator.GetObject(L, 2, typeof(Cost));
                    // GetDelegate turns the Lua function at index 3 into a System.Action. C# can
                    // invoke that delegate later, after this wrapper has returned to Lua.
                    System.Action _buyMoneyAction = translator.GetDelegate<System.Action>(L, 3);
                    
                    gen_to_be_invoked.ShowNeedMoreMoneyPage( _cost, _buyMoneyAction );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 2&& translator.Assignable<Cost>(L, 2)) 
                {
                    Cost _cost = (Cost)translator.GetObject(L, 2, typeof(Cost));
                    
                    // The two-value form passes null for the callback, so a caller that omits fn
                    // gets the same page with no buy action attached.
                    gen_to_be_invoked.ShowNeedMoreMoneyPage( _cost, null );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 4&& translator.Assignable<CostType>(L, 2)&& LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 3)&& translator.Assignable<System.Action>(L, 4)) 
                {
                    // translator.Get converts index 2 to the CostType enum. This branch is reached
                    // only after Assignable<CostType> accepted that value.
                    CostType _costType;translator.Get(L, 2, out _costType);
                    int _value = LuaAPI.xlua_tointeger(L, 3);
                    System.Action _buyMoneyAction = translator.GetDelegate<System.Action>(L, 4);
                    
                    gen_to_be_invoked.ShowNeedMoreMoneyPage( _costType, _value, _buyMoneyAction );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached when no branch matched, for example a Cost followed by a non-function. None
            // of the three ShowNeedMoreMoneyPage overloads was called.
            return LuaAPI.luaL_error(L, "invalid arguments to PageController.ShowNeedMoreMoneyPage!");
        }
        
        /// <summary>
        /// Takes one Cost from index 2 without first checking its type, unlike the branches of
        /// ShowNeedMoreMoneyPage, and forwards whatever GetObject produces. Extra arguments are
        /// ignored.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowWarnMoreMoneyPage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                Cost _cost = (Cost)translator.GetObject(L, 2, typeof(Cost));
                    
                    gen_to_be_invoked.ShowWarnMoreMoneyPage( _cost );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Zero-argument bridge for pc:ShowAchievementPage(), pushing nothing back.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowAchievementPage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.ShowAchievementPage(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Passes four strings from indices 2 to 5, in the same order as the C# parameters. A call
        /// with only three, such as pc:ShowReceiveAwardPage(t, name, descr), still runs, with _UUID
        /// null.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowReceiveAwardPage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                string _tpe = LuaAPI.lua_tostring(L, 2);
                string _petName = LuaAPI.lua_tostring(L, 3);
                string _awardDescr = LuaAPI.lua_tostring(L, 4);
                string _UUID = LuaAPI.lua_tostring(L, 5);
                    
                    gen_to_be_invoked.ShowReceiveAwardPage( _tpe, _petName, _awardDescr, _UUID );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Zero-argument bridge for pc:ShowPremiumPage(). An exception from the page code is
        /// reported to Lua through the shared catch.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowPremiumPage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.ShowPremiumPage(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Reads a Premium object from index 2 through GetObject and an int step from index 3.
        /// Neither value is type-checked beforehand, so the arguments must be given in that order,
        /// as in pc:ShowPremiumConfirmPage(p, 2).
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowPremiumConfirmPage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                Premium _p = (Premium)translator.GetObject(L, 2, typeof(Premium));
                int _step = LuaAPI.xlua_tointeger(L, 3);
                    
                    gen_to_be_invoked.ShowPremiumConfirmPage( _p, _step );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Zero-argument bridge for pc:ShowAccountPage(), returning 0 results.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowAccountPage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.ShowAccountPage(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Forwards a weapon type string from index 2 and a step int from index 3, as in
        /// pc:ShowWeaponConfirmPage("missile", 1). The order matters because nothing checks which
        /// slot holds which type.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowWeaponConfirmPage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                string _weaponType = LuaAPI.lua_tostring(L, 2);
                int _step = LuaAPI.xlua_tointeger(L, 3);
                    
                    gen_to_be_invoked.ShowWeaponConfirmPage( _weaponType, _step );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Zero-argument bridge for pc:ShowPurchaseSuccess(). It reads only self and returns no
        /// values.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowPurchaseSuccess(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.ShowPurchaseSuccess(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Zero-argument bridge for pc:ShowPurchaseFailed(), following the same pattern as the
        /// success bridge above.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowPurchaseFailed(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.ShowPurchaseFailed(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Dispatches between two families of ShowConfirmDialogPage overloads. Counts 5 to 8 call
        /// the single-button form: text, title, OK text, callback, then up to three booleans. That
        /// form's GameObject result is pushed. Counts 7 to 10 call the two-button form, which adds
        /// cancel text and a cancel callback at indices 6 and 7, and return nothing. Counts 7 and 8
        /// belong to both families, so the type at index 6 decides: a boolean selects the
        /// single-button form, and a string or nil selects the two-button form.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowConfirmDialogPage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
            
            
                // The count includes self at index 1. pc:ShowConfirmDialogPage(a, b, c, fn)
                // therefore gives 5, not 4.
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // Text slots accept nil as well as a string, so a nil title passes this check and
                // reaches C# as null. The three trailing flags must be actual booleans; a nil in
                // one of them fails this branch.
                if(gen_param_count == 8&& (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 3) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 3)) && (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 4) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 4)) && translator.Assignable<System.Action>(L, 5)&& LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 6)&& LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 7)&& LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 8)) 
                {
                    string _text = LuaAPI.lua_tostring(L, 2);
                    string _title = LuaAPI.lua_tostring(L, 3);
                    string _OKText = LuaAPI.lua_tostring(L, 4);
                    System.Action _callbackAction = translator.GetDelegate<System.Action>(L, 5);
                    bool _becauseOfCost = LuaAPI.lua_toboolean(L, 6);
                    bool _EnoughMoney = LuaAPI.lua_toboolean(L, 7);
                    bool _Purchased = LuaAPI.lua_toboolean(L, 8);
                    
                        // Only the single-button form returns a GameObject. It is pushed so that
                        // local dlg = pc:ShowConfirmDialogPage(msg, title, ok, fn) gives the
                        // caller the dialog object.
                        UnityEngine.GameObject gen_ret = gen_to_be_invoked.ShowConfirmDialogPage( _text, _title, _OKText, _callbackAction, _becauseOfCost, _EnoughMoney, _Purchased );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    // One result is reported: the dialog object pushed just above.
                    return 1;
                }
                if(gen_param_count == 7&& (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 3) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 3)) && (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 4) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 4)) && translator.Assignable<System.Action>(L, 5)&& LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 6)&& LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 7)) 
                {
                    string _text = LuaAPI.lua_tostring(L, 2);
                    string _title = LuaAPI.lua_tostring(L, 3);
                    string _OKText = LuaAPI.lua_tostring(L, 4);
                    System.Action _callbackAction = translator.GetDelegate<System.Action>(L, 5);
                    bool _becauseOfCost = LuaAPI.lua_toboolean(L, 6);
                    bool _EnoughMoney = LuaAPI.lua_toboolean(L, 7);
                    
                        // With seven stack values the last flag is omitted, and true is supplied
                        // for _Purchased.
                        UnityEngine.GameObject gen_ret = gen_to_be_invoked.ShowConfirmDialogPage( _text, _title, _OKText, _callbackAction, _becauseOfCost, _EnoughMoney, true );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                if(gen_param_count == 6&& (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 3) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 3)) && (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 4) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 4)) && translator.Assignable<System.Action>(L, 5)&& LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 6)) 
                {
                    string _text = LuaAPI.lua_tostring(L, 2);
                    string _title = LuaAPI.lua_tostring(L, 3);
                    string _OKText = LuaAPI.lua_tostring(L, 4);
                    System.Action _callbackAction = translator.GetDelegate<System.Action>(L, 5);
                    bool _becauseOfCost = LuaAPI.lua_toboolean(L, 6);
                    
                        // With six stack values, _EnoughMoney defaults to false and _Purchased
                        // defaults to true, leaving only becauseOfCost under the caller's control.
                        UnityEngine.GameObject gen_ret = gen_to_be_invoked.ShowConfirmDialogPage( _text, _title, _OKText, _callbackAction, _becauseOfCost, false, true );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                if(gen_param_count == 5&& (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 3) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 3)) && (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 4) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 4)) && translator.Assignable<System.Action>(L, 5)) 
                {
                    string _text = LuaAPI.lua_tostring(L, 2);
                    string _title = LuaAPI.lua_tostring(L, 3);
                    string _OKText = LuaAPI.lua_tostring(L, 4);
                    System.Action _callbackAction = translator.GetDelegate<System.Action>(L, 5);
                    
                        // Five stack values is the shortest accepted form, and the three flags
                        // become true, false and true. For example,
                        // pc:ShowConfirmDialogPage("Buy?", "Shop", "OK", fn) passes becauseOfCost
                        // true, EnoughMoney false and Purchased true.
                        UnityEngine.GameObject gen_ret = gen_to_be_invoked.ShowConfirmDialogPage( _text, _title, _OKText, _callbackAction, true, false, true );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                // Ten stack values select the two-button form with every flag given. No
                // single-button branch accepts 10, so its position after them does not affect
                // matching.
                if(gen_param_count == 10&& (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 3) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 3)) && (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 4) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 4)) && translator.Assignable<System.Action>(L, 5)&& (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 6) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 6)) && translator.Assignable<System.Action>(L, 7)&& LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 8)&& LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 9)&& LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 10)) 
                {
                    string __msg = LuaAPI.lua_tostring(L, 2);
                    string __title = LuaAPI.lua_tostring(L, 3);
                    string __oKText = LuaAPI.lua_tostring(L, 4);
                    System.Action __oKCallbackAction = translator.GetDelegate<System.Action>(L, 5);
                    string __cancelText = LuaAPI.lua_tostring(L, 6);
                    // The cancel callback is converted the same way as the OK callback, so each
                    // button can run its own Lua function later.
                    System.Action __cancelCallbackAction = translator.GetDelegate<System.Action>(L, 7);
                    bool _becauseOfCost = LuaAPI.lua_toboolean(L, 8);
                    bool _EnoughMoney = LuaAPI.lua_toboolean(L, 9);
                    bool _Purchased = LuaAPI.lua_toboolean(L, 10);
                    
                    // Nothing is pushed from the two-button branches and 0 is returned. A Lua
                    // caller assigning the result gets nil, unlike with the single-button
                    // branches.
                    gen_to_be_invoked.ShowConfirmDialogPage( __msg, __title, __oKText, __oKCallbackAction, __cancelText, __cancelCallbackAction, _becauseOfCost, _EnoughMoney, _Purchased );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 9&& (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 3) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 3)) && (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 4) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 4)) && translator.Assignable<System.Action>(L, 5)&& (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 6) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 6)) && translator.Assignable<System.Action>(L, 7)&& LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 8)&& LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 9)) 
                {
                    string __msg = LuaAPI.lua_tostring(L, 2);
                    string __title = LuaAPI.lua_tostring(L, 3);
                    string __oKText = LuaAPI.lua_tostring(L, 4);
                    System.Action __oKCallbackAction = translator.GetDelegate<System.Action>(L, 5);
                    string __cancelText = LuaAPI.lua_tostring(L, 6);
                    System.Action __cancelCallbackAction = translator.GetDelegate<System.Action>(L, 7);
                    bool _becauseOfCost = LuaAPI.lua_toboolean(L, 8);
                    bool _EnoughMoney = LuaAPI.lua_toboolean(L, 9);
                    
                    // With nine stack values the final flag is omitted, and _Purchased defaults to
                    // true.
                    gen_to_be_invoked.ShowConfirmDialogPage( __msg, __title, __oKText, __oKCallbackAction, __cancelText, __cancelCallbackAction, _becauseOfCost, _EnoughMoney, true );
                    
                    
                    
                    return 0;
                }
                // Eight stack values land here only when index 6 holds a string or nil. A boolean
                // at index 6 was already taken by the count-8 single-button branch above.
                if(gen_param_count == 8&& (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 3) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 3)) && (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 4) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 4)) && translator.Assignable<System.Action>(L, 5)&& (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 6) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 6)) && translator.Assignable<System.Action>(L, 7)&& LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 8)) 
                {
                    string __msg = LuaAPI.lua_tostring(L, 2);
                    string __title = LuaAPI.lua_tostring(L, 3);
                    string __oKText = LuaAPI.lua_tostring(L, 4);
                    System.Action __oKCallbackAction = translator.GetDelegate<System.Action>(L, 5);
                    string __cancelText = LuaAPI.lua_tostring(L, 6);
                    System.Action __cancelCallbackAction = translator.GetDelegate<System.Action>(L, 7);
                    bool _becauseOfCost = LuaAPI.lua_toboolean(L, 8);
                    
                    // Flags after becauseOfCost default to false for EnoughMoney and true for
                    // Purchased, the same defaults the single-button six-value branch uses.
                    gen_to_be_invoked.ShowConfirmDialogPage( __msg, __title, __oKText, __oKCallbackAction, __cancelText, __cancelCallbackAction, _becauseOfCost, false, true );
                    
                    
                    
                    return 0;
                }
                // The shortest two-button form gives only texts and callbacks. A boolean at index
                // 6 would have matched the count-7 single-button branch first.
                if(gen_param_count == 7&& (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 3) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 3)) && (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 4) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 4)) && translator.Assignable<System.Action>(L, 5)&& (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 6) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 6)) && translator.Assignable<System.Action>(L, 7)) 
                {
                    string __msg = LuaAPI.lua_tostring(L, 2);
                    string __title = LuaAPI.lua_tostring(L, 3);
                    string __oKText = LuaAPI.lua_tostring(L, 4);
                    System.Action __oKCallbackAction = translator.GetDelegate<System.Action>(L, 5);
                    string __cancelText = LuaAPI.lua_tostring(L, 6);
                    System.Action __cancelCallbackAction = translator.GetDelegate<System.Action>(L, 7);
                    
                    // All three flags are filled with true, false and true, matching the
                    // five-value single-button defaults.
                    gen_to_be_invoked.ShowConfirmDialogPage( __msg, __title, __oKText, __oKCallbackAction, __cancelText, __cancelCallbackAction, true, false, true );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached when no branch matched, for example a number in a text slot, a non-function
            // callback, or a count below 5 or above 10.
            return LuaAPI.luaL_error(L, "invalid arguments to PageController.ShowConfirmDialogPage!");
        }
        
        /// <summary>
        /// Mirrors the ShowConfirmDialogPage dispatch with the same counts, type checks and
        /// defaults, and calls ShowConfirmDialogTutorialPage instead. Every branch here returns 0,
        /// so neither form hands a dialog object back to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowConfirmDialogTutorialPage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
            
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // Checked first among the count-8 branches. A boolean at index 6 routes here,
                // while a string or nil at index 6 falls through to the two-button branch further
                // down.
                if(gen_param_count == 8&& (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 3) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 3)) && (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 4) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 4)) && translator.Assignable<System.Action>(L, 5)&& LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 6)&& LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 7)&& LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 8)) 
                {
                    string _text = LuaAPI.lua_tostring(L, 2);
                    string _title = LuaAPI.lua_tostring(L, 3);
                    string _OKText = LuaAPI.lua_tostring(L, 4);
                    System.Action _callbackAction = translator.GetDelegate<System.Action>(L, 5);
                    bool _becauseOfCost = LuaAPI.lua_toboolean(L, 6);
                    bool _EnoughMoney = LuaAPI.lua_toboolean(L, 7);
                    bool _Purchased = LuaAPI.lua_toboolean(L, 8);
                    
                    gen_to_be_invoked.ShowConfirmDialogTutorialPage( _text, _title, _OKText, _callbackAction, _becauseOfCost, _EnoughMoney, _Purchased );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 7&& (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 3) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 3)) && (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 4) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 4)) && translator.Assignable<System.Action>(L, 5)&& LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 6)&& LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 7)) 
                {
                    string _text = LuaAPI.lua_tostring(L, 2);
                    string _title = LuaAPI.lua_tostring(L, 3);
                    string _OKText = LuaAPI.lua_tostring(L, 4);
                    System.Action _callbackAction = translator.GetDelegate<System.Action>(L, 5);
                    bool _becauseOfCost = LuaAPI.lua_toboolean(L, 6);
                    bool _EnoughMoney = LuaAPI.lua_toboolean(L, 7);
                    
                    // With seven values and booleans at 6 and 7, _Purchased is supplied as true.
                    gen_to_be_invoked.ShowConfirmDialogTutorialPage( _text, _title, _OKText, _callbackAction, _becauseOfCost, _EnoughMoney, true );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 6&& (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 3) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 3)) && (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 4) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 4)) && translator.Assignable<System.Action>(L, 5)&& LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 6)) 
                {
                    string _text = LuaAPI.lua_tostring(L, 2);
                    string _title = LuaAPI.lua_tostring(L, 3);
                    string _OKText = LuaAPI.lua_tostring(L, 4);
                    System.Action _callbackAction = translator.GetDelegate<System.Action>(L, 5);
                    bool _becauseOfCost = LuaAPI.lua_toboolean(L, 6);
                    
                    // Six values: EnoughMoney defaults to false and Purchased to true, as in the
                    // matching ShowConfirmDialogPage branch.
                    gen_to_be_invoked.ShowConfirmDialogTutorialPage( _text, _title, _OKText, _callbackAction, _becauseOfCost, false, true );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 5&& (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 3) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 3)) && (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 4) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 4)) && translator.Assignable<System.Action>(L, 5)) 
                {
                    string _text = LuaAPI.lua_tostring(L, 2);
                    string _title = LuaAPI.lua_tostring(L, 3);
                    string _OKText = LuaAPI.lua_tostring(L, 4);
                    System.Action _callbackAction = translator.GetDelegate<System.Action>(L, 5);
                    
                    // Five values: the flags become true, false and true, so a tutorial dialog
                    // with only texts and a callback behaves as if becauseOfCost were set.
                    gen_to_be_invoked.ShowConfirmDialogTutorialPage( _text, _title, _OKText, _callbackAction, true, false, true );
                    
                    
                    
                    return 0;
                }
                // The two-button tutorial branches start here. Ten values carry all three flags
                // explicitly, with cancel text at index 6 and its callback at index 7.
                if(gen_param_count == 10&& (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 3) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 3)) && (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 4) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 4)) && translator.Assignable<System.Action>(L, 5)&& (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 6) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 6)) && translator.Assignable<System.Action>(L, 7)&& LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 8)&& LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 9)&& LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 10)) 
                {
                    string _text = LuaAPI.lua_tostring(L, 2);
                    string _title = LuaAPI.lua_tostring(L, 3);
                    string _OKText = LuaAPI.lua_tostring(L, 4);
                    System.Action _callbackAction = translator.GetDelegate<System.Action>(L, 5);
                    string _cancelText = LuaAPI.lua_tostring(L, 6);
                    System.Action _cancelCallbackAction = translator.GetDelegate<System.Action>(L, 7);
                    bool _becauseOfCost = LuaAPI.lua_toboolean(L, 8);
                    bool _EnoughMoney = LuaAPI.lua_toboolean(L, 9);
                    bool _Purchased = LuaAPI.lua_toboolean(L, 10);
                    
                    gen_to_be_invoked.ShowConfirmDialogTutorialPage( _text, _title, _OKText, _callbackAction, _cancelText, _cancelCallbackAction, _becauseOfCost, _EnoughMoney, _Purchased );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 9&& (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 3) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 3)) && (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 4) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 4)) && translator.Assignable<System.Action>(L, 5)&& (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 6) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 6)) && translator.Assignable<System.Action>(L, 7)&& LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 8)&& LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 9)) 
                {
                    string _text = LuaAPI.lua_tostring(L, 2);
                    string _title = LuaAPI.lua_tostring(L, 3);
                    string _OKText = LuaAPI.lua_tostring(L, 4);
                    System.Action _callbackAction = translator.GetDelegate<System.Action>(L, 5);
                    string _cancelText = LuaAPI.lua_tostring(L, 6);
                    System.Action _cancelCallbackAction = translator.GetDelegate<System.Action>(L, 7);
                    bool _becauseOfCost = LuaAPI.lua_toboolean(L, 8);
                    bool _EnoughMoney = LuaAPI.lua_toboolean(L, 9);
                    
                    // Nine values: only Purchased is defaulted, to true.
                    gen_to_be_invoked.ShowConfirmDialogTutorialPage( _text, _title, _OKText, _callbackAction, _cancelText, _cancelCallbackAction, _becauseOfCost, _EnoughMoney, true );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 8&& (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 3) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 3)) && (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 4) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 4)) && translator.Assignable<System.Action>(L, 5)&& (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 6) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 6)) && translator.Assignable<System.Action>(L, 7)&& LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 8)) 
                {
                    string _text = LuaAPI.lua_tostring(L, 2);
                    string _title = LuaAPI.lua_tostring(L, 3);
                    string _OKText = LuaAPI.lua_tostring(L, 4);
                    System.Action _callbackAction = translator.GetDelegate<System.Action>(L, 5);
                    string _cancelText = LuaAPI.lua_tostring(L, 6);
                    System.Action _cancelCallbackAction = translator.GetDelegate<System.Action>(L, 7);
                    bool _becauseOfCost = LuaAPI.lua_toboolean(L, 8);
                    
                    // Eight values with a string or nil at index 6: EnoughMoney defaults to false
                    // and Purchased to true.
                    gen_to_be_invoked.ShowConfirmDialogTutorialPage( _text, _title, _OKText, _callbackAction, _cancelText, _cancelCallbackAction, _becauseOfCost, false, true );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 7&& (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 3) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 3)) && (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 4) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 4)) && translator.Assignable<System.Action>(L, 5)&& (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 6) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 6)) && translator.Assignable<System.Action>(L, 7)) 
                {
                    string _text = LuaAPI.lua_tostring(L, 2);
                    string _title = LuaAPI.lua_tostring(L, 3);
                    string _OKText = LuaAPI.lua_tostring(L, 4);
                    System.Action _callbackAction = translator.GetDelegate<System.Action>(L, 5);
                    string _cancelText = LuaAPI.lua_tostring(L, 6);
                    System.Action _cancelCallbackAction = translator.GetDelegate<System.Action>(L, 7);
                    
                    // Seven values with a string or nil at index 6: all flags default to true,
                    // false and true.
                    gen_to_be_invoked.ShowConfirmDialogTutorialPage( _text, _title, _OKText, _callbackAction, _cancelText, _cancelCallbackAction, true, false, true );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached when no tutorial branch matched. The error text names
            // ShowConfirmDialogTutorialPage so the failing call can be told apart from the
            // non-tutorial dialog.
            return LuaAPI.luaL_error(L, "invalid arguments to PageController.ShowConfirmDialogTutorialPage!");
        }
        
        /// <summary>
        /// Chooses by count between the (string, int) and (string, int, int) overloads.
        /// pc:ShowGuideRewardPage("area", 2) calls the first, and pc:ShowGuideRewardPage("area", 2,
        /// 1) calls the second. The step slots must hold real Lua numbers: the string "2" fails the
        /// type check and leads to the invalid-arguments error even though Lua could convert it.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowGuideRewardPage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
            
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 3&& (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2))&& LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 3)) 
                {
                    string _focusOnArea = LuaAPI.lua_tostring(L, 2);
                    int _step = LuaAPI.xlua_tointeger(L, 3);
                    
                    gen_to_be_invoked.ShowGuideRewardPage( _focusOnArea, _step );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 4&& (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2))&& LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 3)&& LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 4)) 
                {
                    string _focusOnArea = LuaAPI.lua_tostring(L, 2);
                    int _step = LuaAPI.xlua_tointeger(L, 3);
                    int _substep = LuaAPI.xlua_tointeger(L, 4);
                    
                    gen_to_be_invoked.ShowGuideRewardPage( _focusOnArea, _step, _substep );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached for counts other than 3 and 4, or when a type check failed, without calling
            // either overload.
            return LuaAPI.luaL_error(L, "invalid arguments to PageController.ShowGuideRewardPage!");
        }
        
        /// <summary>
        /// Zero-argument bridge for pc:ShowSurvivalRewardPage(), returning no values.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowSurvivalRewardPage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.ShowSurvivalRewardPage(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Zero-argument bridge for pc:ShowNavalBattleRewardPage(). Only self is read from the
        /// stack.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowNavalBattleRewardPage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.ShowNavalBattleRewardPage(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Zero-argument bridge for pc:ShowCareerRewardPage(), with errors reported through the
        /// shared catch.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowCareerRewardPage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.ShowCareerRewardPage(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Zero-argument bridge for pc:ShowLevelRaceRewardPage(). Extra Lua arguments are ignored
        /// because the count is never checked.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowLevelRaceRewardPage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.ShowLevelRaceRewardPage(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Zero-argument bridge for pc:ShowPvpRewardPage(), returning 0 results.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowPvpRewardPage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.ShowPvpRewardPage(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Zero-argument bridge for pc:ShowSurvivalExtraBonusPage(). It reads only self and pushes
        /// nothing.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowSurvivalExtraBonusPage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.ShowSurvivalExtraBonusPage(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// _direct is read with lua_toboolean and no type check. Nil or an absent argument gives
        /// false, and any value other than nil or false, including the number 0, gives true.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowFightTutorialPage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                bool _direct = LuaAPI.lua_toboolean(L, 2);
                    
                    gen_to_be_invoked.ShowFightTutorialPage( _direct );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// _offset follows Lua truthiness because its type is not checked. pc:ShowCalibratePage()
        /// passes false, and pc:ShowCalibratePage(1) passes true.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowCalibratePage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                bool _offset = LuaAPI.lua_toboolean(L, 2);
                    
                    gen_to_be_invoked.ShowCalibratePage( _offset );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Pushes the boolean from IsCalibrating and reports one result, so Lua can write if
        /// pc:IsCalibrating() then directly.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsCalibrating(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                        bool gen_ret = gen_to_be_invoked.IsCalibrating(  );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    
                    
                    return 1;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Zero-argument bridge for pc:CancelCalibrating(). It returns nothing, so a Lua caller
        /// that needs the new state reads it back through IsCalibrating.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CancelCalibrating(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.CancelCalibrating(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Resolves an optional boolean. Two stack values with a real boolean pass it through, and
        /// a bare call passes false. An explicit nil, as in pc:ShowFightScorePage(nil), still
        /// counts as a value and makes the count 2. It then fails the boolean check and ends at the
        /// invalid-arguments error.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowFightScorePage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
            
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 2&& LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 2)) 
                {
                    bool _fw = LuaAPI.lua_toboolean(L, 2);
                    
                    gen_to_be_invoked.ShowFightScorePage( _fw );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 1) 
                {
                    
                    gen_to_be_invoked.ShowFightScorePage( false );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached for any count other than 1 or 2, or for a non-boolean second value.
            return LuaAPI.luaL_error(L, "invalid arguments to PageController.ShowFightScorePage!");
        }
        
        /// <summary>
        /// Forwards a plane name string from index 2 unchecked. Nil or an absent value becomes
        /// null.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowPlaneUnlockedPage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                string _planeName = LuaAPI.lua_tostring(L, 2);
                    
                    gen_to_be_invoked.ShowPlaneUnlockedPage( _planeName );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Zero-argument bridge for pc:ShowLevelUpPage(), returning 0 results.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowLevelUpPage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.ShowLevelUpPage(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// aSwitch uses Lua truthiness with no type check, so omitting it passes false, the same as
        /// passing false or nil.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowWaitOpponentPage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                bool aSwitch = LuaAPI.lua_toboolean(L, 2);
                    
                    gen_to_be_invoked.ShowWaitOpponentPage( aSwitch );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Resolves two optional trailing parameters. Four stack values pass text, the colour flag
        /// and a time. Three pass text and the flag with time 3. Two pass text only, with the flag
        /// false and time 3. For example, pc:ShowWarningTextPage("Low fuel") calls
        /// ShowWarningTextPage("Low fuel", false, 3).
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowWarningTextPage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
            
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 4&& (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2))&& LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3)&& LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 4)) 
                {
                    string text = LuaAPI.lua_tostring(L, 2);
                    bool colord = LuaAPI.lua_toboolean(L, 3);
                    // lua_tonumber yields a double that is narrowed to float here. A duration such
                    // as 2.5 passes unchanged, while very large or very fine values lose
                    // precision.
                    float time = (float)LuaAPI.lua_tonumber(L, 4);
                    
                    gen_to_be_invoked.ShowWarningTextPage( text, colord, time );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 3&& (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2))&& LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3)) 
                {
                    string text = LuaAPI.lua_tostring(L, 2);
                    bool colord = LuaAPI.lua_toboolean(L, 3);
                    
                    // The omitted duration is supplied as 3.
                    gen_to_be_invoked.ShowWarningTextPage( text, colord, 3F );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 2&& (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2))) 
                {
                    string text = LuaAPI.lua_tostring(L, 2);
                    
                    gen_to_be_invoked.ShowWarningTextPage( text, false, 3F );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached when the text slot holds something other than a string or nil, or the count
            // is outside 2 to 4.
            return LuaAPI.luaL_error(L, "invalid arguments to PageController.ShowWarningTextPage!");
        }
        
        /// <summary>
        /// Zero-argument bridge for pc:HideWarningTextPage(), the counterpart Lua calls to remove
        /// the text shown by ShowWarningTextPage.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_HideWarningTextPage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.HideWarningTextPage(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Zero-argument bridge for pc:ShowVersusPage(), returning no values.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowVersusPage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.ShowVersusPage(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Zero-argument bridge for pc:HideVersusPage(), the paired call to ShowVersusPage.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_HideVersusPage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.HideVersusPage(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Zero-argument bridge for pc:ShowTestPlanePage(). Only self is read from the stack.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowTestPlanePage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.ShowTestPlanePage(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Zero-argument bridge for pc:ShowMonthlyRewardPage(), returning 0 results.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowMonthlyRewardPage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.ShowMonthlyRewardPage(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Zero-argument bridge for pc:ShowPlanePurchasePage(). Unlike the push and hire variants
        /// below, it takes no time argument.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowPlanePurchasePage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.ShowPlanePurchasePage(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Resolves an optional float end time, which is 0 when the argument is left out. The value
        /// must be a real Lua number. It is narrowed from double to float, so integers above 2^24
        /// can shift: 16777217 arrives as 16777216.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowPushPlanePurchasePage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
            
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 2&& LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2)) 
                {
                    float endTime = (float)LuaAPI.lua_tonumber(L, 2);
                    
                    gen_to_be_invoked.ShowPushPlanePurchasePage( endTime );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 1) 
                {
                    
                    gen_to_be_invoked.ShowPushPlanePurchasePage( 0F );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached when the argument is present but not a number, or when more than one
            // argument is given.
            return LuaAPI.luaL_error(L, "invalid arguments to PageController.ShowPushPlanePurchasePage!");
        }
        
        /// <summary>
        /// Zero-argument bridge for pc:ShowPushPlanePurchasePageDelay(). It passes no end time,
        /// unlike the non-delay variant.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowPushPlanePurchasePageDelay(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.ShowPushPlanePurchasePageDelay(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Same optional-float pattern as the push plane bridge. A bare call passes 0, and a number
        /// is narrowed to float before the call.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowHirePlanePurchasePage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
            
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 2&& LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2)) 
                {
                    float endTime = (float)LuaAPI.lua_tonumber(L, 2);
                    
                    gen_to_be_invoked.ShowHirePlanePurchasePage( endTime );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 1) 
                {
                    
                    gen_to_be_invoked.ShowHirePlanePurchasePage( 0F );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to PageController.ShowHirePlanePurchasePage!");
        }
        
        /// <summary>
        /// Zero-argument bridge for pc:ShowHirePlanePurchasePageDelay(), returning 0 results.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowHirePlanePurchasePageDelay(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.ShowHirePlanePurchasePageDelay(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Zero-argument bridge for pc:ShowPlanePurchaseSuccessPage(). It reads only self and
        /// pushes nothing.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowPlanePurchaseSuccessPage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.ShowPlanePurchaseSuccessPage(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Takes an optional numeric end time for ShowPushPackPurchasePage and defaults it to 0
        /// when no argument follows self. A string end time fails the LUA_TNUMBER check and raises
        /// the invalid-arguments error.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowPushPackPurchasePage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
            
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 2&& LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2)) 
                {
                    float endTime = (float)LuaAPI.lua_tonumber(L, 2);
                    
                    gen_to_be_invoked.ShowPushPackPurchasePage( endTime );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 1) 
                {
                    
                    gen_to_be_invoked.ShowPushPackPurchasePage( 0F );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to PageController.ShowPushPackPurchasePage!");
        }
        
        /// <summary>
        /// Zero-argument bridge for pc:ShowPushPackPurchasePageDelay().
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowPushPackPurchasePageDelay(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.ShowPushPackPurchasePageDelay(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Optional end time again: two stack values with a number pass it as a float, and one
        /// stack value passes 0. The two branches cannot both match because their counts differ.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowSpecialPushPackPurchasePage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
            
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 2&& LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2)) 
                {
                    float endTime = (float)LuaAPI.lua_tonumber(L, 2);
                    
                    gen_to_be_invoked.ShowSpecialPushPackPurchasePage( endTime );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 1) 
                {
                    
                    gen_to_be_invoked.ShowSpecialPushPackPurchasePage( 0F );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to PageController.ShowSpecialPushPackPurchasePage!");
        }
        
        /// <summary>
        /// Zero-argument bridge for pc:ShowSpecialPushPackPurchasePageDelay(), returning no values.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowSpecialPushPackPurchasePageDelay(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.ShowSpecialPushPackPurchasePageDelay(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Zero-argument bridge for pc:ShowAnniversaryBoundsPage(). Only self is read.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowAnniversaryBoundsPage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.ShowAnniversaryBoundsPage(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Zero-argument bridge for pc:ShowChoosePlanePage(). Unlike the anti-warship and wingman
        /// choosers below, it takes no battle type.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowChoosePlanePage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.ShowChoosePlanePage(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// aPauseSwitch is converted by Lua truthiness with no check. pc:ShowPausePage(true) passes
        /// true, and a bare pc:ShowPausePage() passes false.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowPausePage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                bool aPauseSwitch = LuaAPI.lua_toboolean(L, 2);
                    
                    gen_to_be_invoked.ShowPausePage( aPauseSwitch );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Zero-argument bridge for pc:ShowUpgradeInfoPage(), returning 0 results.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowUpgradeInfoPage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.ShowUpgradeInfoPage(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Zero-argument bridge for pc:ShowAnnouncementPage(). It reads only self and pushes
        /// nothing.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowAnnouncementPage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.ShowAnnouncementPage(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Zero-argument bridge for pc:ShowRoomListAndChatPage(), with exceptions reported through
        /// the catch.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowRoomListAndChatPage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.ShowRoomListAndChatPage(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Zero-argument bridge for pc:ShowWarnSwitchPlanePage(), returning no values.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowWarnSwitchPlanePage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.ShowWarnSwitchPlanePage(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Chooses between a parameterless overload and one that takes a float end time. The bare
        /// form is tested first, but the counts differ, so the order does not affect which branch
        /// matches. pc:ShowDailyBonusPage(60) narrows 60 to a float and calls the second overload.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowDailyBonusPage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
            
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1) 
                {
                    
                    gen_to_be_invoked.ShowDailyBonusPage(  );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 2&& LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2)) 
                {
                    float endtime = (float)LuaAPI.lua_tonumber(L, 2);
                    
                    gen_to_be_invoked.ShowDailyBonusPage( endtime );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached for a non-number second value or for more than one argument.
            return LuaAPI.luaL_error(L, "invalid arguments to PageController.ShowDailyBonusPage!");
        }
        
        /// <summary>
        /// Zero-argument bridge for pc:ShowIapBonusPage(). Only self is read.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowIapBonusPage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.ShowIapBonusPage(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Zero-argument bridge for pc:ShowSpecialDailyBonusPage(), returning 0 results.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowSpecialDailyBonusPage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.ShowSpecialDailyBonusPage(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Zero-argument bridge for pc:ShowPvpBonusPackagePage(). It pushes nothing back to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowPvpBonusPackagePage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.ShowPvpBonusPackagePage(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Zero-argument bridge for pc:ShowAntiWarshipModePage(), following the read-self, call,
        /// return-0 pattern.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowAntiWarshipModePage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.ShowAntiWarshipModePage(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Reads battleType from index 2 as an int without a type check, as in
        /// pc:ShowAntiWarshipChoosePlanePage(2).
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowAntiWarshipChoosePlanePage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                int battleType = LuaAPI.xlua_tointeger(L, 2);
                    
                    gen_to_be_invoked.ShowAntiWarshipChoosePlanePage( battleType );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Reads three unchecked positional arguments in order: an int battle type, a PlaneCategory
        /// converted by translator.Get, and an int except value. For example,
        /// pc:ShowWingmanChoosePlanePage(1, category, 5) passes 1, category and 5.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowWingmanChoosePlanePage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                int _battleType = LuaAPI.xlua_tointeger(L, 2);
                PlaneCategory _category;translator.Get(L, 3, out _category);
                int _except = LuaAPI.xlua_tointeger(L, 4);
                    
                    gen_to_be_invoked.ShowWingmanChoosePlanePage( _battleType, _category, _except );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Forwards an int battle type from index 2 to ShowAntiWarshipPreparePage.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowAntiWarshipPreparePage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                int _battleType = LuaAPI.xlua_tointeger(L, 2);
                    
                    gen_to_be_invoked.ShowAntiWarshipPreparePage( _battleType );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Zero-argument bridge for pc:HideAntiWarshipPreparePage(), the paired call to
        /// ShowAntiWarshipPreparePage.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_HideAntiWarshipPreparePage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.HideAntiWarshipPreparePage(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Bridge for pc:Release(). It takes no arguments and returns nothing, so a Lua caller
        /// cannot tell from the result what was released.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Release(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.Release(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Passes a page name string and pushes the boolean answer, reporting one result. A nil
        /// name reaches IsPageActive as null.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsPageActive(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                string _pageName = LuaAPI.lua_tostring(L, 2);
                    
                        bool gen_ret = gen_to_be_invoked.IsPageActive( _pageName );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    
                    
                    return 1;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Zero-argument bridge for pc:DismissAllPopPage(), returning 0 results.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_DismissAllPopPage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.DismissAllPopPage(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        /// <summary>
        /// Takes a page name and an optional Hashtable. Three stack values pass both. Two pass the
        /// name with a null table, so pc:ShowBasePage("Shop") calls ShowBasePage("Shop", null). The
        /// name slot accepts nil as well as a string, and nil arrives in C# as null.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowBasePage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
            
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 3&& (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2))&& translator.Assignable<System.Collections.Hashtable>(L, 3)) 
                {
                    string _pageName = LuaAPI.lua_tostring(L, 2);
                    System.Collections.Hashtable  _msgHash = (System.Collections.Hashtable)translator.GetObject(L, 3, typeof(System.Collections.Hashtable));
                    
                    gen_to_be_invoked.ShowBasePage( _pageName, _msgHash );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 2&& (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2))) 
                {
                    string _pageName = LuaAPI.lua_tostring(L, 2);
                    
                    gen_to_be_invoked.ShowBasePage( _pageName, null );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached when the name slot holds another type, the third value is not assignable to
            // Hashtable, or the count is not 2 or 3.
            return LuaAPI.luaL_error(L, "invalid arguments to PageController.ShowBasePage!");
        }
        
        /// <summary>
        /// Same name-plus-optional-Hashtable dispatch as ShowBasePage. Both branches push the
        /// GameObject that ShowPopPage returns, so local page = pc:ShowPopPage("Tip") gives Lua the
        /// page object.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowPopPage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
            
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 3&& (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2))&& translator.Assignable<System.Collections.Hashtable>(L, 3)) 
                {
                    string _pageName = LuaAPI.lua_tostring(L, 2);
                    System.Collections.Hashtable  _msgHash = (System.Collections.Hashtable)translator.GetObject(L, 3, typeof(System.Collections.Hashtable));
                    
                        UnityEngine.GameObject gen_ret = gen_to_be_invoked.ShowPopPage( _pageName, _msgHash );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    // One result is reported: the pushed GameObject.
                    return 1;
                }
                if(gen_param_count == 2&& (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2))) 
                {
                    string _pageName = LuaAPI.lua_tostring(L, 2);
                    
                        UnityEngine.GameObject gen_ret = gen_to_be_invoked.ShowPopPage( _pageName, null );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached when neither branch matched, so no pop page was requested.
            return LuaAPI.luaL_error(L, "invalid arguments to PageController.ShowPopPage!");
        }
        
        /// <summary>
        /// Same two-branch dispatch as ShowBasePage, calling HidePage with the given Hashtable or
        /// with null when only a name is passed.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_HidePage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
            
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 3&& (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2))&& translator.Assignable<System.Collections.Hashtable>(L, 3)) 
                {
                    string _pageName = LuaAPI.lua_tostring(L, 2);
                    System.Collections.Hashtable  _msgHash = (System.Collections.Hashtable)translator.GetObject(L, 3, typeof(System.Collections.Hashtable));
                    
                    gen_to_be_invoked.HidePage( _pageName, _msgHash );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 2&& (LuaTypes.LUA_TNIL == LuaAPI.lua_type(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2))) 
                {
                    string _pageName = LuaAPI.lua_tostring(L, 2);
                    
                    gen_to_be_invoked.HidePage( _pageName, null );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached when the arguments match neither HidePage form.
            return LuaAPI.luaL_error(L, "invalid arguments to PageController.HidePage!");
        }
        
        /// <summary>
        /// Passes an unchecked page name and pushes the GameObject that GetActivePage returns,
        /// reporting one result.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetActivePage(IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                string _pageName = LuaAPI.lua_tostring(L, 2);
                    
                        UnityEngine.GameObject gen_ret = gen_to_be_invoked.GetActivePage( _pageName );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        
        
        
        /// <summary>
        /// Getter for the WDBIPC property. It pushes the value as a Lua integer. The return of 1
        /// sits after the try block, so it is reached only when no exception occurred.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_WDBIPC(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.WDBIPC);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter that pushes IsMainPageActive as a Lua boolean, so pc.IsMainPageActive reads like
        /// a plain field.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_IsMainPageActive(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.IsMainPageActive);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter that pushes IsCloseUpPageActive as a Lua boolean. No setter is registered for
        /// this name.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_IsCloseUpPageActive(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.IsCloseUpPageActive);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for HasPopPage, pushed as a boolean. It lets Lua check for pop pages without
        /// calling a method.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_HasPopPage(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.HasPopPage);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes the HashSet&lt;BasePage&gt; through the translator, so Lua receives it as a C#
        /// object that it can pass back to the currentPages setter.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_currentPages(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.currentPages);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes CurrentBasePage as a Lua string.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_CurrentBasePage(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.CurrentBasePage);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes LastBasePage as a Lua string, in the same way as CurrentBasePage.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_LastBasePage(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.LastBasePage);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Setter for currentPages. Index 1 holds the object being assigned to, so pc.currentPages
        /// = s arrives with s at index 2. That value is converted by GetObject to
        /// HashSet&lt;BasePage&gt; and cast before assignment.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_currentPages(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.currentPages = (System.Collections.Generic.HashSet<BasePage>)translator.GetObject(L, 2, typeof(System.Collections.Generic.HashSet<BasePage>));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Setters report zero results, since a Lua assignment expects no value back.
            return 0;
        }
        
        /// <summary>
        /// Assigns CurrentBasePage from index 2 using Lua's string conversion. pc.CurrentBasePage =
        /// 5 stores "5", and nil stores null.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_CurrentBasePage(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.CurrentBasePage = LuaAPI.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assigns LastBasePage from index 2 with the same conversion as the CurrentBasePage
        /// setter. The two setters are independent, so writing one does not change the other.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_LastBasePage(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PageController gen_to_be_invoked = (PageController)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.LastBasePage = LuaAPI.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
		
    }
}
