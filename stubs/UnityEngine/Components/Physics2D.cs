// Stand-in for Unity's UnityEngine.Physics2D.
namespace UnityEngine
{
	public static class Physics2D
	{
	}
}
