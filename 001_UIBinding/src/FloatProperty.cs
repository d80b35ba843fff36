namespace UIBinding
{
	public class FloatProperty : Property<float>
	{
		public FloatProperty ()
		{
		}
		public FloatProperty (float value) : base (value)
		{
		}
	}
}
