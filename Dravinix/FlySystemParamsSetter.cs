/*
 * Applies flight settings from a provider to a FlyController in two ways. ApplyArgsFromConfigFile
 * parses four JSON strings into the controller's arg objects. ApplyDynamicArgs runs the Lua script
 * in the shared XLua environment and calls its global ResetFlyParams function with the controller.
 */
using UnityEngine;
using XLua;

public class FlySystemParamsSetter
{
	private IFlyCfgDataProvider dataProvider;

	/// <summary>
	/// This attribute lets XLua bind a Lua function to this delegate type.
	/// </summary>
	[CSharpCallLua]
	public delegate int Delegate_ResetFlyParams(FlyController flyController);

	public FlySystemParamsSetter(IFlyCfgDataProvider dataProvider)
	{
		this.dataProvider = dataProvider;
	}

	public void ApplyArgsFromConfigFile(FlyController flyController)
	{
		flyController.horizRollArgs.FromJson (dataProvider.GetHorizRollArgs ());
		flyController.flipFlopArgs.FromJson (dataProvider.GetFlipFlopArgs ());
		flyController.climboutArgs.FromJson (dataProvider.GetClimboutArgs ());
		flyController.flyParams.FromJson (dataProvider.GetFlyParams ());
	}

	public void ApplyDynamicArgs(FlyController flyController)
	{
		XLua.LuaEnv xluaEnv = MonoSingleton<XLuaEnvManager>.Inst.Env;
		// The script runs on every call, so ResetFlyParams is defined again before it is looked
		// up.
		xluaEnv.DoString(dataProvider.GetLua_FlyArgsSetter());
		var ResetFlyParamsFunc = xluaEnv.Global.Get<Delegate_ResetFlyParams>("ResetFlyParams");
		ResetFlyParamsFunc.Invoke(flyController);
	}
}
