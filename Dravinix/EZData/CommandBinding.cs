/*
 * Looks up a command delegate on the data context by Path, so that subclasses can invoke it later;
 * unbinding drops the reference.
 */
using System;
using EZData;
using UnityEngine;

namespace EZData
{
	public abstract class CommandBinding : BaseBinding
	{
		protected Delegate _command;

		protected override void Unbind()
		{
			_command = null;
		}

		protected override void Bind()
		{
			NguiDataContext context = GetContext(Path);
			if (context == null)
				return;

			// May be null if the context has no command at this path, so callers must check
			// _command before invoking it.
			_command = context.FindCommand(Path);
		}
	}
}
