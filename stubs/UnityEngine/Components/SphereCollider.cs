// Stand-in for Unity's UnityEngine.SphereCollider: keeps its radius.
namespace UnityEngine
{
	public class SphereCollider : Collider
	{
		[SerializeField] float m_Radius = 0.5f;

		public float radius { get { return m_Radius; } set { m_Radius = value; } }
	}
}
