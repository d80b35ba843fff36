namespace EZData
{
	/// <summary>
	/// Data of a view or of a list item: bindings reach its properties, collections and commands by
	/// path.
	/// </summary>
	public class Context
	{
	}
}
