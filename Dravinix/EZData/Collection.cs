using System.Collections.Generic;

namespace EZData
{
	/// <summary>
	/// Untyped side of a collection of item contexts: list bindings follow its insert and centre
	/// events.
	/// </summary>
	public abstract class Collection
	{
		protected readonly List<Context> items = new List<Context>();

		public event ItemInsertDelegate OnItemInsert;
		public event ItemRemoveDelegate OnItemRemove;
		public event ItemsClearDelegate OnItemsClear;
		public event CenterItemDelegate OnCenterItem;

		public int ItemsCount
		{
			get { return items.Count; }
		}

		public Context GetBaseItem(int index)
		{
			return index >= 0 && index < items.Count ? items[index] : null;
		}

		protected void Insert(int position, Context item)
		{
			items.Insert(position, item);
			if (OnItemInsert != null)
				OnItemInsert(position, item);
		}

		public void Remove(int position)
		{
			items.RemoveAt(position);
			if (OnItemRemove != null)
				OnItemRemove(position);
		}

		public void Clear()
		{
			items.Clear();
			if (OnItemsClear != null)
				OnItemsClear();
		}

		/// <summary>
		/// Asks the list views to centre on the item at position after delay seconds.
		/// </summary>
		public void Center(int position, float delay = 0f)
		{
			if (OnCenterItem != null)
				OnCenterItem(position, delay);
		}
	}
}
