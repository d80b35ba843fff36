// Stand-in for Unity's UnityEngine.UI.BaseMeshEffect: a component that changes the mesh of the Graphic beside it.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class BaseMeshEffect : UIBehaviour
	{
		private Graphic m_Graphic;

		protected Graphic graphic { get { return m_Graphic ?? (m_Graphic = GetComponent<Graphic>()); } }

		public abstract void ModifyMesh(VertexHelper vh);
	}
}
