/*
 * Sets only the alpha of a Graphic's color from a bound number, clamped to 0..1.
 */
using UnityEngine;
using UnityEngine.UI;
namespace UIBinding
{
	public class UGUIGraphicAlphaBinding : NumericBinding
	{
		public Graphic Graphic;
		/// <summary>
		/// Captured once in Awake; each update writes this color with a new alpha, so RGB changes
		/// made to the Graphic after Awake are overwritten.
		/// </summary>
		Color _color;
		protected override void ApplyNewValue (double val)
		{
			if (Graphic != null) {
				_color.a = Mathf.Clamp01 ((float)val);
				Graphic.color = _color;
			}
		}
		void Awake ()
		{
			OnValidate ();
			if (Graphic != null) {
				_color = Graphic.color;
			}
		}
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
	}
}
