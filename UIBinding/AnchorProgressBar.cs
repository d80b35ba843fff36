/*
 * Shows a progress value by moving one anchor edge of a RectTransform: the value is clamped to
 * 0..1 and becomes anchorMax.x for left-to-right bars or, inverted, anchorMin.y for top-to-bottom
 * bars.
 */
using UnityEngine;
namespace UIBinding
{
	///
	/// 用于RectTransform的锚点来改变， 调整进度条的控制
	///
	public class AnchorProgressBar : AbstractProgressBar
	{
		public RectTransform RectTransform;
		Vector2 _anchorMax;
		Vector2 _anchorMin;
		void OnValidate ()
		{
			if (RectTransform == null) {
				RectTransform = GetComponent<RectTransform> ();
			}
		}
		void Awake ()
		{
			OnValidate ();
		}
		public override float Value {
			set {
				_value = Mathf.Clamp01 (value);
				if (RectTransform != null) {
					_anchorMax = RectTransform.anchorMax;
					_anchorMin = RectTransform.anchorMin;
					// Any other Direction only stores the clamped value and writes the anchors
					// back unchanged. Example: TopToBottom with 0.25 sets anchorMin.y to 0.75.
					if (Direction == ProgressBarDirection.LeftToRight) {
						_anchorMax.x = _value;
						_anchorMax.y = RectTransform.anchorMax.y;
					} else if (Direction == ProgressBarDirection.TopToBottom) {
						_anchorMin.y = 1 - _value;
						_anchorMin.x = RectTransform.anchorMin.x;
					}
					RectTransform.anchorMax = _anchorMax;
					RectTransform.anchorMin = _anchorMin;
				}
			}
		}
	}
}
