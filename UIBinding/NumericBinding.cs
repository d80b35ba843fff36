using System;
namespace UIBinding
{
	/// <summary>
	/// Applies a numeric value as a double and can write one back.
	/// </summary>
	public abstract class NumericBinding : SingleBinding
	{
		protected abstract void ApplyNewValue (double val);
		protected override void Apply (object value)
		{
			ApplyNewValue (Convert.ToDouble (value));
		}
		protected void SetValue (double val)
		{
			SetRawValue (val);
		}
	}
}
