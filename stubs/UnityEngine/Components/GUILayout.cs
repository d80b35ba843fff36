// Stand-in for Unity's UnityEngine.GUILayout.
namespace UnityEngine
{
	public static class GUILayout
	{
	}
}
