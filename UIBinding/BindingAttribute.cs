using System;
namespace UIBinding
{
	/// <summary>
	/// Marks a member that bindings reach by its PropertyName; the group, description and default
	/// value only document it.
	/// </summary>
	[AttributeUsage (AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Method)]
	public class BindingAttribute : Attribute
	{
		public string Group;
		public string PropertyName;
		public string Description;
		public string DefaultValue;
		public BindingAttribute (string group)
		{
			Group = group;
		}
	}
}
