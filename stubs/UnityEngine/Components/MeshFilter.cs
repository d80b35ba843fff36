// Stand-in for Unity's UnityEngine.MeshFilter: holds the mesh that a MeshRenderer draws.
namespace UnityEngine
{
	public class MeshFilter : Component
	{
		private bool m_Instanced;

		public Mesh sharedMesh { get; set; }

		// The filter's own copy of the shared mesh, made on first use.
		public Mesh mesh
		{
			get
			{
				if (!m_Instanced && sharedMesh != null)
				{
					Mesh m = sharedMesh;
					sharedMesh = new Mesh { vertices = m.vertices, normals = m.normals, uv = m.uv, triangles = m.triangles, bounds = m.bounds };
					m_Instanced = true;
				}
				return sharedMesh;
			}
			set { sharedMesh = value; m_Instanced = true; }
		}
	}
}
