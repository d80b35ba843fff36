// Stand-in for Unity's UnityEngine.Graphics.
namespace UnityEngine
{
	public static class Graphics
	{
	}
}
