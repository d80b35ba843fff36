using System.Collections.Generic;

namespace EZData
{
	/// <summary>
	/// A list of item contexts of one type.
	/// </summary>
	public class Collection<T> : Collection where T : Context
	{
		public Collection()
		{
		}

		/// <summary>
		/// These collections keep no selection, so autoSelect changes nothing.
		/// </summary>
		public Collection(bool autoSelect)
		{
		}

		public int Count
		{
			get { return items.Count; }
		}

		public T GetItem(int index)
		{
			return (T)GetBaseItem(index);
		}

		public void Add(T item)
		{
			Insert(items.Count, item);
		}
	}
}
