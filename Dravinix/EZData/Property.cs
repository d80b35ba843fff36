namespace EZData
{
	/// <summary>
	/// Untyped side of every property, so one binding can take a property of any value type.
	/// </summary>
	public abstract class Property
	{
		public event NotifyPropertyChanged OnChange;

		public abstract object GetRawValue();

		public abstract void SetRawValue(object value);

		protected void RaiseChange()
		{
			if (OnChange != null)
				OnChange();
		}
	}
}
