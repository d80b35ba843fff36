// Stand-in for Unity's UnityEngine.Collision: what a collision message reports.
namespace UnityEngine
{
	public class Collision
	{
		public Collider collider { get; set; }

		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
	}
}
