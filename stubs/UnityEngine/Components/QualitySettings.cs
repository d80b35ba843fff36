// Stand-in for Unity's UnityEngine.QualitySettings: keeps the quality level and render settings.
namespace UnityEngine
{
	public static class QualitySettings
	{
		public static string[] names { get; } = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };

		private static int s_Level = names.Length - 1;

		public static int GetQualityLevel()
		{
			return s_Level;
		}

		public static void SetQualityLevel(int index)
		{
			s_Level = Mathf.Clamp(index, 0, names.Length - 1);
		}

		public static int antiAliasing { get; set; }

		public static int pixelLightCount { get; set; }

		public static int vSyncCount { get; set; }

		public static ShadowQuality shadows { get; set; }

		public static ShadowResolution shadowResolution { get; set; }

		public static AnisotropicFiltering anisotropicFiltering { get; set; }
	}
}
