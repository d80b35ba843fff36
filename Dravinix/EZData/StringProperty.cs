/*
 * Names Property<string> as a concrete, non-generic type and adds no members.
 */
namespace EZData
{
	public class StringProperty : Property<string>
	{
	}
}
