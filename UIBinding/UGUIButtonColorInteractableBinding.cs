/*
 * Drives a Button's interactable flag and a Graphic's color together from one bound boolean: true
 * enables the button with ActiveColor, false disables it with DeactiveColor. Either target may be
 * null and the other is still updated.
 */
using UnityEngine;
using UnityEngine.UI;
namespace UIBinding
{
	public class UGUIButtonColorInteractableBinding : BooleanBinding
	{
		public Button Button;
		public Graphic Graphic;
		public Color ActiveColor = Color.white;
		public Color DeactiveColor = Color.white;
		#region overrides
		protected override void ApplyNewValue (bool newValue)
		{
			if (Graphic != null) {
				Graphic.color = newValue ? ActiveColor : DeactiveColor;
			}
			if (Button != null) {
				Button.interactable = newValue;
			}
		}
		#endregion
		void Reset ()
		{
			OnValidate ();
		}
		protected override void OnValidate ()
		{
			base.OnValidate ();
			// Unassigned references are filled from this object, so by default the Graphic is
			// whatever Graphic this object carries.
			if (Graphic == null) {
				Graphic = GetComponent<Graphic> ();
			}
			if (Button == null) {
				Button = gameObject.GetComponent<Button> ();
			}
		}
		void Awake ()
		{
			OnValidate ();
		}
	}
}
