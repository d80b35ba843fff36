// Stand-in for Unity's UnityEngine.GL (low-level drawing; nothing is drawn).
namespace UnityEngine
{
	public static class GL
	{
	}
}
