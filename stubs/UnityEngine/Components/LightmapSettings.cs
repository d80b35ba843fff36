// Stand-in for Unity's UnityEngine.LightmapSettings.
namespace UnityEngine
{
	public static class LightmapSettings
	{
	}
}
