/*
 * Shows one of two texts in a Text label depending on a bound boolean. Both texts are localized
 * once in Awake through TextBinding.LocalizeFormat and cached, so ApplyNewValue only picks between
 * the cached strings.
 */
using UnityEngine;
using UnityEngine.UI;
namespace UIBinding
{
	public class UGUIActiveTextBinding : BooleanBinding
	{
		public Text Label;
		public string ActiveText = "";
		public string DeactiveText = "";
		string _localizedActiveText;
		string _localizedDeactiveText;
		void Reset ()
		{
			OnValidate ();
		}
		protected override void OnValidate ()
		{
			base.OnValidate ();
			if (Label == null) {
				Label = gameObject.GetComponent<Text> ();
			}
		}
		void Awake ()
		{
			OnValidate ();
			// Computed once per instance; ApplyNewValue never re-localizes, so edits to ActiveText
			// or DeactiveText after Awake are not shown.
			if (_localizedActiveText == null) {
				_localizedActiveText = TextBinding.LocalizeFormat (ActiveText, TextBinding.I18NModifier);
			}
			if (_localizedDeactiveText == null) {
				_localizedDeactiveText = TextBinding.LocalizeFormat (DeactiveText, TextBinding.I18NModifier);
			}
		}
		protected override void ApplyNewValue (bool newValue)
		{
			if (Label != null) {
				Label.text = newValue ? _localizedActiveText : _localizedDeactiveText;
			}
		}
	}
}
