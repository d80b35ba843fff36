/*
 * Supplies the flight configuration as text: each getter reads a named config file through
 * ConfigDataHelper, and the Lua setter script is loaded through Loader.
 */
using UnityEngine;
using Dravinix;

public class EFFlyCfgDataProvider : IFlyCfgDataProvider {

	public string GetFlyParams()
	{
		return ReadData ("FlyParams");
	}

	public string GetHorizRollArgs()
	{
		return ReadData ("HorizRollArgs");
	}

	public string GetFlipFlopArgs()
	{
		return ReadData ("FlipFlopArgs");
	}

	public string GetClimboutArgs()
	{
		return ReadData ("ClimboutArgs");
	}

	public string GetLua_FlyArgsSetter()
	{
		return Loader.LuaLoader ("luaScript_FlyArgsSetter").text;
	}

	private string ReadData(string fileName)
	{
		return ConfigDataHelper.ReadFileContent (fileName);
	}
}
