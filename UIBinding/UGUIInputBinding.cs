/*
 * Two-way binding between a text value and an InputField: model updates set Input.text, and each
 * onValueChanged event, raised as the user types, pushes the field's text back with SetValue.
 */
using UnityEngine;
using UnityEngine.UI;
namespace UIBinding
{
	public class UGUIInputBinding : TextBinding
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
				Input.onValueChanged.AddListener (ApplyVal);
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
				// The flag stops ApplyVal from re-sending the text this assignment raises through
				// onValueChanged, avoiding a model-to-view-to-model loop.
				_isValueChangeFromMode = true;
				Input.text = newValue;
				_isValueChangeFromMode = false;
			}
		}
		public override void OnDestroy ()
		{
			base.OnDestroy ();
			if (Input != null) {
				Input.onValueChanged.RemoveListener (ApplyVal);
			}
		}
	}
}
