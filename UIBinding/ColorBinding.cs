using UnityEngine;
namespace UIBinding
{
	/// <summary>
	/// Applies a colour value; white when unbound.
	/// </summary>
	public abstract class ColorBinding : SingleBinding
	{
		protected abstract void ApplyNewValue (Color newValue);
		protected override void Apply (object value)
		{
			ApplyNewValue (value is Color ? (Color)value : Color.white);
		}
	}
}
