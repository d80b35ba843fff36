// Stand-in for Unity's UnityEngine.UI.ScrollRect: the normalized position moves the content inside the viewport
// (content anchored at the top left) and fires onValueChanged.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class ScrollRect : UIBehaviour
	{
		public class ScrollRectEvent : UnityEvent<Vector2> { }

		[SerializeField] private RectTransform m_Content;
		[SerializeField] private RectTransform m_Viewport;
		[SerializeField] private bool m_Horizontal = true;
		[SerializeField] private bool m_Vertical = true;
		private readonly ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();
		/// <summary>
		/// This is only stored; Unity applies it as inertia in LateUpdate.
		/// </summary>
		private Vector2 m_Velocity;

		public RectTransform content { get { return m_Content; } set { m_Content = value; } }

		public RectTransform viewport { get { return m_Viewport; } set { m_Viewport = value; } }

		public bool horizontal { get { return m_Horizontal; } set { m_Horizontal = value; } }

		public bool vertical { get { return m_Vertical; } set { m_Vertical = value; } }

		public Vector2 velocity { get { return m_Velocity; } set { m_Velocity = value; } }

		public ScrollRectEvent onValueChanged { get { return m_OnValueChanged; } }

		public Vector2 normalizedPosition
		{
			get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
			set { SetNormalizedPosition(value.x, 0); SetNormalizedPosition(value.y, 1); }
		}

		// 0 = content's left edge at the viewport's left edge, 1 = right edges meet.
		public float horizontalNormalizedPosition
		{
			// Unity measures content bounds against the view, whatever the content's anchors and
			// pivot.
			get { float hidden = HiddenSize(0); return hidden > 0f ? -m_Content.anchoredPosition.x / hidden : 0f; }
			set { SetNormalizedPosition(value, 0); }
		}

		// 0 = content's bottom at the viewport's bottom, 1 = tops meet.
		public float verticalNormalizedPosition
		{
			get { float hidden = HiddenSize(1); return hidden > 0f ? 1f - m_Content.anchoredPosition.y / hidden : 1f; }
			set { SetNormalizedPosition(value, 1); }
		}

		public void StopMovement()
		{
			m_Velocity = Vector2.zero;
		}

		private RectTransform viewRect { get { return m_Viewport != null ? m_Viewport : (RectTransform)transform; } }

		private float HiddenSize(int axis)
		{
			return m_Content == null ? 0f : m_Content.rect.size[axis] - viewRect.rect.size[axis];
		}

		private void SetNormalizedPosition(float value, int axis)
		{
			if (m_Content == null) return;
			float hidden = Mathf.Max(0f, HiddenSize(axis));
			Vector2 pos = m_Content.anchoredPosition;
			float p = axis == 0 ? -value * hidden : (1f - value) * hidden;
			if (pos[axis] == p) return;
			pos[axis] = p;
			m_Content.anchoredPosition = pos;
			// This fires at once; Unity sends it from LateUpdate and also stops that axis's
			// velocity.
			m_OnValueChanged.Invoke(normalizedPosition);
		}
	}
}
