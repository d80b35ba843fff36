#if USE_UNI_LUA
using LuaAPI = UniLua.Lua;
using RealStatePtr = UniLua.ILuaState;
using LuaCSFunction = UniLua.CsFunction;
#else
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;
#endif

using XLua;


namespace XLua
{
    public partial class DelegateBridge : DelegateBridgeBase
    {
		public Dravinix.EquipmentAttrCfgData __Gen_Delegate_Imp633(System.Boolean p0)
		{
			lock (luaEnv.luaEnvLock)
			{
				
				RealStatePtr L = luaEnv.rawL;
				int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
				var translator = luaEnv.translator;
				LuaAPI.lua_pushboolean(L, p0);
				
				PCall(L, 1, 1, errFunc);

                Dravinix.EquipmentAttrCfgData __gen_ret = (Dravinix.EquipmentAttrCfgData)translator.GetObject(L, errFunc + 1, typeof(Dravinix.EquipmentAttrCfgData));
                LuaAPI.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
			}
		}
		public Dravinix.ICoatCfgData __Gen_Delegate_Imp634(System.Boolean p0)
		{
			lock (luaEnv.luaEnvLock)
			{
				
				RealStatePtr L = luaEnv.rawL;
				int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
				var translator = luaEnv.translator;
				LuaAPI.lua_pushboolean(L, p0);
				
				PCall(L, 1, 1, errFunc);

                Dravinix.ICoatCfgData __gen_ret = (Dravinix.ICoatCfgData)translator.GetObject(L, errFunc + 1, typeof(Dravinix.ICoatCfgData));
                LuaAPI.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
			}
		}
		public Dravinix.IUIMiscCfgData __Gen_Delegate_Imp635(System.Boolean p0)
		{
			lock (luaEnv.luaEnvLock)
			{
				
				RealStatePtr L = luaEnv.rawL;
				int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
				var translator = luaEnv.translator;
				LuaAPI.lua_pushboolean(L, p0);
				
				PCall(L, 1, 1, errFunc);

                Dravinix.IUIMiscCfgData __gen_ret = (Dravinix.IUIMiscCfgData)translator.GetObject(L, errFunc + 1, typeof(Dravinix.IUIMiscCfgData));
                LuaAPI.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
			}
		}
		public Dravinix.IBulletinCfgData __Gen_Delegate_Imp636(System.Boolean p0)
		{
			lock (luaEnv.luaEnvLock)
			{
				
				RealStatePtr L = luaEnv.rawL;
				int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
				var translator = luaEnv.translator;
				LuaAPI.lua_pushboolean(L, p0);
				
				PCall(L, 1, 1, errFunc);

                Dravinix.IBulletinCfgData __gen_ret = (Dravinix.IBulletinCfgData)translator.GetObject(L, errFunc + 1, typeof(Dravinix.IBulletinCfgData));
                LuaAPI.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
			}
		}
		public Dravinix.IDailyPeriodRwdCfgData __Gen_Delegate_Imp637(System.Boolean p0)
		{
			lock (luaEnv.luaEnvLock)
			{
				
				RealStatePtr L = luaEnv.rawL;
				int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
				var translator = luaEnv.translator;
				LuaAPI.lua_pushboolean(L, p0);
				
				PCall(L, 1, 1, errFunc);

                Dravinix.IDailyPeriodRwdCfgData __gen_ret = (Dravinix.IDailyPeriodRwdCfgData)translator.GetObject(L, errFunc + 1, typeof(Dravinix.IDailyPeriodRwdCfgData));
                LuaAPI.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
			}
		}
		public Dravinix.IFestivalShareCfgData __Gen_Delegate_Imp638(System.Boolean p0)
		{
			lock (luaEnv.luaEnvLock)
			{
				
				RealStatePtr L = luaEnv.rawL;
				int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
				var translator = luaEnv.translator;
				LuaAPI.lua_pushboolean(L, p0);
				
				PCall(L, 1, 1, errFunc);

                Dravinix.IFestivalShareCfgData __gen_ret = (Dravinix.IFestivalShareCfgData)translator.GetObject(L, errFunc + 1, typeof(Dravinix.IFestivalShareCfgData));
                LuaAPI.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
			}
		}
		public Dravinix.IGiftCodeExchangeCfgData __Gen_Delegate_Imp639(System.Boolean p0)
		{
			lock (luaEnv.luaEnvLock)
			{
				
				RealStatePtr L = luaEnv.rawL;
				int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
				var translator = luaEnv.translator;
				LuaAPI.lua_pushboolean(L, p0);
				
				PCall(L, 1, 1, errFunc);

                Dravinix.IGiftCodeExchangeCfgData __gen_ret = (Dravinix.IGiftCodeExchangeCfgData)translator.GetObject(L, errFunc + 1, typeof(Dravinix.IGiftCodeExchangeCfgData));
                LuaAPI.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
			}
		}
		public Dravinix.IFestivalExchangeCfgData __Gen_Delegate_Imp640(System.Boolean p0)
		{
			lock (luaEnv.luaEnvLock)
			{
				
				RealStatePtr L = luaEnv.rawL;
				int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
				var translator = luaEnv.translator;
				LuaAPI.lua_pushboolean(L, p0);
				
				PCall(L, 1, 1, errFunc);

                Dravinix.IFestivalExchangeCfgData __gen_ret = (Dravinix.IFestivalExchangeCfgData)translator.GetObject(L, errFunc + 1, typeof(Dravinix.IFestivalExchangeCfgData));
                LuaAPI.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
			}
		}
		public Dravinix.IFestivalLoginRwdCfgData __Gen_Delegate_Imp641(System.Boolean p0)
		{
			lock (luaEnv.luaEnvLock)
			{
				
				RealStatePtr L = luaEnv.rawL;
				int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
				var translator = luaEnv.translator;
				LuaAPI.lua_pushboolean(L, p0);
				
				PCall(L, 1, 1, errFunc);

                Dravinix.IFestivalLoginRwdCfgData __gen_ret = (Dravinix.IFestivalLoginRwdCfgData)translator.GetObject(L, errFunc + 1, typeof(Dravinix.IFestivalLoginRwdCfgData));
                LuaAPI.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
			}
		}
		public Dravinix.IOAFightRwdCfgData __Gen_Delegate_Imp642(System.Boolean p0)
		{
			lock (luaEnv.luaEnvLock)
			{
				
				RealStatePtr L = luaEnv.rawL;
				int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
				var translator = luaEnv.translator;
				LuaAPI.lua_pushboolean(L, p0);
				
				PCall(L, 1, 1, errFunc);

                Dravinix.IOAFightRwdCfgData __gen_ret = (Dravinix.IOAFightRwdCfgData)translator.GetObject(L, errFunc + 1, typeof(Dravinix.IOAFightRwdCfgData));
                LuaAPI.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
			}
		}
		public Dravinix.IOAConsumeRwdCfgData __Gen_Delegate_Imp643(System.Boolean p0)
		{
			lock (luaEnv.luaEnvLock)
			{
				
				RealStatePtr L = luaEnv.rawL;
				int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
				var translator = luaEnv.translator;
				LuaAPI.lua_pushboolean(L, p0);
				
				PCall(L, 1, 1, errFunc);

                Dravinix.IOAConsumeRwdCfgData __gen_ret = (Dravinix.IOAConsumeRwdCfgData)translator.GetObject(L, errFunc + 1, typeof(Dravinix.IOAConsumeRwdCfgData));
                LuaAPI.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
			}
		}
		public Dravinix.IOARechargeRwdCfgData __Gen_Delegate_Imp644(System.Boolean p0)
		{
			lock (luaEnv.luaEnvLock)
			{
				
				RealStatePtr L = luaEnv.rawL;
				int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
				var translator = luaEnv.translator;
				LuaAPI.lua_pushboolean(L, p0);
				
				PCall(L, 1, 1, errFunc);

                Dravinix.IOARechargeRwdCfgData __gen_ret = (Dravinix.IOARechargeRwdCfgData)translator.GetObject(L, errFunc + 1, typeof(Dravinix.IOARechargeRwdCfgData));
                LuaAPI.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
			}
		}
		public Dravinix.IFestivalPlaneIapPackData __Gen_Delegate_Imp645(System.Boolean p0)
		{
			lock (luaEnv.luaEnvLock)
			{
				
				RealStatePtr L = luaEnv.rawL;
				int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
				var translator = luaEnv.translator;
				LuaAPI.lua_pushboolean(L, p0);
				
				PCall(L, 1, 1, errFunc);

                Dravinix.IFestivalPlaneIapPackData __gen_ret = (Dravinix.IFestivalPlaneIapPackData)translator.GetObject(L, errFunc + 1, typeof(Dravinix.IFestivalPlaneIapPackData));
                LuaAPI.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
			}
		}
		public Dravinix.IIAPFestivalGiftCfgData __Gen_Delegate_Imp646(System.Boolean p0)
		{
			lock (luaEnv.luaEnvLock)
			{
				
				RealStatePtr L = luaEnv.rawL;
				int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
				var translator = luaEnv.translator;
				LuaAPI.lua_pushboolean(L, p0);
				
				PCall(L, 1, 1, errFunc);

                Dravinix.IIAPFestivalGiftCfgData __gen_ret = (Dravinix.IIAPFestivalGiftCfgData)translator.GetObject(L, errFunc + 1, typeof(Dravinix.IIAPFestivalGiftCfgData));
                LuaAPI.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
			}
		}
		public Dravinix.ProductIdCfgData __Gen_Delegate_Imp647(System.Boolean p0)
		{
			lock (luaEnv.luaEnvLock)
			{
				
				RealStatePtr L = luaEnv.rawL;
				int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
				var translator = luaEnv.translator;
				LuaAPI.lua_pushboolean(L, p0);
				
				PCall(L, 1, 1, errFunc);

                Dravinix.ProductIdCfgData __gen_ret = (Dravinix.ProductIdCfgData)translator.GetObject(L, errFunc + 1, typeof(Dravinix.ProductIdCfgData));
                LuaAPI.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
			}
		}
		public Dravinix.IDailySignRwdCfgData __Gen_Delegate_Imp648(System.Boolean p0)
		{
			lock (luaEnv.luaEnvLock)
			{
				
				RealStatePtr L = luaEnv.rawL;
				int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
				var translator = luaEnv.translator;
				LuaAPI.lua_pushboolean(L, p0);
				
				PCall(L, 1, 1, errFunc);

                Dravinix.IDailySignRwdCfgData __gen_ret = (Dravinix.IDailySignRwdCfgData)translator.GetObject(L, errFunc + 1, typeof(Dravinix.IDailySignRwdCfgData));
                LuaAPI.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
			}
		}
		public Dravinix.INewbieCarnivalCfgData __Gen_Delegate_Imp649(System.Boolean p0)
		{
			lock (luaEnv.luaEnvLock)
			{
				
				RealStatePtr L = luaEnv.rawL;
				int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
				var translator = luaEnv.translator;
				LuaAPI.lua_pushboolean(L, p0);
				
				PCall(L, 1, 1, errFunc);

                Dravinix.INewbieCarnivalCfgData __gen_ret = (Dravinix.INewbieCarnivalCfgData)translator.GetObject(L, errFunc + 1, typeof(Dravinix.INewbieCarnivalCfgData));
                LuaAPI.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
			}
		}
		public Dravinix.IVipCfgData __Gen_Delegate_Imp650(System.Boolean p0)
		{
			lock (luaEnv.luaEnvLock)
			{
				
				RealStatePtr L = luaEnv.rawL;
				int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
				var translator = luaEnv.translator;
				LuaAPI.lua_pushboolean(L, p0);
				
				PCall(L, 1, 1, errFunc);

                Dravinix.IVipCfgData __gen_ret = (Dravinix.IVipCfgData)translator.GetObject(L, errFunc + 1, typeof(Dravinix.IVipCfgData));
                LuaAPI.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
			}
		}
		public Dravinix.IRepositoryCfgData __Gen_Delegate_Imp651(System.Boolean p0)
		{
			lock (luaEnv.luaEnvLock)
			{
				
				RealStatePtr L = luaEnv.rawL;
				int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
				var translator = luaEnv.translator;
				LuaAPI.lua_pushboolean(L, p0);
				
				PCall(L, 1, 1, errFunc);

                Dravinix.IRepositoryCfgData __gen_ret = (Dravinix.IRepositoryCfgData)translator.GetObject(L, errFunc + 1, typeof(Dravinix.IRepositoryCfgData));
                LuaAPI.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
			}
		}
		public Dravinix.PremiumCfgData __Gen_Delegate_Imp652(System.Boolean p0)
		{
			lock (luaEnv.luaEnvLock)
			{
				
				RealStatePtr L = luaEnv.rawL;
				int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
				var translator = luaEnv.translator;
				LuaAPI.lua_pushboolean(L, p0);
				
				PCall(L, 1, 1, errFunc);

                Dravinix.PremiumCfgData __gen_ret = (Dravinix.PremiumCfgData)translator.GetObject(L, errFunc + 1, typeof(Dravinix.PremiumCfgData));
                LuaAPI.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
			}
		}
		public Dravinix.IGrowFundCfgData __Gen_Delegate_Imp653(System.Boolean p0)
		{
			lock (luaEnv.luaEnvLock)
			{
				
				RealStatePtr L = luaEnv.rawL;
				int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
				var translator = luaEnv.translator;
				LuaAPI.lua_pushboolean(L, p0);
				
				PCall(L, 1, 1, errFunc);

                Dravinix.IGrowFundCfgData __gen_ret = (Dravinix.IGrowFundCfgData)translator.GetObject(L, errFunc + 1, typeof(Dravinix.IGrowFundCfgData));
                LuaAPI.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
			}
		}
		public Dravinix.IExpCfgData __Gen_Delegate_Imp654(System.Boolean p0)
		{
			lock (luaEnv.luaEnvLock)
			{
				
				RealStatePtr L = luaEnv.rawL;
				int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
				var translator = luaEnv.translator;
				LuaAPI.lua_pushboolean(L, p0);
				
				PCall(L, 1, 1, errFunc);

                Dravinix.IExpCfgData __gen_ret = (Dravinix.IExpCfgData)translator.GetObject(L, errFunc + 1, typeof(Dravinix.IExpCfgData));
                LuaAPI.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
			}
		}
		public Dravinix.IResExchangeCfgData __Gen_Delegate_Imp655(System.Boolean p0)
		{
			lock (luaEnv.luaEnvLock)
			{
				
				RealStatePtr L = luaEnv.rawL;
				int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
				var translator = luaEnv.translator;
				LuaAPI.lua_pushboolean(L, p0);
				
				PCall(L, 1, 1, errFunc);

                Dravinix.IResExchangeCfgData __gen_ret = (Dravinix.IResExchangeCfgData)translator.GetObject(L, errFunc + 1, typeof(Dravinix.IResExchangeCfgData));
                LuaAPI.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
			}
		}
		public Dravinix.IGoldenHelmetCfgData __Gen_Delegate_Imp656(System.Boolean p0)
		{
			lock (luaEnv.luaEnvLock)
			{
				
				RealStatePtr L = luaEnv.rawL;
				int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
				var translator = luaEnv.translator;
				LuaAPI.lua_pushboolean(L, p0);
				
				PCall(L, 1, 1, errFunc);

                Dravinix.IGoldenHelmetCfgData __gen_ret = (Dravinix.IGoldenHelmetCfgData)translator.GetObject(L, errFunc + 1, typeof(Dravinix.IGoldenHelmetCfgData));
                LuaAPI.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
			}
		}
		public Dravinix.ILuckyChestCfgData __Gen_Delegate_Imp657(System.Boolean p0)
		{
			lock (luaEnv.luaEnvLock)
			{
				
				RealStatePtr L = luaEnv.rawL;
				int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
				var translator = luaEnv.translator;
				LuaAPI.lua_pushboolean(L, p0);
				
				PCall(L, 1, 1, errFunc);

                Dravinix.ILuckyChestCfgData __gen_ret = (Dravinix.ILuckyChestCfgData)translator.GetObject(L, errFunc + 1, typeof(Dravinix.ILuckyChestCfgData));
                LuaAPI.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
			}
		}
		public Dravinix.IMiscCfgData __Gen_Delegate_Imp658(System.Boolean p0)
		{
			lock (luaEnv.luaEnvLock)
			{
				
				RealStatePtr L = luaEnv.rawL;
				int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
				var translator = luaEnv.translator;
				LuaAPI.lua_pushboolean(L, p0);
				
				PCall(L, 1, 1, errFunc);

                Dravinix.IMiscCfgData __gen_ret = (Dravinix.IMiscCfgData)translator.GetObject(L, errFunc + 1, typeof(Dravinix.IMiscCfgData));
                LuaAPI.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
			}
		}
		public Dravinix.AILocationWeightCfgData __Gen_Delegate_Imp659(System.Boolean p0)
		{
			lock (luaEnv.luaEnvLock)
			{
				
				RealStatePtr L = luaEnv.rawL;
				int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
				var translator = luaEnv.translator;
				LuaAPI.lua_pushboolean(L, p0);
				
				PCall(L, 1, 1, errFunc);

                Dravinix.AILocationWeightCfgData __gen_ret = (Dravinix.AILocationWeightCfgData)translator.GetObject(L, errFunc + 1, typeof(Dravinix.AILocationWeightCfgData));
                LuaAPI.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
			}
		}
		public Dravinix.PlaneCommonAttrCfgData __Gen_Delegate_Imp660(System.Boolean p0)
		{
			lock (luaEnv.luaEnvLock)
			{
				
				RealStatePtr L = luaEnv.rawL;
				int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
				var translator = luaEnv.translator;
				LuaAPI.lua_pushboolean(L, p0);
				
				PCall(L, 1, 1, errFunc);

                Dravinix.PlaneCommonAttrCfgData __gen_ret = (Dravinix.PlaneCommonAttrCfgData)translator.GetObject(L, errFunc + 1, typeof(Dravinix.PlaneCommonAttrCfgData));
                LuaAPI.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
			}
		}
		public Dravinix.MissileColliderSizeCfgData __Gen_Delegate_Imp661(System.Boolean p0)
		{
			lock (luaEnv.luaEnvLock)
			{
				
				RealStatePtr L = luaEnv.rawL;
				int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
				var translator = luaEnv.translator;
				LuaAPI.lua_pushboolean(L, p0);
				
				PCall(L, 1, 1, errFunc);

                Dravinix.MissileColliderSizeCfgData __gen_ret = (Dravinix.MissileColliderSizeCfgData)translator.GetObject(L, errFunc + 1, typeof(Dravinix.MissileColliderSizeCfgData));
                LuaAPI.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
			}
		}
		public Dravinix.AIPlaneAttrCfgData __Gen_Delegate_Imp662(System.Boolean p0)
		{
			lock (luaEnv.luaEnvLock)
			{
				
				RealStatePtr L = luaEnv.rawL;
				int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
				var translator = luaEnv.translator;
				LuaAPI.lua_pushboolean(L, p0);
				
				PCall(L, 1, 1, errFunc);

                Dravinix.AIPlaneAttrCfgData __gen_ret = (Dravinix.AIPlaneAttrCfgData)translator.GetObject(L, errFunc + 1, typeof(Dravinix.AIPlaneAttrCfgData));
                LuaAPI.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
			}
		}
		public Dravinix.IAIPlaneBonusCfgData __Gen_Delegate_Imp663(System.Boolean p0)
		{
			lock (luaEnv.luaEnvLock)
			{
				
				RealStatePtr L = luaEnv.rawL;
				int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
				var translator = luaEnv.translator;
				LuaAPI.lua_pushboolean(L, p0);
				
				PCall(L, 1, 1, errFunc);

                Dravinix.IAIPlaneBonusCfgData __gen_ret = (Dravinix.IAIPlaneBonusCfgData)translator.GetObject(L, errFunc + 1, typeof(Dravinix.IAIPlaneBonusCfgData));
                LuaAPI.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
			}
		}
		public Dravinix.ISurvivalModeCfgData __Gen_Delegate_Imp664(System.Boolean p0)
		{
			lock (luaEnv.luaEnvLock)
			{
				
				RealStatePtr L = luaEnv.rawL;
				int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
				var translator = luaEnv.translator;
				LuaAPI.lua_pushboolean(L, p0);
				
				PCall(L, 1, 1, errFunc);

                Dravinix.ISurvivalModeCfgData __gen_ret = (Dravinix.ISurvivalModeCfgData)translator.GetObject(L, errFunc + 1, typeof(Dravinix.ISurvivalModeCfgData));
                LuaAPI.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
			}
		}
		public Dravinix.IAIActionParaCfgData __Gen_Delegate_Imp665(System.Boolean p0)
		{
			lock (luaEnv.luaEnvLock)
			{
				
				RealStatePtr L = luaEnv.rawL;
				int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
				var translator = luaEnv.translator;
				LuaAPI.lua_pushboolean(L, p0);
				
				PCall(L, 1, 1, errFunc);

                Dravinix.IAIActionParaCfgData __gen_ret = (Dravinix.IAIActionParaCfgData)translator.GetObject(L, errFunc + 1, typeof(Dravinix.IAIActionParaCfgData));
                LuaAPI.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
			}
		}
		public Dravinix.IBossModeCfgData __Gen_Delegate_Imp666(System.Boolean p0)
		{
			lock (luaEnv.luaEnvLock)
			{
				
				RealStatePtr L = luaEnv.rawL;
				int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
				var translator = luaEnv.translator;
				LuaAPI.lua_pushboolean(L, p0);
				
				PCall(L, 1, 1, errFunc);

                Dravinix.IBossModeCfgData __gen_ret = (Dravinix.IBossModeCfgData)translator.GetObject(L, errFunc + 1, typeof(Dravinix.IBossModeCfgData));
                LuaAPI.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
			}
		}
		public Dravinix.ICoModeCfgData __Gen_Delegate_Imp667(System.Boolean p0)
		{
			lock (luaEnv.luaEnvLock)
			{
				
				RealStatePtr L = luaEnv.rawL;
				int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
				var translator = luaEnv.translator;
				LuaAPI.lua_pushboolean(L, p0);
				
				PCall(L, 1, 1, errFunc);

                Dravinix.ICoModeCfgData __gen_ret = (Dravinix.ICoModeCfgData)translator.GetObject(L, errFunc + 1, typeof(Dravinix.ICoModeCfgData));
                LuaAPI.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
			}
		}
		public Dravinix.IDuelModeCfgData __Gen_Delegate_Imp668(System.Boolean p0)
		{
			lock (luaEnv.luaEnvLock)
			{
				
				RealStatePtr L = luaEnv.rawL;
				int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
				var translator = luaEnv.translator;
				LuaAPI.lua_pushboolean(L, p0);
				
				PCall(L, 1, 1, errFunc);

                Dravinix.IDuelModeCfgData __gen_ret = (Dravinix.IDuelModeCfgData)translator.GetObject(L, errFunc + 1, typeof(Dravinix.IDuelModeCfgData));
                LuaAPI.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
			}
		}
		public Dravinix.IScuffleModeCfgData __Gen_Delegate_Imp669(System.Boolean p0)
		{
			lock (luaEnv.luaEnvLock)
			{
				
				RealStatePtr L = luaEnv.rawL;
				int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
				var translator = luaEnv.translator;
				LuaAPI.lua_pushboolean(L, p0);
				
				PCall(L, 1, 1, errFunc);

                Dravinix.IScuffleModeCfgData __gen_ret = (Dravinix.IScuffleModeCfgData)translator.GetObject(L, errFunc + 1, typeof(Dravinix.IScuffleModeCfgData));
                LuaAPI.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
			}
		}
		public Dravinix.ILevelRaceCfgData __Gen_Delegate_Imp670(System.Boolean p0)
		{
			lock (luaEnv.luaEnvLock)
			{
				
				RealStatePtr L = luaEnv.rawL;
				int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
				var translator = luaEnv.translator;
				LuaAPI.lua_pushboolean(L, p0);
				
				PCall(L, 1, 1, errFunc);

                Dravinix.ILevelRaceCfgData __gen_ret = (Dravinix.ILevelRaceCfgData)translator.GetObject(L, errFunc + 1, typeof(Dravinix.ILevelRaceCfgData));
                LuaAPI.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
			}
		}
		public Dravinix.ILevelRaceX2CfgData __Gen_Delegate_Imp671(System.Boolean p0)
		{
			lock (luaEnv.luaEnvLock)
			{
				
				RealStatePtr L = luaEnv.rawL;
				int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
				var translator = luaEnv.translator;
				LuaAPI.lua_pushboolean(L, p0);
				
				PCall(L, 1, 1, errFunc);

                Dravinix.ILevelRaceX2CfgData __gen_ret = (Dravinix.ILevelRaceX2CfgData)translator.GetObject(L, errFunc + 1, typeof(Dravinix.ILevelRaceX2CfgData));
                LuaAPI.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
			}
		}
		public Dravinix.IAiBehaviourParamCfgData __Gen_Delegate_Imp672(System.Boolean p0)
		{
			lock (luaEnv.luaEnvLock)
			{
				
				RealStatePtr L = luaEnv.rawL;
				int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
				var translator = luaEnv.translator;
				LuaAPI.lua_pushboolean(L, p0);
				
				PCall(L, 1, 1, errFunc);

                Dravinix.IAiBehaviourParamCfgData __gen_ret = (Dravinix.IAiBehaviourParamCfgData)translator.GetObject(L, errFunc + 1, typeof(Dravinix.IAiBehaviourParamCfgData));
                LuaAPI.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
			}
		}
		public Dravinix.IAiGradeParamCfgData __Gen_Delegate_Imp673(System.Boolean p0)
		{
			lock (luaEnv.luaEnvLock)
			{
				
				RealStatePtr L = luaEnv.rawL;
				int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
				var translator = luaEnv.translator;
				LuaAPI.lua_pushboolean(L, p0);
				
				PCall(L, 1, 1, errFunc);

                Dravinix.IAiGradeParamCfgData __gen_ret = (Dravinix.IAiGradeParamCfgData)translator.GetObject(L, errFunc + 1, typeof(Dravinix.IAiGradeParamCfgData));
                LuaAPI.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
			}
		}
		public Dravinix.ICareerRewardCfgData __Gen_Delegate_Imp674(System.Boolean p0)
		{
			lock (luaEnv.luaEnvLock)
			{
				
				RealStatePtr L = luaEnv.rawL;
				int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
				var translator = luaEnv.translator;
				LuaAPI.lua_pushboolean(L, p0);
				
				PCall(L, 1, 1, errFunc);

                Dravinix.ICareerRewardCfgData __gen_ret = (Dravinix.ICareerRewardCfgData)translator.GetObject(L, errFunc + 1, typeof(Dravinix.ICareerRewardCfgData));
                LuaAPI.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
			}
		}
		public Dravinix.ICareerCfgData __Gen_Delegate_Imp675(System.Boolean p0)
		{
			lock (luaEnv.luaEnvLock)
			{
				
				RealStatePtr L = luaEnv.rawL;
				int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
				var translator = luaEnv.translator;
				LuaAPI.lua_pushboolean(L, p0);
				
				PCall(L, 1, 1, errFunc);

                Dravinix.ICareerCfgData __gen_ret = (Dravinix.ICareerCfgData)translator.GetObject(L, errFunc + 1, typeof(Dravinix.ICareerCfgData));
                LuaAPI.lua_settop(L, errFunc - 1);
                
                return __gen_ret;
			}
		}
		
    }
}
