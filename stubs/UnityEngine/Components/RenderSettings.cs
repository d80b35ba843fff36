// Stand-in for Unity's UnityEngine.RenderSettings.
namespace UnityEngine
{
	public static class RenderSettings
	{
	}
}
