using UnityEngine;

namespace EZData
{
	/// <summary>
	/// A list that shows a window of a longer collection on a fixed set of item objects: each item
	/// object below it (with an ItemDataContext) shows the item at the window's first index plus
	/// its own index.
	/// </summary>
	public class ListItemContent : MonoBehaviour
	{
		public delegate void OnInitializeItem(ItemDataContext item, int index, int realIndex);

		public OnInitializeItem onInitializeItem;
		private int firstIndex;

		private void LateUpdate()
		{
			if (onInitializeItem == null)
				return;
			ItemDataContext[] items = GetComponentsInChildren<ItemDataContext>(true);
			for (int i = 0; i < items.Length; i++)
				onInitializeItem(items[i], i, firstIndex + i);
		}

		/// <summary>
		/// Starts the window at position.
		/// </summary>
		public void Init(int position)
		{
			firstIndex = Mathf.Max(position, 0);
		}

		/// <summary>
		/// Moves the window just far enough to show the item at position.
		/// </summary>
		public void RestrictWithinView_Panel(int position)
		{
			int count = GetComponentsInChildren<ItemDataContext>(true).Length;
			if (position < firstIndex)
				firstIndex = position;
			else if (count > 0 && position >= firstIndex + count)
				firstIndex = position - count + 1;
		}
	}
}
