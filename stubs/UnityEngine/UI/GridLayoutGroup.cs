// Stand-in for Unity's UnityEngine.UI.GridLayoutGroup: places the children in rows of fixed-size cells.
namespace UnityEngine.UI
{
	public class GridLayoutGroup : LayoutGroup
	{
		[SerializeField] protected Vector2 m_CellSize = new Vector2(100f, 100f);
		[SerializeField] protected Vector2 m_Spacing = Vector2.zero;
		[SerializeField] protected int m_ConstraintCount = 2;

		public Vector2 cellSize { get { return m_CellSize; } set { SetProperty(ref m_CellSize, value); } }

		public Vector2 spacing { get { return m_Spacing; } set { SetProperty(ref m_Spacing, value); } }

		// Number of columns.
		public int constraintCount { get { return m_ConstraintCount; } set { SetProperty(ref m_ConstraintCount, Mathf.Max(1, value)); } }

		/// <summary>
		/// This always lays out fixed columns from the top left; Unity also honours its constraint
		/// mode, start corner and start axis.
		/// </summary>
		private int Lines(int axis)
		{
			int columns = Mathf.Max(1, m_ConstraintCount);
			return axis == 0 ? Mathf.Min(columns, rectChildren.Count) : (rectChildren.Count + columns - 1) / columns;
		}

		private void CalcAxis(int axis)
		{
			int n = Lines(axis);
			float size = (axis == 0 ? padding.horizontal : padding.vertical) + Mathf.Max(0f, n * (m_CellSize[axis] + m_Spacing[axis]) - m_Spacing[axis]);
			SetLayoutInputForAxis(size, size, 0f, axis);
		}

		public override void CalculateLayoutInputHorizontal()
		{
			base.CalculateLayoutInputHorizontal();
			CalcAxis(0);
		}

		public override void CalculateLayoutInputVertical()
		{
			CalcAxis(1);
		}

		public override void SetLayoutHorizontal()
		{
			SetCells(0);
		}

		public override void SetLayoutVertical()
		{
			SetCells(1);
		}

		private void SetCells(int axis)
		{
			int columns = Mathf.Max(1, m_ConstraintCount);
			float start = GetStartOffset(axis, Lines(axis) * (m_CellSize[axis] + m_Spacing[axis]) - m_Spacing[axis]);
			for (int i = 0; i < rectChildren.Count; i++)
			{
				int index = axis == 0 ? i % columns : i / columns;
				SetChildAlongAxis(rectChildren[i], axis, start + index * (m_CellSize[axis] + m_Spacing[axis]), m_CellSize[axis]);
			}
		}
	}
}
