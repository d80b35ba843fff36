using System;
namespace UIBinding
{
	/// <summary>
	/// Untyped side of every property, so one binding can take a property of any value type.
	/// OnChange passes forceChange: true when the value was pushed even though it did not change.
	/// </summary>
	public abstract class Property
	{
		public event Action<bool> OnChange;
		public abstract object GetRawValue ();
		public abstract void SetRawValue (object value, bool forceChange);
		protected void RaiseChange (bool forceChange)
		{
			if (OnChange != null) {
				OnChange (forceChange);
			}
		}
	}
}
