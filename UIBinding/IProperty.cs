/*
 * A typed value to read and write, with an optional forceChange flag.
 */
namespace UIBinding
{
	public interface IProperty<T>
	{
		T GetValue ();
		void SetValue (T value, bool forceChange = false);
	}
}
