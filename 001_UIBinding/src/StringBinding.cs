namespace UIBinding
{
	/// <summary>
	/// Applies a value as text; null stays null.
	/// </summary>
	public abstract class StringBinding : SingleBinding
	{
		protected abstract void ApplyNewValue (string newValue);
		public override void OnChange (bool forceChange)
		{
			if (IgnoreChanges && !forceChange) {
				return;
			}
			object value = GetRawValue ();
			ApplyNewValue (value != null ? value.ToString () : null);
		}
	}
}
