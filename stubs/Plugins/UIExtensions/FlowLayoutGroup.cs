// Stand-in for the "Unity UI Extensions" asset's FlowLayoutGroup: places the children (at their own sizes)
// left to right in rows that wrap at the rect's width.
namespace UnityEngine.UI.Extensions
{
	public class FlowLayoutGroup : LayoutGroup
	{
		public float SpacingX;
		public float SpacingY;

		public override void CalculateLayoutInputHorizontal()
		{
			base.CalculateLayoutInputHorizontal();
			float min = 0f, preferred = 0f;
			foreach (RectTransform child in rectChildren)
			{
				float w = child.sizeDelta.x;
				min = Mathf.Max(min, w);
				preferred += w + SpacingX;
			}
			preferred = Mathf.Max(min, preferred - SpacingX);
			SetLayoutInputForAxis(min + padding.horizontal, preferred + padding.horizontal, 0f, 0);
		}

		public override void CalculateLayoutInputVertical()
		{
			float height = Place(false) + padding.vertical;
			SetLayoutInputForAxis(height, height, 0f, 1);
		}

		public override void SetLayoutHorizontal()
		{
			Place(true);
		}

		public override void SetLayoutVertical()
		{
			Place(true);
		}

		// Walks the rows (placing the children if asked) and returns their total height.
		private float Place(bool set)
		{
			float width = rectTransform.rect.width - padding.right;
			float x = padding.left, y = padding.top, rowHeight = 0f;
			foreach (RectTransform child in rectChildren)
			{
				float w = child.sizeDelta.x, h = child.sizeDelta.y;
				if (x > padding.left && x + w > width)
				{
					x = padding.left;
					y += rowHeight + SpacingY;
					rowHeight = 0f;
				}
				if (set)
				{
					SetChildAlongAxis(child, 0, x);
					SetChildAlongAxis(child, 1, y);
				}
				x += w + SpacingX;
				rowHeight = Mathf.Max(rowHeight, h);
			}
			return y + rowHeight - padding.top;
		}
	}
}
