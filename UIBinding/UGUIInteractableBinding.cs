/*
 * Sets a Selectable's interactable flag from a bound boolean, so whichever Selectable sits on this
 * object, such as a Button, Toggle or Slider, is enabled by true and disabled by false.
 */
using UnityEngine;
using UnityEngine.UI;
namespace UIBinding
{
	public class UGUIInteractableBinding : BooleanBinding
	{
		public Selectable Selectable;
		void Reset ()
		{
			OnValidate ();
		}
		protected override void OnValidate ()
		{
			base.OnValidate ();
			if (Selectable == null) {
				Selectable = gameObject.GetComponent<Selectable> ();
			}
		}
		void Awake ()
		{
			OnValidate ();
		}
		protected override void ApplyNewValue (bool newValue)
		{
			if (Selectable != null) {
				Selectable.interactable = newValue;
			}
		}
	}
}
