/*
 * Turns two Button clicks within ClickDuration seconds of real time into one call of the bound
 * Action; while Block is set, clicks are ignored and the timer is not updated.
 */
using UnityEngine;
using UnityEngine.UI;
namespace UIBinding
{
	public class UGUIDoubleClickBinding : ActionBinding
	{
		private float _lastClickTime;
		public float ClickDuration = 0.5f;
		public bool Block;
		public Button Button;
		void Reset ()
		{
			OnValidate ();
		}
		protected override void OnValidate ()
		{
			base.OnValidate ();
			if (Button == null) {
				Button = GetComponent<Button> ();
			}
		}
		void Awake ()
		{
			OnValidate ();
			if (Button != null) {
				Button.onClick.AddListener (OnClick);
			}
		}
		void OnClick ()
		{
			if (Action != null && !Block) {
				// Example: clicks at 10.0 and 10.3 give 0.3 < 0.5 and fire Action; the reset to
				// zero then makes a third click at 10.5 measure 10.5 and count as a new first
				// click.
				float duration = Time.realtimeSinceStartup - _lastClickTime;
				_lastClickTime = Time.realtimeSinceStartup;
				if (duration < ClickDuration) {
					Action ();
					_lastClickTime = 0f;
				}
			}
		}
	}
}
