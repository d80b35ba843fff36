namespace UIBinding
{
	/// <summary>
	/// Applies a value as text; null stays null.
	/// </summary>
	public abstract class StringBinding : SingleBinding
	{
		protected abstract void ApplyNewValue (string newValue);
		protected override void Apply (object value)
		{
			ApplyNewValue (value != null ? value.ToString () : null);
		}
	}
}
