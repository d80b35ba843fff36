using System;
namespace UIBinding
{
	/// <summary>
	/// Applies a numeric value as a double and can write one back.
	/// </summary>
	public abstract class NumericBinding : SingleBinding
	{
		protected abstract void ApplyNewValue (double val);
		public override void OnChange (bool forceChange)
		{
			if (IgnoreChanges && !forceChange) {
				return;
			}
			ApplyNewValue (Convert.ToDouble (GetRawValue ()));
		}
		protected void SetValue (double val)
		{
			SetRawValue (val);
		}
	}
}
