// Stand-in for Unity's UnityEngine.UI.LayoutUtility: the layout sizes of a rect, taken from its layout group,
// text or image.
namespace UnityEngine.UI
{
	/// <summary>
	/// Only a LayoutGroup, Text or Image counts here; Unity asks every ILayoutElement,
	/// LayoutElement included, by priority.
	/// </summary>
	public static class LayoutUtility
	{
		public static float GetMinSize(RectTransform rect, int axis)
		{
			LayoutGroup group = rect.GetComponent<LayoutGroup>();
			return group != null ? group.GetTotalMinSize(axis) : 0f;
		}

		public static float GetPreferredSize(RectTransform rect, int axis)
		{
			float size = GetMinSize(rect, axis);
			LayoutGroup group = rect.GetComponent<LayoutGroup>();
			if (group != null) return Mathf.Max(size, group.GetTotalPreferredSize(axis));
			Text text = rect.GetComponent<Text>();
			if (text != null) return Mathf.Max(size, axis == 0 ? text.preferredWidth : text.preferredHeight);
			Image image = rect.GetComponent<Image>();
			if (image != null && image.sprite != null) size = Mathf.Max(size, image.sprite.rect.size[axis] / image.pixelsPerUnit);
			return size;
		}

		public static float GetFlexibleSize(RectTransform rect, int axis)
		{
			LayoutGroup group = rect.GetComponent<LayoutGroup>();
			return group != null ? group.GetTotalFlexibleSize(axis) : 0f;
		}
	}
}
