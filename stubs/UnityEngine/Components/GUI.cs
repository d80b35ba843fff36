// Stand-in for Unity's UnityEngine.GUI.
namespace UnityEngine
{
	public static class GUI
	{
	}
}
