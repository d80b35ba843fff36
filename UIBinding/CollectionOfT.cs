namespace UIBinding
{
	/// <summary>
	/// A list of item contexts of one type.
	/// </summary>
	public class Collection<T> : Collection where T : ItemContext
	{
		public int Count {
			get { return _items.Count; }
		}
		public T GetItem (int index)
		{
			return (T)GetBaseItem (index);
		}
		public void Add (T item)
		{
			Insert (_items.Count, item);
		}
		/// <summary>
		/// Selecting another item raises OnItemSelect; null clears the selection without an event,
		/// so the same item can be selected again.
		/// </summary>
		public T SelectedItem {
			set { Select (value); }
		}
	}
}
