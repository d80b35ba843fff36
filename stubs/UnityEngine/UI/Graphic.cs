// Stand-in for Unity's UnityEngine.UI.Graphic: keeps color, material and raycastTarget; draws nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour
	{
		[SerializeField] protected Material m_Material;
		[SerializeField] private Color m_Color = Color.white;
		[SerializeField] private bool m_RaycastTarget = true;
		private RectTransform m_RectTransform;

		public virtual Color color { get { return m_Color; } set { m_Color = value; SetVerticesDirty(); } }

		public virtual Material material { get { return m_Material; } set { m_Material = value; SetMaterialDirty(); } }

		/// <summary>
		/// This gives null without a material; Unity's Graphic always gives a white texture.
		/// </summary>
		public virtual Texture mainTexture { get { return material != null ? material.mainTexture : null; } }

		public virtual bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }

		public RectTransform rectTransform
		{
			get { return m_RectTransform ?? (m_RectTransform = transform as RectTransform); }
		}

		public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }

		// Mesh and material rebuilds: there is no renderer, so nothing to rebuild.
		public virtual void SetAllDirty() { SetVerticesDirty(); SetMaterialDirty(); }

		public virtual void SetVerticesDirty() { }

		public virtual void SetMaterialDirty() { }

		protected virtual void OnPopulateMesh(VertexHelper vh)
		{
			// Unity also adds a quad over the rect here.
			vh.Clear();
		}
	}
}
