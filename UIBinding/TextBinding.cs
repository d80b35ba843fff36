using System;
namespace UIBinding
{
	/// <summary>
	/// A text binding that can write the text back; I18NModifier is the localizer for the texts
	/// that the text bindings show.
	/// </summary>
	public abstract class TextBinding : StringBinding
	{
		public static Func<string, object[], string> I18NModifier;
		protected void SetValue (string newValue)
		{
			SetRawValue (newValue);
		}
		/// <summary>
		/// The text localized as a key by the modifier; the text itself without a modifier.
		/// </summary>
		public static string LocalizeFormat (string text, Func<string, object[], string> modifier)
		{
			if (modifier == null || string.IsNullOrEmpty (text)) {
				return text;
			}
			return modifier (text, new object[0]);
		}
	}
}
