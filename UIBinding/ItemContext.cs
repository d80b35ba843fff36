namespace UIBinding
{
	/// <summary>
	/// Data of one collection item; the item-collection binding gives each its own item object.
	/// </summary>
	public class ItemContext
	{
		internal Collection ParentCollection;
		/// <summary>
		/// The item's place in its collection; -1 when it is in none.
		/// </summary>
		public int PositionIndex {
			get { return ParentCollection != null ? ParentCollection.IndexOf (this) : -1; }
		}
		/// <summary>
		/// A tap on the item: selects it in its collection.
		/// </summary>
		public virtual void Click ()
		{
			if (ParentCollection != null) {
				ParentCollection.Select (this);
			}
		}
	}
}
