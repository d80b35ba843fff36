/*
 * A Property<int> made with or without a starting value.
 */
namespace UIBinding
{
	public class IntProperty : Property<int>
	{
		public IntProperty ()
		{
		}
		public IntProperty (int value) : base (value)
		{
		}
	}
}
