/*
 * Two-way binding between a number and a Dropdown's selected index. Model changes arrive in
 * ApplyNewValue, which stores the value in Val for display and sets Dropdown.value; user
 * selections arrive in ApplyVal and are pushed back with SetValue.
 */
using UnityEngine;

using UnityEngine.UI;
namespace UIBinding
{
	public class UGUIDropdownBinding : NumericBinding
	{
		public Dropdown Dropdown;
		bool _isValueChangeFromMode = false;
		[InspectorReadOnly(InspectorDiplayMode.Overlap)]
		public double Val;
		void Reset ()
		{
			OnValidate ();
		}
		protected override void OnValidate ()
		{
			base.OnValidate ();
			if (Dropdown == null) {
				Dropdown = gameObject.GetComponent<Dropdown> ();
			}
		}
		void Awake ()
		{
			OnValidate ();
			if (Dropdown != null) {
				Dropdown.onValueChanged.AddListener (ApplyVal);
			}
		}
		protected override void ApplyNewValue (double val)
		{
			Val = val;
			if (Dropdown != null) {
				// The flag makes ApplyVal ignore the onValueChanged event this assignment may
				// raise, so a model update is not echoed back into the model.
				_isValueChangeFromMode = true;
				// The cast truncates, so 2.9 selects index 2.
				Dropdown.value = (int)val;
				_isValueChangeFromMode = false;
			}
		}
		public override void OnDestroy ()
		{
			base.OnDestroy ();
			if (Dropdown != null) {
				Dropdown.onValueChanged.RemoveListener (ApplyVal);
			}
		}
		void ApplyVal (int val)
		{
			if (_isValueChangeFromMode) {
				return;
			}
			base.SetValue (val);
		}
	}
}
