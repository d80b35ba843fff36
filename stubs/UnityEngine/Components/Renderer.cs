// Stand-in for Unity's UnityEngine.Renderer: keeps its materials and shadow settings; draws nothing, so it is
// never visible.
using UnityEngine.Rendering;

namespace UnityEngine
{
	public class Renderer : Component
	{
		private Material[] m_Materials = new Material[1];
		private bool m_Instanced;
		private MaterialPropertyBlock m_Block;

		public bool enabled { get; set; } = true;

		public bool isVisible { get { return false; } }

		// Nothing is drawn, so the box has no size.
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;

		public bool receiveShadows { get; set; } = true;

		public Matrix4x4 localToWorldMatrix { get { return transform.localToWorldMatrix; } }

		public Matrix4x4 worldToLocalMatrix { get { return transform.worldToLocalMatrix; } }

		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set { m_Materials = new[] { value }; m_Instanced = false; }
		}

		// The renderer's own copies of its materials, made on first use.
		public Material material
		{
			get { return materials.Length > 0 ? m_Materials[0] : null; }
			set { sharedMaterial = value; m_Instanced = true; }
		}

		public Material[] materials
		{
			get
			{
				if (!m_Instanced)
				{
					m_Materials = System.Array.ConvertAll(m_Materials, m => m != null ? new Material(m) : null);
					m_Instanced = true;
				}
				return (Material[])m_Materials.Clone();
			}
			set { m_Materials = value; m_Instanced = true; }
		}

		public void SetPropertyBlock(MaterialPropertyBlock properties)
		{
			m_Block = properties;
		}
	}
}
