using System;
namespace UIBinding
{
	/// <summary>
	/// Marks a member that bindings reach by its own name.
	/// </summary>
	[AttributeUsage (AttributeTargets.Property | AttributeTargets.Field)]
	public class UIPropertyAttribute : Attribute
	{
	}
}
