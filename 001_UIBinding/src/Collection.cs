using System;
using System.Collections.Generic;
namespace UIBinding
{
	/// <summary>
	/// Untyped side of a collection of item contexts: the item-collection binding follows its
	/// insert, remove and clear events.
	/// </summary>
	public abstract class Collection
	{
		protected readonly List<ItemContext> _items = new List<ItemContext> ();
		ItemContext _selectedItem;
		public event Action<int, ItemContext> OnItemInsert;
		public event Action<int> OnItemRemove;
		public event Action OnItemsClear;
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
			if (_items [index] == _selectedItem) {
				_selectedItem = null;
			}
			_items [index].ParentCollection = null;
			_items.RemoveAt (index);
			if (OnItemRemove != null) {
				OnItemRemove (index);
			}
		}
		public void Clear ()
		{
			foreach (ItemContext item in _items) {
				item.ParentCollection = null;
			}
			_items.Clear ();
			_selectedItem = null;
			if (OnItemsClear != null) {
				OnItemsClear ();
			}
		}
		/// <summary>
		/// Selecting another item raises OnItemSelect; null clears the selection without an event,
		/// so the same item can be selected again.
		/// </summary>
		public ItemContext SelectedBaseItem {
			get { return _selectedItem; }
			set {
				if (value == _selectedItem) {
					return;
				}
				_selectedItem = value;
				if (value != null && OnItemSelect != null) {
					OnItemSelect (value);
				}
			}
		}
	}
}
