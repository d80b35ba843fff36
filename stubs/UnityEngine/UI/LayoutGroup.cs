// Stand-in for Unity's UnityEngine.UI.LayoutGroup: collects the active child rects and places them
// (anchored top left) from padding and child alignment; subclasses size them along each axis.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class LayoutGroup : UIBehaviour
	{
		[SerializeField] protected RectOffset m_Padding = new RectOffset();
		[SerializeField] protected TextAnchor m_ChildAlignment = TextAnchor.UpperLeft;
		private readonly List<RectTransform> m_RectChildren = new List<RectTransform>();
		private Vector2 m_TotalMinSize, m_TotalPreferredSize, m_TotalFlexibleSize;

		public RectOffset padding { get { return m_Padding; } set { SetProperty(ref m_Padding, value); } }

		public TextAnchor childAlignment { get { return m_ChildAlignment; } set { SetProperty(ref m_ChildAlignment, value); } }

		protected RectTransform rectTransform { get { return (RectTransform)transform; } }

		protected List<RectTransform> rectChildren { get { return m_RectChildren; } }

		public virtual void CalculateLayoutInputHorizontal()
		{
			m_RectChildren.Clear();
			for (int i = 0; i < rectTransform.childCount; i++)
			{
				RectTransform child = rectTransform.GetChild(i) as RectTransform;
				if (child != null && child.gameObject.activeInHierarchy) m_RectChildren.Add(child);
			}
		}

		public abstract void CalculateLayoutInputVertical();

		public abstract void SetLayoutHorizontal();

		public abstract void SetLayoutVertical();

		protected internal float GetTotalMinSize(int axis) { return m_TotalMinSize[axis]; }

		protected internal float GetTotalPreferredSize(int axis) { return m_TotalPreferredSize[axis]; }

		protected internal float GetTotalFlexibleSize(int axis) { return m_TotalFlexibleSize[axis]; }

		// Offset of the first child when the children take requiredSpaceWithoutPadding of the rect.
		protected float GetStartOffset(int axis, float requiredSpaceWithoutPadding)
		{
			float surplus = rectTransform.rect.size[axis] - requiredSpaceWithoutPadding - (axis == 0 ? padding.horizontal : padding.vertical);
			return (axis == 0 ? padding.left : padding.top) + surplus * GetAlignmentOnAxis(axis);
		}

		// 0 = left/top, 0.5 = centre, 1 = right/bottom.
		protected float GetAlignmentOnAxis(int axis)
		{
			return (axis == 0 ? (int)childAlignment % 3 : (int)childAlignment / 3) * 0.5f;
		}

		protected void SetLayoutInputForAxis(float totalMin, float totalPreferred, float totalFlexible, int axis)
		{
			m_TotalMinSize[axis] = totalMin;
			m_TotalPreferredSize[axis] = totalPreferred;
			m_TotalFlexibleSize[axis] = totalFlexible;
		}

		protected void SetChildAlongAxis(RectTransform rect, int axis, float pos)
		{
			SetChildAlongAxis(rect, axis, pos, rect.sizeDelta[axis]);
		}

		// pos is measured from the top left corner of this rect.
		protected void SetChildAlongAxis(RectTransform rect, int axis, float pos, float size)
		{
			if (rect == null) return;
			rect.anchorMin = Vector2.up;
			rect.anchorMax = Vector2.up;
			Vector2 sizeDelta = rect.sizeDelta;
			sizeDelta[axis] = size;
			rect.sizeDelta = sizeDelta;
			Vector2 position = rect.anchoredPosition;
			position[axis] = axis == 0 ? pos + size * rect.pivot[axis] : -pos - size * (1f - rect.pivot[axis]);
			rect.anchoredPosition = position;
		}

		protected void SetProperty<T>(ref T currentValue, T newValue)
		{
			if (Equals(currentValue, newValue)) return;
			currentValue = newValue;
			SetDirty();
		}

		// Lays the children out again at once (no layout pass waits for the frame end).
		protected void SetDirty()
		{
			if (IsActive()) LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransform);
		}
	}
}
