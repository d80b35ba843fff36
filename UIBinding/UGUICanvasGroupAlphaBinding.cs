/*
 * Writes a bound number to a CanvasGroup's alpha, casting it to float and clamping to 0..1, so 1.7
 * gives 1 and -0.2 gives 0.
 */
using UnityEngine;
namespace UIBinding
{
	public class UGUICanvasGroupAlphaBinding : NumericBinding
	{
		public CanvasGroup CanvasGroup;
		void Awake ()
		{
			OnValidate ();
		}
		protected override void ApplyNewValue (double val)
		{
			if (CanvasGroup != null) {
				CanvasGroup.alpha = Mathf.Clamp01 ((float)val);
			}
		}

		void Reset ()
		{
			OnValidate ();
		}
		protected override void OnValidate ()
		{
			base.OnValidate ();
			if (CanvasGroup == null) {
				CanvasGroup = GetComponent<CanvasGroup> ();
			}
		}
	}
}
