namespace UIBinding
{
	/// <summary>
	/// A binding to one property: its value is applied at once and on each change.
	/// </summary>
	public abstract class SingleBinding : AbstractBinding
	{
		/// <summary>
		/// Set while the binding writes its own value back, so that change is not applied again.
		/// </summary>
		public bool IgnoreChanges;
		protected Property BoundProperty;
		/// <summary>
		/// Applies the property's value, unless the change is ignored and not forced.
		/// </summary>
		public virtual void OnChange (bool forceChange)
		{
			if (!IgnoreChanges || forceChange) {
				Apply (BoundProperty != null ? BoundProperty.GetRawValue () : null);
			}
		}
		protected virtual void Apply (object value)
		{
		}
		protected override void Bind (object target)
		{
			BoundProperty = target as Property;
			if (BoundProperty != null) {
				BoundProperty.OnChange += OnChange;
				OnChange (true);
			}
		}
		protected override void Unbind ()
		{
			if (BoundProperty != null) {
				BoundProperty.OnChange -= OnChange;
				BoundProperty = null;
			}
		}
		protected void SetRawValue (object value)
		{
			if (BoundProperty != null) {
				IgnoreChanges = true;
				BoundProperty.SetRawValue (value, false);
				IgnoreChanges = false;
			}
		}
	}
}
