// Stand-in for Unity's UnityEngine.Graphics (drawing calls; nothing is drawn).
namespace UnityEngine
{
	public static class Graphics
	{
	}
}
