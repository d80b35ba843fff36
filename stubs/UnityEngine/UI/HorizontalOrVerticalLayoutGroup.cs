// Stand-in for Unity's UnityEngine.UI.HorizontalOrVerticalLayoutGroup: stacks the children along one axis with spacing.
namespace UnityEngine.UI
{
	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
		[SerializeField] protected float m_Spacing;
		[SerializeField] protected bool m_ChildForceExpandWidth = true;
		[SerializeField] protected bool m_ChildForceExpandHeight = true;

		public float spacing { get { return m_Spacing; } set { SetProperty(ref m_Spacing, value); } }

		private bool ForceExpand(int axis) { return axis == 0 ? m_ChildForceExpandWidth : m_ChildForceExpandHeight; }

		/// <summary>
		/// Children are always sized from their layout sizes, as Unity does only with child control
		/// on. There are no childControl or childScale settings here, and child scale is ignored.
		/// </summary>
		private void GetChildSizes(RectTransform child, int axis, out float min, out float preferred, out float flexible)
		{
			min = LayoutUtility.GetMinSize(child, axis);
			preferred = LayoutUtility.GetPreferredSize(child, axis);
			flexible = LayoutUtility.GetFlexibleSize(child, axis);
			if (ForceExpand(axis)) flexible = Mathf.Max(flexible, 1f);
		}

		// Sums the children along the stacking axis (plus spacing), takes the largest across it.
		protected void CalcAlongAxis(int axis, bool isVertical)
		{
			float pad = axis == 0 ? padding.horizontal : padding.vertical;
			float totalMin = pad, totalPreferred = pad, totalFlexible = 0f;
			bool alongOtherAxis = isVertical ^ (axis == 1);
			foreach (RectTransform child in rectChildren)
			{
				float min, preferred, flexible;
				GetChildSizes(child, axis, out min, out preferred, out flexible);
				if (alongOtherAxis)
				{
					totalMin = Mathf.Max(min + pad, totalMin);
					totalPreferred = Mathf.Max(preferred + pad, totalPreferred);
					totalFlexible = Mathf.Max(flexible, totalFlexible);
				}
				else
				{
					totalMin += min + spacing;
					totalPreferred += preferred + spacing;
					totalFlexible += flexible;
				}
			}
			if (!alongOtherAxis && rectChildren.Count > 0)
			{
				totalMin -= spacing;
				totalPreferred -= spacing;
			}
			SetLayoutInputForAxis(totalMin, Mathf.Max(totalMin, totalPreferred), totalFlexible, axis);
		}

		protected void SetChildrenAlongAxis(int axis, bool isVertical)
		{
			float size = rectTransform.rect.size[axis];
			float pad = axis == 0 ? padding.horizontal : padding.vertical;
			if (isVertical ^ (axis == 1))
			{
				foreach (RectTransform child in rectChildren)
				{
					float min, preferred, flexible;
					GetChildSizes(child, axis, out min, out preferred, out flexible);
					float space = Mathf.Clamp(size - pad, min, flexible > 0f ? size : preferred);
					SetChildAlongAxis(child, axis, GetStartOffset(axis, space), space);
				}
				return;
			}
			float pos = axis == 0 ? padding.left : padding.top;
			float totalMin = GetTotalMinSize(axis), totalPreferred = GetTotalPreferredSize(axis), totalFlexible = GetTotalFlexibleSize(axis);
			if (totalFlexible == 0f && totalPreferred < size) pos = GetStartOffset(axis, totalPreferred - pad);
			float lerp = totalMin != totalPreferred ? Mathf.Clamp01((size - totalMin) / (totalPreferred - totalMin)) : 0f;
			float scale = size > totalPreferred && totalFlexible > 0f ? (size - totalPreferred) / totalFlexible : 0f;
			foreach (RectTransform child in rectChildren)
			{
				float min, preferred, flexible;
				GetChildSizes(child, axis, out min, out preferred, out flexible);
				float childSize = Mathf.Lerp(min, preferred, lerp) + flexible * scale;
				SetChildAlongAxis(child, axis, pos, childSize);
				pos += childSize + spacing;
			}
		}
	}
}
