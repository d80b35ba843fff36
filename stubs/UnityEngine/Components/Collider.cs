// Stand-in for Unity's UnityEngine.Collider: a physics shape (no physics runs here).
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;

		public bool isTrigger { get; set; }
	}
}
