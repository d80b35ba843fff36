// Stand-in for Unity's UnityEngine.RenderSettings: keeps the scene's fog switch.
namespace UnityEngine
{
	public static class RenderSettings
	{
		public static bool fog { get; set; }
	}
}
