/*
 * Gives xLua's hotfix generator the types whose methods can be patched from Lua, using static
 * members tagged with the Hotfix attribute and the Stateless flag. One property builds its list
 * when it is read, by reflecting over the Assembly-CSharp assembly. It collects top-level types
 * from four namespaces plus a mission-controller class hierarchy. Two more static fields list
 * single types by hand. Each namespace scanner follows the same steps: load the assembly, match
 * the namespace exactly, then drop nested types.
 */
using XLua;
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;

#region v3.1
public static class VL_XLuaHotfixConfig
{
    private static Func<Type, bool> bcc;

    /// <summary>
    /// The list is rebuilt on every read. Each access reloads the assembly and scans its types five
    /// times, once per helper. Results are joined in call order and duplicates are not removed.
    /// </summary>
    [Hotfix(HotfixFlag.Stateless)]
    public static List<Type> hotfix_etc
    {
        get
        {
            List<Type> list = new List<Type>();
            list.AddRange(Get_Namespace_VelviVo());
            list.AddRange(Get_Namespace_Dravinix());
            list.AddRange(Get_GameAnalysis());
            list.AddRange(Get_MissionController());
            list.AddRange(Get_Namespace_UIMark());
            return list;
        }
    }

    //获取GA命名空间下所有类型
    private static List<Type> Get_GameAnalysis()
    {
        List<Type> list = new List<Type>();
        System.Reflection.Assembly assembly = System.Reflection.Assembly.Load("Assembly-CSharp");
        Type[] types = assembly.GetTypes();
        foreach (var type in types)
        {
            // The match is exact, so types in a child namespace such as GA.Something are left out.
            // Types with no namespace have a null Namespace and never match.
            if (type.Namespace == "GA")
            {
                // A nested type's FullName has the form Outer+Inner, so the plus sign filters it
                // out and only top-level types are kept. Each namespace scanner makes the same
                // test.
                if (type.FullName.Contains("+")) continue;
                list.Add(type);
            }
        }

        return list;
    }


    //获取Volv命名空间下所有类型
    public static List<Type> Get_Namespace_Dravinix()
    {
        List<Type> list = new List<Type>();
        System.Reflection.Assembly assembly = System.Reflection.Assembly.Load("Assembly-CSharp");
        Type[] types = assembly.GetTypes();
        foreach (var type in types)
        {
            if (type.Namespace == "Dravinix")
            {
                if (type.FullName.Contains("+")) continue;
                list.Add(type);
            }
        }

        return list;
    }

    //获取VelviVo命名空间下所有类型
    private static List<Type> Get_Namespace_VelviVo()
    {
        List<Type> list = new List<Type>();
        System.Reflection.Assembly assembly = System.Reflection.Assembly.Load("Assembly-CSharp");
        Type[] types = assembly.GetTypes();
        foreach (var type in types)
        {
            if (type.Namespace == "VelviVo")
            {
                if (type.FullName.Contains("+")) continue;
                list.Add(type);
            }
        }

        return list;
    }

    private static List<Type> Get_Namespace_UIMark()
    {
        List<Type> list = new List<Type>();
        System.Reflection.Assembly assembly = System.Reflection.Assembly.Load("Assembly-CSharp");
        Type[] types = assembly.GetTypes();
        foreach (var type in types)
        {
            if (type.Namespace == "UIMark")
            {
                if (type.FullName.Contains("+")) continue;
                list.Add(type);
            }
        }
        
        return list;
    }

    private static List<Type> Get_MissionController()
    {
        List<Type> list = new List<Type>();
        System.Reflection.Assembly assembly = System.Reflection.Assembly.Load("Assembly-CSharp");
        // IsSubclassOf is strict and returns false for the type itself, so the base class has to
        // be added on its own before the derived types.
        list.Add(typeof(BaseMissionController));
        // Keeps subclasses at any depth, nested ones too, since there is no plus-sign check here.
        // Types whose simple Name contains _Editor or Demo are dropped, so a type named
        // MissionDemo is skipped.
        IEnumerable<Type> tmpList = assembly.GetTypes().Where(tmpType => !tmpType.IsInterface && tmpType.IsSubclassOf(typeof(BaseMissionController)) && !tmpType.Name.Contains("_Editor") && !tmpType.Name.Contains("Demo"));
        list.AddRange(tmpList);
        return list;
    }

    /// <summary>
    /// Hand-picked types that are patched in addition to the reflected ones. As a static field,
    /// this list is built once when the class initializes, unlike hotfix_etc.
    /// </summary>
    [Hotfix(HotfixFlag.Stateless)]
    public static List<Type> hotfix_v1_1_0 = new List<Type>()
    {
        typeof(UserProfile),
        typeof(Han),

        typeof(PageMgr),

        typeof(AppSettings),
        typeof(TargetRect),
        typeof(BulletMove),
        typeof(MissileTrace),
        typeof(LocalTrace),
        typeof(UnitManager),
        typeof(PlayerPlaneAction),
        typeof(MirrorPlaneAction),
        typeof(Dravinix.UnitActionBase),
        typeof(OffensiveUnitActionBase),
        typeof(NpcBuildingAction),
        typeof(MirrorActionBase),
        typeof(AIPlaneAction),
        typeof(BatteryActionBase),
        typeof(CannonBatteryAction),
        typeof(MissileBatteryAction),
        typeof(Dravinix.PropertyCfg),
        typeof(CanvasPaddingHelper),
        typeof(CanvasPadding),
        typeof(LanguageManager),
        typeof(Client),
        typeof(AsyncJsonRPC),
        typeof(RPCResultProcesser),
        typeof(IAPManager),
        typeof(SocialAccountChecker),
        typeof(IAPGooglePlay),

        typeof(QualityController),

        typeof(AV),
        typeof(MessageHandler),
        typeof(FriendChatMessageHandler),
        typeof(GlobalChatMessageHandler),
        typeof(GroupBattleMessageHandler),
        typeof(LuckyChestMessageHandler),
        typeof(TeamMessageHandler),
        typeof(UserMessageHandler),
        typeof(CmdMessageHandler),

        typeof(BattleInviteMessageHandler),

        typeof(Level0),
        typeof(Level1),
        typeof(Level2),
        typeof(Level3),
        typeof(Level4),
    };
    #endregion
    /// <summary>
    /// A second hand-kept group with the same attribute as the lists above, so the generator picks
    /// up these types along with them.
    /// </summary>
    [Hotfix(HotfixFlag.Stateless)]
    public static List<Type> hotfix_v4_0_1 = new List<Type>()
    {
        typeof(BackgroundPosition),
        typeof(InputSystemEF),
        typeof(InputAcceleration),
    };


}
