/*
 * Copies a bound Color straight onto a Graphic's color, taking the Graphic from this object when
 * none is assigned in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UIBinding
{
	public class UGUIColorBinding : ColorBinding
	{
		public Graphic Graphic;
		void Reset ()
		{
			OnValidate ();
		}
		protected override void OnValidate ()
		{
			base.OnValidate ();
			if (Graphic == null) {
				Graphic = GetComponent<Graphic> ();
			}
		}
		void Awake ()
		{
			OnValidate ();
		}
		protected override void ApplyNewValue (Color newValue)
		{
			if (Graphic != null) {
				Graphic.color = newValue;
			}
		}
	}
}
