/*
 * Declares delegate signatures that the xLua hotfix mechanism, through HotfixDelegateAttribute,
 * can use to bind a Lua function to a C# call shape. Each delegate lists its parameters by
 * position as p0, p1 and so on. Reference-type arguments are widened to object, while enums,
 * numeric types, bool and Unity structs such as Vector2, Vector3 and Quaternion keep their exact
 * types, so they are not converted to object. Return types stay concrete. The types share no state
 * and need no call order; a delegate fits a call only if its parameters and return type line up
 * position by position.
 */
using XLua;
namespace XLua
{
	/// <summary>
	/// The Vector2 parameter stays a typed struct even though the parameters on either side of it
	/// are widened to object.
	/// </summary>
	[HotfixDelegateAttribute]
	public delegate bool __Gen_Hotfix_Delegate51(object p0, UnityEngine.Vector2 p1, object p2, object p3);
	[HotfixDelegateAttribute]
	public delegate void __Gen_Hotfix_Delegate52(object p0, GameModes p1, LevelRaceType p2, int p3);
	[HotfixDelegateAttribute]
	public delegate void __Gen_Hotfix_Delegate53(object p0, object p1, object p2, object p3);
	[HotfixDelegateAttribute]
	public delegate void __Gen_Hotfix_Delegate54(object p0, GameModes p1, LevelRaceType p2);
	[HotfixDelegateAttribute]
	public delegate void __Gen_Hotfix_Delegate55(object p0, ExchangeRateID p1, bool p2, int p3);
	[HotfixDelegateAttribute]
	public delegate void __Gen_Hotfix_Delegate56(object p0, CostType p1, int p2, object p3);
	[HotfixDelegateAttribute]
	public delegate void __Gen_Hotfix_Delegate57(object p0, object p1, object p2, object p3, object p4);
	[HotfixDelegateAttribute]
	public delegate UnityEngine.GameObject __Gen_Hotfix_Delegate58(object p0, object p1, object p2, object p3, object p4, bool p5, bool p6, bool p7);
	/// <summary>
	/// Takes the same parameters as Delegate58 but returns void. It has to be a separate type
	/// because the return type is part of the signature a delegate must match.
	/// </summary>
	[HotfixDelegateAttribute]
	public delegate void __Gen_Hotfix_Delegate59(object p0, object p1, object p2, object p3, object p4, bool p5, bool p6, bool p7);
	[HotfixDelegateAttribute]
	public delegate UIPageIdxDotModel __Gen_Hotfix_Delegate6(object p0, int p1);
	[HotfixDelegateAttribute]
	public delegate void __Gen_Hotfix_Delegate60(object p0, object p1, object p2, object p3, object p4, object p5, object p6, bool p7, bool p8, bool p9);
	[HotfixDelegateAttribute]
	public delegate void __Gen_Hotfix_Delegate61(object p0, object p1, int p2, int p3);
	[HotfixDelegateAttribute]
	public delegate void __Gen_Hotfix_Delegate62(object p0, object p1, bool p2, float p3);
	[HotfixDelegateAttribute]
	public delegate void __Gen_Hotfix_Delegate63(object p0, float p1);
	[HotfixDelegateAttribute]
	public delegate void __Gen_Hotfix_Delegate64(object p0, int p1, PlaneCategory p2, int p3);
	[HotfixDelegateAttribute]
	public delegate bool __Gen_Hotfix_Delegate65(object p0, object p1);
	[HotfixDelegateAttribute]
	public delegate BasePage __Gen_Hotfix_Delegate66(object p0, object p1, int p2, object p3);
	[HotfixDelegateAttribute]
	public delegate BasePage __Gen_Hotfix_Delegate67(object p0, object p1, object p2);
	[HotfixDelegateAttribute]
	public delegate BasePage __Gen_Hotfix_Delegate68(object p0, object p1, bool p2);
	[HotfixDelegateAttribute]
	public delegate UnityEngine.GameObject __Gen_Hotfix_Delegate69(object p0, object p1, object p2);
	[HotfixDelegateAttribute]
	public delegate void __Gen_Hotfix_Delegate7(object p0, int p1);
	[HotfixDelegateAttribute]
	public delegate UnityEngine.GameObject __Gen_Hotfix_Delegate70(object p0, object p1);
	/// <summary>
	/// Takes and returns nothing, so it fits only a call with no arguments, unlike most entries
	/// here, which begin with an object p0.
	/// </summary>
	[HotfixDelegateAttribute]
	public delegate void __Gen_Hotfix_Delegate71();
	/// <summary>
	/// Begins with an enum instead of object, so its first argument keeps its exact type.
	/// </summary>
	[HotfixDelegateAttribute]
	public delegate void __Gen_Hotfix_Delegate72(PlaneCategory p0, object p1);
	[HotfixDelegateAttribute]
	public delegate float __Gen_Hotfix_Delegate73(object p0, object p1);
	[HotfixDelegateAttribute]
	public delegate float __Gen_Hotfix_Delegate74(object p0);
	/// <summary>
	/// Has a single float in and an int out with no object parameter. An int return cannot carry a
	/// null result.
	/// </summary>
	[HotfixDelegateAttribute]
	public delegate int __Gen_Hotfix_Delegate75(float p0);
	[HotfixDelegateAttribute]
	public delegate float __Gen_Hotfix_Delegate76(UnityEngine.Vector2 p0, UnityEngine.Vector2 p1);
	/// <summary>
	/// Mixes reference arguments and enums in one list; the order is fixed, so p2 must be
	/// PlayerType and p6 must be UnitType.
	/// </summary>
	[HotfixDelegateAttribute]
	public delegate void __Gen_Hotfix_Delegate77(object p0, object p1, PlayerType p2, bool p3, object p4, SpecificType p5, UnitType p6);
	[HotfixDelegateAttribute]
	public delegate void __Gen_Hotfix_Delegate78(object p0, float p1, float p2);
	[HotfixDelegateAttribute]
	public delegate UserProfile __Gen_Hotfix_Delegate79(object p0);
	[HotfixDelegateAttribute]
	public delegate EZData.Property<bool> __Gen_Hotfix_Delegate8(object p0);
	[HotfixDelegateAttribute]
	public delegate NewPlaneFlag __Gen_Hotfix_Delegate80(object p0);
	[HotfixDelegateAttribute]
	public delegate EZData.StringProperty __Gen_Hotfix_Delegate81(object p0);
	/// <summary>
	/// Generic return types keep their type arguments, so the result arrives as the exact
	/// collection type rather than as object.
	/// </summary>
	[HotfixDelegateAttribute]
	public delegate EZData.Collection<UIPageIdxDotModel> __Gen_Hotfix_Delegate82(object p0);
	[HotfixDelegateAttribute]
	public delegate PvpController __Gen_Hotfix_Delegate83();
	[HotfixDelegateAttribute]
	public delegate bool __Gen_Hotfix_Delegate84();
	[HotfixDelegateAttribute]
	public delegate PhotonView __Gen_Hotfix_Delegate85(object p0);
	[HotfixDelegateAttribute]
	public delegate void __Gen_Hotfix_Delegate86(object p0, PvpResult p1);
	[HotfixDelegateAttribute]
	public delegate System.Collections.Generic.List<PlayerInfo> __Gen_Hotfix_Delegate87(object p0);
	[HotfixDelegateAttribute]
	public delegate PlayerInfo __Gen_Hotfix_Delegate88(object p0, object p1);
	/// <summary>
	/// Both ints are passed by ref, so the bound function can write values back to the caller. For
	/// example, if both start at 0 and the function sets them to 3 and 5, the caller reads 3 and 5
	/// once the call returns.
	/// </summary>
	[HotfixDelegateAttribute]
	public delegate void __Gen_Hotfix_Delegate89(object p0, ref int p1, ref int p2);
	[HotfixDelegateAttribute]
	public delegate bool __Gen_Hotfix_Delegate9(object p0);
	[HotfixDelegateAttribute]
	public delegate void __Gen_Hotfix_Delegate90(object p0, PvpResult p1, bool p2);
	[HotfixDelegateAttribute]
	public delegate int __Gen_Hotfix_Delegate91(object p0, int p1);
	[HotfixDelegateAttribute]
	public delegate int __Gen_Hotfix_Delegate92(object p0, PvpResult p1, int p2, int p3, bool p4);
	[HotfixDelegateAttribute]
	public delegate void __Gen_Hotfix_Delegate93(object p0, bool p1, int p2);
	/// <summary>
	/// Keeps the Vector3, Quaternion and double at their exact types; only p0 is widened to object.
	/// </summary>
	[HotfixDelegateAttribute]
	public delegate void __Gen_Hotfix_Delegate94(object p0, UnityEngine.Vector3 p1, UnityEngine.Quaternion p2, double p3);
	[HotfixDelegateAttribute]
	public delegate void __Gen_Hotfix_Delegate95(object p0, object p1, UnityEngine.Vector3 p2, UnityEngine.Quaternion p3);
	[HotfixDelegateAttribute]
	public delegate void __Gen_Hotfix_Delegate96(object p0, double p1);
	[HotfixDelegateAttribute]
	public delegate void __Gen_Hotfix_Delegate97(object p0, object p1, object p2, bool p3);
	[HotfixDelegateAttribute]
	public delegate void __Gen_Hotfix_Delegate98(object p0, UnitType p1, SpecificType p2, Camps p3, bool p4, object p5);
	/// <summary>
	/// The float and the DamageSource enum stay typed, so their values are never passed through
	/// object.
	/// </summary>
	[HotfixDelegateAttribute]
	public delegate void __Gen_Hotfix_Delegate99(object p0, object p1, float p2, DamageSource p3);
}
