using System;

namespace EZData
{
	/// <summary>
	/// Marks a member that bindings reach by its name.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public class BindingAttribute : Attribute
	{
	}
}
