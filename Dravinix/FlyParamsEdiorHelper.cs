/*
 * An editor-side config source that serves the text of the assigned TextAssets as flight settings.
 * It also offers a context-menu action that loads them into the assigned FlyController, and
 * ApplyDynamicArgs, which runs the Lua setter. The setter is created on first use with this
 * component as its provider, so every asset must be assigned before use.
 */
using UnityEngine;

public class FlyParamsEdiorHelper : MonoBehaviour, IFlyCfgDataProvider {
	public FlyController flyController;
	public TextAsset flyParams;
	public TextAsset horizRollArgs;
	public TextAsset flipFlopArgs;
	public TextAsset climboutArgs;
	public TextAsset lua_FlyArgsSetter;

	private FlySystemParamsSetter paramsSetter;
	
	private FlySystemParamsSetter ParamsSetter
	{
		get
		{
			if(paramsSetter == null)
			{
				paramsSetter = new FlySystemParamsSetter(this);
			}
			return paramsSetter;
		}
	}

	#region Implementation of IFlyCfgDataProvider
	
	public string GetFlyParams()
	{
		return flyParams.text;
	}
	
	public string GetHorizRollArgs()
	{
		return horizRollArgs.text;
	}
	
	public string GetFlipFlopArgs()
	{
		return flipFlopArgs.text;
	}
	
	public string GetClimboutArgs()
	{
		return climboutArgs.text;
	}

	public string GetLua_FlyArgsSetter()
	{
		return lua_FlyArgsSetter.text;
	}
	
	#endregion

	/// <summary>
	/// Adds this method to the component's context menu in the Inspector.
	/// </summary>
	[ContextMenu("读取配置文件参数")]
	public void ApplyArgsFromConfigFile()
	{
		ParamsSetter.ApplyArgsFromConfigFile (flyController);
	}

	void Update()
	{
	}

	public void ApplyDynamicArgs()
	{
		ParamsSetter.ApplyDynamicArgs (flyController);
	}

}
