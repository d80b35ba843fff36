// Stand-in for Unity's UnityEngine.UI.GraphicRaycaster: finds the raycast-target graphics of its canvas under a screen point.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class GraphicRaycaster : UIBehaviour
	{
		internal static readonly List<GraphicRaycaster> active = new List<GraphicRaycaster>();

		protected override void OnEnable()
		{
			base.OnEnable();
			active.Add(this);
		}

		protected override void OnDisable()
		{
			active.Remove(this);
			base.OnDisable();
		}

		public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
		{
			Canvas canvas = GetComponent<Canvas>();
			Camera cam = canvas == null || canvas.renderMode == RenderMode.ScreenSpaceOverlay ? null : canvas.worldCamera;
			// Hits are added in hierarchy order; Unity sorts them by depth, front first.
			foreach (Graphic g in GetComponentsInChildren<Graphic>())
			{
				if (!g.raycastTarget || !g.IsActive() || !RectTransformUtility.RectangleContainsScreenPoint(g.rectTransform, eventData.position, cam)) continue;
				ICanvasRaycastFilter filter = g as ICanvasRaycastFilter;
				// Unity also asks filters on the parents.
				if (filter != null && !filter.IsRaycastLocationValid(eventData.position, cam)) continue;
				resultAppendList.Add(new RaycastResult { gameObject = g.gameObject, module = this, screenPosition = eventData.position });
			}
		}
	}
}
