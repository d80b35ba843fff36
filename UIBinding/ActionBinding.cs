using System;
namespace UIBinding
{
	/// <summary>
	/// A binding to a command: Path names a method of the context without parameters.
	/// </summary>
	public abstract class ActionBinding : AbstractBinding
	{
		protected Action Action;
		protected override void Bind (object target)
		{
			Action = target as Action;
		}
		protected override void Unbind ()
		{
			Action = null;
		}
	}
}
