using System;
namespace UIBinding
{
	/// <summary>
	/// Marks a member that bindings reach by Name: method 0 and 1 mark values, 3 marks commands and
	/// collections; Dependencys names the members it is computed from.
	/// </summary>
	[AttributeUsage (AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Method)]
	public class UIBindingAttribute : Attribute
	{
		public string Name;
		public string[] Dependencys;
		public int method;
		public UIBindingAttribute (string name)
		{
			Name = name;
		}
	}
}
