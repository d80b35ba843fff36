// Stand-in for Unity's UnityEngine.GL.
namespace UnityEngine
{
	public static class GL
	{
	}
}
