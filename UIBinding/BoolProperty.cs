/*
 * A Property<bool> made with or without a starting value.
 */
namespace UIBinding
{
	public class BoolProperty : Property<bool>
	{
		public BoolProperty ()
		{
		}
		public BoolProperty (bool value) : base (value)
		{
		}
	}
}
