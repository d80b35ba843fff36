// Stand-in for Unity's UnityEngine.BoxCollider: keeps its box size.
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		[SerializeField] Vector3 m_Size = Vector3.one;

		public Vector3 size { get { return m_Size; } set { m_Size = value; } }
	}
}
