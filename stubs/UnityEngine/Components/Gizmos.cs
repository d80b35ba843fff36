// Stand-in for Unity's UnityEngine.Gizmos (editor scene-view drawing): keeps colour and matrix, draws nothing.
namespace UnityEngine
{
	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;

		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

		public static void DrawLine(Vector3 from, Vector3 to) { }

		public static void DrawRay(Vector3 from, Vector3 direction) { }

		public static void DrawWireSphere(Vector3 center, float radius) { }

		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}
}
