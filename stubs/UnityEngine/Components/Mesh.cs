// Stand-in for Unity's UnityEngine.Mesh: keeps vertices, normals, uvs and triangles, and their bounds.
namespace UnityEngine
{
	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];

		public Vector3[] normals { get; set; } = new Vector3[0];

		public Vector2[] uv { get; set; } = new Vector2[0];

		public int[] triangles { get; set; } = new int[0];

		public Bounds bounds { get; set; }

		public void RecalculateBounds()
		{
			if (vertices.Length == 0) { bounds = new Bounds(); return; }
			Bounds b = new Bounds(vertices[0], Vector3.zero);
			foreach (Vector3 v in vertices) b.Encapsulate(v);
			bounds = b;
		}
	}
}
