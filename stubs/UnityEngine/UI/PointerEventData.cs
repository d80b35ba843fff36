// Stand-in for Unity's UnityEngine.EventSystems.PointerEventData: a pointer's screen positions.
namespace UnityEngine.EventSystems
{
	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

		public Vector2 position { get; set; }

		public Vector2 pressPosition { get; set; }

		public Camera pressEventCamera { get; set; }
	}
}
