/*
 * Shows one entry of Texts in a Text label chosen by a bound index, localizing it through
 * TextBinding.LocalizeFormat on each update.
 */
using UnityEngine;
using UnityEngine.UI;
namespace UIBinding
{
	public class UGUIIndexActiveTextBinding : IndexActiveBinding
	{
		public Text Label;
		public string[] Texts = new string[0];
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
		}
		protected override void ApplyNewValue (int index)
		{
			if (Label != null && Texts != null && Texts.Length > 0) {
				// Indices past the end show the last text; an empty array leaves the label
				// unchanged.
				if (index >= Texts.Length) {
					index = Texts.Length - 1;
				}
				Label.text = TextBinding.LocalizeFormat (Texts [index], TextBinding.I18NModifier);
			}
		}
	}
}
