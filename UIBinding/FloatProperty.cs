/*
 * A Property<float> with only the implicit parameterless constructor.
 */
namespace UIBinding
{
	public class FloatProperty : Property<float>
	{
	}
}
