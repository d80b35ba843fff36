// Stand-in for Unity's UnityEngine.Physics2D: there is no 2D physics scene here, so every query finds nothing.
namespace UnityEngine
{
	public static class Physics2D
	{
		public static Collider2D OverlapPoint(Vector2 point, int layerMask)
		{
			return null;
		}
	}
}
