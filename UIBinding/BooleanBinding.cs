using System;
namespace UIBinding
{
	/// <summary>
	/// Applies a value as a bool: a number is true when not 0, a text when not empty.
	/// </summary>
	public abstract class BooleanBinding : SingleBinding
	{
		protected abstract void ApplyNewValue (bool newValue);
		protected override void Apply (object value)
		{
			if (value is string) {
				ApplyNewValue (((string)value).Length > 0);
			} else if (value is IConvertible) {
				ApplyNewValue (Convert.ToDouble (value) != 0);
			} else {
				ApplyNewValue (value != null);
			}
		}
	}
}
