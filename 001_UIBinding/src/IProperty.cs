using System;
namespace UIBinding
{
	public interface IProperty<T>
	{
		event Action<bool> OnChange;
		T GetValue ();
		void SetValue (T value, bool forceChange = false);
	}
}
