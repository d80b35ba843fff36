using UnityEngine;
namespace UIBinding
{
	/// <summary>
	/// Applies a colour value; white when unbound.
	/// </summary>
	public abstract class ColorBinding : SingleBinding
	{
		protected abstract void ApplyNewValue (Color newValue);
		public override void OnChange (bool forceChange)
		{
			if (IgnoreChanges && !forceChange) {
				return;
			}
			object value = GetRawValue ();
			ApplyNewValue (value is Color ? (Color)value : Color.white);
		}
	}
}
