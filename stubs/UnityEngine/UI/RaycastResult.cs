// Stand-in for Unity's UnityEngine.EventSystems.RaycastResult: one UI object hit by a raycast.
namespace UnityEngine.EventSystems
{
	public struct RaycastResult
	{
		public GameObject gameObject;
		public UIBehaviour module;
		public Vector2 screenPosition;
	}
}
