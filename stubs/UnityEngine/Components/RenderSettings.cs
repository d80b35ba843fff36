// Stand-in for Unity's UnityEngine.RenderSettings: keeps the scene's fog switch and fog distances.
namespace UnityEngine
{
	public static class RenderSettings
	{
		public static bool fog { get; set; }
		public static float fogStartDistance { get; set; }
		public static float fogEndDistance { get; set; }
	}
}
