// More of the generated DelegateBridge: the entry points through which hotfixed methods call their Lua replacement.
// Each hands its arguments on to Call, which runs the Lua function and reads back its result.
using System;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
    public partial class DelegateBridge
    {
        private void Call(params object[] args)
        {
            lock (luaEnv.luaEnvLock)
            {
                int errFunc = Invoke(0, args);
                LuaAPI.lua_settop(luaEnv.rawL, errFunc - 1);
            }
        }

        private T Call<T>(params object[] args)
        {
            lock (luaEnv.luaEnvLock)
            {
                int errFunc = Invoke(1, args);
                T ret;
                // The result goes through the translator's generic Get, whereas xLua's generated
                // bridges read numbers, booleans and strings straight off the Lua stack and read
                // class results through GetObject with a cast.
                luaEnv.translator.Get(luaEnv.rawL, errFunc + 1, out ret);
                LuaAPI.lua_settop(luaEnv.rawL, errFunc - 1);
                return ret;
            }
        }

        // Puts the Lua function and its arguments on the stack and calls it; gives the index of the error
        // handler, the nResults results follow it.
        private int Invoke(int nResults, object[] args)
        {
            IntPtr L = luaEnv.rawL;
            int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
            // Every argument arrives boxed in an array and is pushed with PushAny, whereas xLua's
            // generated methods push each parameter with a call chosen for its type, without an
            // array.
            foreach (object arg in args) luaEnv.translator.PushAny(L, arg);
            PCall(L, args.Length, nResults, errFunc);
            return errFunc;
        }

        public void __Gen_Delegate_Imp4() { Call(); }
        public void __Gen_Delegate_Imp9(System.Int32 p0) { Call(p0); }
        public void __Gen_Delegate_Imp17(object p0) { Call(p0); }
        public void __Gen_Delegate_Imp18(object p0, object p1) { Call(p0, p1); }
        public System.String __Gen_Delegate_Imp19() { return Call<System.String>(); }
        public System.Int32 __Gen_Delegate_Imp57(object p0) { return Call<System.Int32>(p0); }
        public void __Gen_Delegate_Imp58(object p0, System.Int32 p1) { Call(p0, p1); }
        public System.String __Gen_Delegate_Imp59(object p0) { return Call<System.String>(p0); }
        public void __Gen_Delegate_Imp60(object p0, object p1) { Call(p0, p1); }
        public System.Double __Gen_Delegate_Imp65(object p0) { return Call<System.Double>(p0); }
        public System.Boolean __Gen_Delegate_Imp67(object p0) { return Call<System.Boolean>(p0); }
        public void __Gen_Delegate_Imp70(object p0) { Call(p0); }
        public void __Gen_Delegate_Imp73(object p0, System.Int32 p1, System.Int32 p2) { Call(p0, p1, p2); }
        public void __Gen_Delegate_Imp75(object p0, System.Int32 p1, System.Boolean p2) { Call(p0, p1, p2); }
        public void __Gen_Delegate_Imp76(object p0, System.Boolean p1) { Call(p0, p1); }
        public void __Gen_Delegate_Imp84(object p0, System.Single p1) { Call(p0, p1); }
        public void __Gen_Delegate_Imp87(object p0, object p1, object p2) { Call(p0, p1, p2); }
        public System.Single __Gen_Delegate_Imp91(object p0) { return Call<System.Single>(p0); }
        public void __Gen_Delegate_Imp107(object p0, object p1, System.Boolean p2) { Call(p0, p1, p2); }
        public System.Int32 __Gen_Delegate_Imp109(object p0, System.Int32 p1) { return Call<System.Int32>(p0, p1); }
        public UnityEngine.Vector3 __Gen_Delegate_Imp118(object p0) { return Call<UnityEngine.Vector3>(p0); }
        public System.Boolean __Gen_Delegate_Imp138(System.Int32 p0) { return Call<System.Boolean>(p0); }
        public void __Gen_Delegate_Imp155(object p0, object p1, System.Int32 p2) { Call(p0, p1, p2); }
        public System.String __Gen_Delegate_Imp160(System.Int32 p0) { return Call<System.String>(p0); }
        public System.Collections.IEnumerator __Gen_Delegate_Imp169(object p0) { return Call<System.Collections.IEnumerator>(p0); }
        public void __Gen_Delegate_Imp176(object p0, object p1, System.Int32 p2, System.Boolean p3) { Call(p0, p1, p2, p3); }
        public void __Gen_Delegate_Imp181(object p0, object p1, object p2, System.Boolean p3) { Call(p0, p1, p2, p3); }
        public void __Gen_Delegate_Imp185(object p0, UnityEngine.Vector3 p1) { Call(p0, p1); }
        public void __Gen_Delegate_Imp192(object p0, System.Int32 p1, object p2) { Call(p0, p1, p2); }
        public void __Gen_Delegate_Imp196(object p0, object p1, UnityEngine.Vector2 p2, UnityEngine.Vector2 p3) { Call(p0, p1, p2, p3); }
        public VelviVo.MessageItem __Gen_Delegate_Imp197(object p0, VelviVo.ChatAlignment p1) { return Call<VelviVo.MessageItem>(p0, p1); }
        public UIBinding.Property<System.String> __Gen_Delegate_Imp199(object p0) { return Call<UIBinding.Property<System.String>>(p0); }
        public UIBinding.IntProperty __Gen_Delegate_Imp200(object p0) { return Call<UIBinding.IntProperty>(p0); }
        public UIBinding.Collection<VelviVo.TeamMemberItem> __Gen_Delegate_Imp208(object p0) { return Call<UIBinding.Collection<VelviVo.TeamMemberItem>>(p0); }
        public VelviVo.TeamBubble __Gen_Delegate_Imp209(object p0) { return Call<VelviVo.TeamBubble>(p0); }
        public void __Gen_Delegate_Imp210(object p0, UnityEngine.Vector3 p1, object p2) { Call(p0, p1, p2); }
        public System.Collections.Generic.IEnumerable<System.Int32> __Gen_Delegate_Imp211(object p0) { return Call<System.Collections.Generic.IEnumerable<System.Int32>>(p0); }
        public void __Gen_Delegate_Imp258(object p0, object p1, object p2, IAP.IAPType p3, object p4, object p5, object p6, System.Boolean p7, System.Boolean p8, System.Single p9, System.Boolean p10) { Call(p0, p1, p2, p3, p4, p5, p6, p7, p8, p9, p10); }
        public UIBinding.Collection<VelviVo.GiveFilterBtnContext> __Gen_Delegate_Imp259(object p0) { return Call<UIBinding.Collection<VelviVo.GiveFilterBtnContext>>(p0); }
        public UIBinding.Collection<VelviVo.HypermarketCoatItem> __Gen_Delegate_Imp260(object p0) { return Call<UIBinding.Collection<VelviVo.HypermarketCoatItem>>(p0); }
        public UIBinding.Collection<VelviVo.HelmetRewardContext> __Gen_Delegate_Imp273(object p0) { return Call<UIBinding.Collection<VelviVo.HelmetRewardContext>>(p0); }
        public void __Gen_Delegate_Imp274(object p0, System.Boolean p1, System.Boolean p2) { Call(p0, p1, p2); }
        public System.Int32 __Gen_Delegate_Imp276(object p0, object p1) { return Call<System.Int32>(p0, p1); }
        public UIBinding.Collection<VelviVo.PlaneAttributeItem> __Gen_Delegate_Imp280(object p0) { return Call<UIBinding.Collection<VelviVo.PlaneAttributeItem>>(p0); }
        public void __Gen_Delegate_Imp281(object p0, Dravinix.GameMode p1) { Call(p0, p1); }
        public UIBinding.Collection<VelviVo.TopHpContext> __Gen_Delegate_Imp282(object p0) { return Call<UIBinding.Collection<VelviVo.TopHpContext>>(p0); }
        public void __Gen_Delegate_Imp283(object p0, System.Int32 p1, System.Int32 p2, System.Int32 p3) { Call(p0, p1, p2, p3); }
        public void __Gen_Delegate_Imp284(object p0, System.Int32 p1, System.Int32 p2, System.Single p3) { Call(p0, p1, p2, p3); }
        public void __Gen_Delegate_Imp285(object p0, CareerSubtaskType p1, object p2) { Call(p0, p1, p2); }
        public UIBinding.Collection<VelviVo.TopFlagContext> __Gen_Delegate_Imp286(object p0) { return Call<UIBinding.Collection<VelviVo.TopFlagContext>>(p0); }
        public void __Gen_Delegate_Imp291(object p0, object p1, System.Single p2) { Call(p0, p1, p2); }
        public UIBinding.Collection<VelviVo.MissionItem> __Gen_Delegate_Imp292(object p0) { return Call<UIBinding.Collection<VelviVo.MissionItem>>(p0); }
        public VelviVo.MissionItem __Gen_Delegate_Imp293(object p0, System.Int32 p1) { return Call<VelviVo.MissionItem>(p0, p1); }
        public void __Gen_Delegate_Imp294(object p0, Dravinix.GameMode p1, LevelRaceType p2) { Call(p0, p1, p2); }
        public UIBinding.Collection<VelviVo.ActiveItem> __Gen_Delegate_Imp295(object p0) { return Call<UIBinding.Collection<VelviVo.ActiveItem>>(p0); }
        public VelviVo.ActiveItem __Gen_Delegate_Imp296(object p0, System.Int32 p1) { return Call<VelviVo.ActiveItem>(p0, p1); }
        public System.Boolean __Gen_Delegate_Imp303(object p0, System.Int32 p1) { return Call<System.Boolean>(p0, p1); }
        public UIBinding.Collection<VelviVo.LuckyRewardContext> __Gen_Delegate_Imp325(object p0) { return Call<UIBinding.Collection<VelviVo.LuckyRewardContext>>(p0); }
        public void __Gen_Delegate_Imp326(object p0, object p1, System.Double p2) { Call(p0, p1, p2); }
        public UIBinding.Collection<VelviVo.EquipStarContext> __Gen_Delegate_Imp345(object p0) { return Call<UIBinding.Collection<VelviVo.EquipStarContext>>(p0); }
        public void __Gen_Delegate_Imp346(object p0, VelviVo.PopPage_UpgradeEquipment.PageStatus p1) { Call(p0, p1); }
        public void __Gen_Delegate_Imp347(object p0, System.Int32 p1, System.Int32 p2, System.Int32 p3, System.Int32 p4, System.Int32 p5, System.Int32 p6, System.Int32 p7) { Call(p0, p1, p2, p3, p4, p5, p6, p7); }
        public void __Gen_Delegate_Imp348(object p0, System.Int32 p1, System.Int32 p2, System.Int32 p3, System.Int32 p4) { Call(p0, p1, p2, p3, p4); }
        public System.String __Gen_Delegate_Imp349(object p0, System.Int32 p1, System.Int32 p2, System.Int32 p3, System.Boolean p4) { return Call<System.String>(p0, p1, p2, p3, p4); }
        public System.String __Gen_Delegate_Imp350(System.Int32 p0, System.Int32 p1, System.Int32 p2, System.Int32 p3, System.Int32 p4) { return Call<System.String>(p0, p1, p2, p3, p4); }
        public void __Gen_Delegate_Imp351(System.Int32 p0, System.Int32 p1) { Call(p0, p1); }
        public UIBinding.Collection<VelviVo.GrowContext> __Gen_Delegate_Imp366(object p0) { return Call<UIBinding.Collection<VelviVo.GrowContext>>(p0); }
        public void __Gen_Delegate_Imp381(System.Int32 p0, object p1) { Call(p0, p1); }
        public System.Collections.IEnumerator __Gen_Delegate_Imp459(object p0, System.Boolean p1) { return Call<System.Collections.IEnumerator>(p0, p1); }
        public System.String __Gen_Delegate_Imp494(System.Int32 p0, System.Int32 p1) { return Call<System.String>(p0, p1); }
        public System.String __Gen_Delegate_Imp521(System.Double p0, System.Double p1) { return Call<System.String>(p0, p1); }
        public void __Gen_Delegate_Imp546(object p0, Dravinix.DFMRingStatus p1) { Call(p0, p1); }
        public System.Boolean __Gen_Delegate_Imp547(object p0, UnityEngine.Vector3 p1) { return Call<System.Boolean>(p0, p1); }
        public Dravinix.OARewardTaskPeriod __Gen_Delegate_Imp836(object p0, System.DateTime p1) { return Call<Dravinix.OARewardTaskPeriod>(p0, p1); }
        public System.Boolean __Gen_Delegate_Imp895(Dravinix.PlaneUnlockType p0, System.Int32 p1) { return Call<System.Boolean>(p0, p1); }
        public Dravinix.CurrencySymbol __Gen_Delegate_Imp896() { return Call<Dravinix.CurrencySymbol>(); }

        public void __Gen_Delegate_Imp897(object p0, System.Int32 p1, out System.Int32 p2, out System.Int32 p3, out System.Int32 p4, out System.Single p5)
        {
            lock (luaEnv.luaEnvLock)
            {
                int errFunc = Invoke(4, new object[] { p0, p1 });
                luaEnv.translator.Get(luaEnv.rawL, errFunc + 1, out p2);
                luaEnv.translator.Get(luaEnv.rawL, errFunc + 2, out p3);
                luaEnv.translator.Get(luaEnv.rawL, errFunc + 3, out p4);
                luaEnv.translator.Get(luaEnv.rawL, errFunc + 4, out p5);
                LuaAPI.lua_settop(luaEnv.rawL, errFunc - 1);
            }
        }

        public Dravinix.DailyPeriodRwdState __Gen_Delegate_Imp900(object p0, System.Int32 p1) { return Call<Dravinix.DailyPeriodRwdState>(p0, p1); }
        public Dravinix.RewardTaskState __Gen_Delegate_Imp901(object p0) { return Call<Dravinix.RewardTaskState>(p0); }

        public System.Int32 __Gen_Delegate_Imp902(object p0, out System.Boolean p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                int errFunc = Invoke(2, new object[] { p0 });
                System.Int32 ret;
                luaEnv.translator.Get(luaEnv.rawL, errFunc + 1, out ret);
                luaEnv.translator.Get(luaEnv.rawL, errFunc + 2, out p1);
                LuaAPI.lua_settop(luaEnv.rawL, errFunc - 1);
                return ret;
            }
        }

        public Dravinix.DailyTaskRecordDetail __Gen_Delegate_Imp903(object p0, System.Int32 p1) { return Call<Dravinix.DailyTaskRecordDetail>(p0, p1); }
        public Dravinix.DailyTaskState __Gen_Delegate_Imp904(object p0) { return Call<Dravinix.DailyTaskState>(p0); }

        public System.Boolean __Gen_Delegate_Imp958(object p0, out System.Int64 p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                int errFunc = Invoke(2, new object[] { p0 });
                System.Boolean ret;
                luaEnv.translator.Get(luaEnv.rawL, errFunc + 1, out ret);
                luaEnv.translator.Get(luaEnv.rawL, errFunc + 2, out p1);
                LuaAPI.lua_settop(luaEnv.rawL, errFunc - 1);
                return ret;
            }
        }

        public Dravinix.TeamGift __Gen_Delegate_Imp959(object p0) { return Call<Dravinix.TeamGift>(p0); }
        public void __Gen_Delegate_Imp1060(GA.ConsumePoint p0, System.Int32 p1) { Call(p0, p1); }
        public void __Gen_Delegate_Imp1061(object p0, System.Int32 p1, System.Int32 p2, System.Int32 p3, System.Boolean p4) { Call(p0, p1, p2, p3, p4); }
        public System.String __Gen_Delegate_Imp1062(System.Int32 p0, Dravinix.GameMode p1) { return Call<System.String>(p0, p1); }
        public void __Gen_Delegate_Imp1063(System.Int32 p0, object p1, System.Boolean p2) { Call(p0, p1, p2); }
        public void __Gen_Delegate_Imp1064(object p0, System.Boolean p1, object p2, System.Int32 p3) { Call(p0, p1, p2, p3); }
    }
}
