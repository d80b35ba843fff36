/*
 * Names Property<bool> as a concrete, non-generic type and adds no members.
 */
namespace EZData
{
	public class BoolProperty : Property<bool>
	{
	}
}
