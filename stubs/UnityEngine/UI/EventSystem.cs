// Stand-in for Unity's UnityEngine.EventSystems.EventSystem: the current event system, its selection, and
// pointer-over tests through the enabled GraphicRaycasters.
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
	public class EventSystem : UIBehaviour
	{
		public static EventSystem current { get; set; }

		public GameObject currentSelectedGameObject { get; private set; }

		public void SetSelectedGameObject(GameObject selected)
		{
			// This only stores the object; Unity also sends deselect and select events.
			currentSelectedGameObject = selected;
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			// Here the last one enabled becomes current; Unity keeps the earliest enabled one.
			current = this;
		}

		protected override void OnDisable()
		{
			if (current == this) current = null;
			base.OnDisable();
		}

		public bool IsPointerOverGameObject()
		{
			return IsOverUI(Input.mousePosition);
		}

		// pointerId is a touch's fingerId.
		public bool IsPointerOverGameObject(int pointerId)
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch touch = Input.GetTouch(i);
				if (touch.fingerId == pointerId) return IsOverUI(touch.position);
			}
			return pointerId < 0 && IsOverUI(Input.mousePosition);
		}

		private bool IsOverUI(Vector2 position)
		{
			PointerEventData data = new PointerEventData(this) { position = position };
			List<RaycastResult> results = new List<RaycastResult>();
			foreach (GraphicRaycaster raycaster in GraphicRaycaster.active) raycaster.Raycast(data, results);
			return results.Count > 0;
		}
	}
}
