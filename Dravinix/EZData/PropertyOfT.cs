using UIBinding;
namespace EZData
{
	/// <summary>
	/// Holds one value; every SetValue raises OnChange, even with the same value, so forceChange
	/// changes nothing here.
	/// </summary>
	public class Property<T> : Property
	{
		private T value;

		public Property()
		{
		}

		public Property(T value)
		{
			this.value = value;
		}

		public T GetValue()
		{
			return value;
		}

		public void SetValue(T value, bool forceChange = false)
		{
			this.value = value;
			RaiseChange();
		}

		public override object GetRawValue()
		{
			return value;
		}

		public override void SetRawValue(object value)
		{
			SetValue((T)UIBindingHelper.ChangeType(value, typeof(T)));
		}
	}
}
