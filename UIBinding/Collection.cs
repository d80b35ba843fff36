/*
 * Keeps an ordered list of ItemContext objects and sets each one's ParentCollection while it
 * belongs. It raises OnItemInsert, OnItemRemove and OnItemSelect after every change, so a listener
 * can mirror the list by index. Insert is protected, so subclasses add the items; Select is
 * internal and tracks at most one selected item.
 */
using System;
using System.Collections.Generic;
namespace UIBinding
{
	/// <summary>
	/// Untyped side of a collection of item contexts: the item-collection binding follows its
	/// insert and remove events.
	/// </summary>
	public abstract class Collection
	{
		protected readonly List<ItemContext> _items = new List<ItemContext> ();
		ItemContext _selectedItem;
		public event Action<int, ItemContext> OnItemInsert;
		public event Action<int> OnItemRemove;
		public event Action<ItemContext> OnItemSelect;
		public int ItemsCount {
			get { return _items.Count; }
		}
		public ItemContext GetBaseItem (int index)
		{
			return index >= 0 && index < _items.Count ? _items [index] : null;
		}
		internal int IndexOf (ItemContext item)
		{
			return _items.IndexOf (item);
		}
		protected void Insert (int index, ItemContext item)
		{
			_items.Insert (index, item);
			item.ParentCollection = this;
			if (OnItemInsert != null) {
				OnItemInsert (index, item);
			}
		}
		public void Remove (int index)
		{
			if (index < 0 || index >= _items.Count) {
				return;
			}
			// Removing the selected item clears the selection without raising OnItemSelect, which
			// never fires for null.
			if (_items [index] == _selectedItem) {
				_selectedItem = null;
			}
			_items [index].ParentCollection = null;
			_items.RemoveAt (index);
			if (OnItemRemove != null) {
				OnItemRemove (index);
			}
		}
		internal void Select (ItemContext item)
		{
			if (item == _selectedItem) {
				return;
			}
			_selectedItem = item;
			if (item != null && OnItemSelect != null) {
				OnItemSelect (item);
			}
		}
	}
}
