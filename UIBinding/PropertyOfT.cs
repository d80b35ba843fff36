using System.Collections.Generic;
namespace UIBinding
{
	/// <summary>
	/// Holds one value; SetValue raises OnChange when the value changes, or always when forced.
	/// </summary>
	public class Property<T> : Property, IProperty<T>
	{
		T _value;
		public Property ()
		{
		}
		public Property (T value)
		{
			_value = value;
		}
		public T GetValue ()
		{
			return _value;
		}
		public void SetValue (T value, bool forceChange = false)
		{
			if (!forceChange && EqualityComparer<T>.Default.Equals (_value, value)) {
				return;
			}
			_value = value;
			RaiseChange (forceChange);
		}
		public override object GetRawValue ()
		{
			return _value;
		}
		public override void SetRawValue (object value, bool forceChange)
		{
			SetValue ((T)UIBindingHelper.ChangeType (value, typeof(T)), forceChange);
		}
	}
}
