// Stand-in for Unity's UnityEngine.QualitySettings.
namespace UnityEngine
{
	public static class QualitySettings
	{
	}
}
