// Stand-in for Unity's UnityEngine.BoxCollider: keeps its box size.
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
	}
}
