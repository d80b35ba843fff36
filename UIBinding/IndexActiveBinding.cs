using System;
namespace UIBinding
{
	/// <summary>
	/// Applies a value as an index: an int, or 0 and 1 for a bool.
	/// </summary>
	public abstract class IndexActiveBinding : SingleBinding
	{
		protected abstract void ApplyNewValue (int index);
		protected override void Apply (object value)
		{
			ApplyNewValue (Convert.ToInt32 (value));
		}
	}
}
