namespace UIBinding
{
	/// <summary>
	/// A two-way binding to a value of a component: the property's value is applied to it, and
	/// each frame a changed component value is written back to the property.
	/// </summary>
	public abstract class PollingBinding<T> : SingleBinding
	{
		T _lastValue;
		protected abstract T GetValue ();
		protected abstract void ApplyNewPollingValue (T newValue);
		protected override void Apply (object value)
		{
			_lastValue = (T)UIBindingHelper.ChangeType (value, typeof(T));
			ApplyNewPollingValue (_lastValue);
		}
		void Update ()
		{
			if (BoundProperty == null) {
				return;
			}
			T value = GetValue ();
			if (!Equals (value, _lastValue)) {
				_lastValue = value;
				SetRawValue (value);
			}
		}
	}
}
