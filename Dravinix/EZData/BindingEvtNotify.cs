/*
 * Binds a text property and, on each value change, runs the onChange event delegates; with
 * ignoreFirst set, the first change after enabling is swallowed.
 */
using UnityEngine;
using System.Collections.Generic;
using EZData;

namespace EZData
{
	public class BindingEvtNotify : TextBinding
	{
		public bool ignoreFirst = false;
		
		/// <summary>
		/// Tracks whether a value has already arrived since the last reset, which decides whether
		/// the next change is skipped.
		/// </summary>
		private bool isChanged = false;
		
		public List<EventDelegate> onChange = new List<EventDelegate>();

		public void OnDisable()
		{
			// Clearing the flag only when ignoreFirst is set means the value applied on
			// re-enabling is skipped again, just like the first one.
			if (ignoreFirst)
			{
				isChanged = false;
			}
		}

		protected override void ApplyNewValue(string newValue)
		{
			if (ignoreFirst && !isChanged)
			{
				isChanged = true;
				return;
			}
			
			isChanged = true;
			EventDelegate.Execute(onChange);
		}
	}		
}
