/*
 * Two-way binding between a text value and an InputField that listens to onEndEdit, so the model
 * receives the field's text only when editing finishes rather than on each keystroke.
 */
using UnityEngine;
using UnityEngine.UI;
namespace UIBinding
{
	public class UGUIInputDelayBinding : TextBinding
	{
		public InputField Input;
		bool _isValueChangeFromMode = false;
		void Reset ()
		{
			OnValidate ();
		}
		protected override void OnValidate ()
		{
			base.OnValidate ();
			if (Input == null) {
				Input = gameObject.GetComponent<InputField> ();
			}
		}
		void Awake ()
		{
			OnValidate ();
			if (Input != null) {
				Input.onEndEdit.AddListener (ApplyVal);
			}
		}
		void ApplyVal (string val)
		{
			if (_isValueChangeFromMode) {
				return;
			}
			base.SetValue (val);
		}
		protected override void ApplyNewValue (string newValue)
		{
			if (Input != null) {
				// The flag makes ApplyVal ignore any end-edit event raised while the model is
				// writing the text.
				_isValueChangeFromMode = true;
				Input.text = newValue;
				_isValueChangeFromMode = false;
			}
		}
		public override void OnDestroy ()
		{
			base.OnDestroy ();
			if (Input != null) {
				Input.onEndEdit.RemoveListener (ApplyVal);
			}
		}
	}
}
