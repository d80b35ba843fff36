// Stand-in for Unity's UnityEngine.UI.LayoutRebuilder: runs the layout groups under a rect at once.
namespace UnityEngine.UI
{
	public class LayoutRebuilder
	{
		// Sizes are gathered children first, then set parents first; horizontal before vertical.
		public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
		{
			LayoutGroup[] groups = layoutRoot.GetComponentsInChildren<LayoutGroup>();
			for (int i = groups.Length - 1; i >= 0; i--) groups[i].CalculateLayoutInputHorizontal();
			foreach (LayoutGroup g in groups) g.SetLayoutHorizontal();
			for (int i = groups.Length - 1; i >= 0; i--) groups[i].CalculateLayoutInputVertical();
			foreach (LayoutGroup g in groups) g.SetLayoutVertical();
		}
	}
}
