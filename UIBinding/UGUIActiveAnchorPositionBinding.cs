/*
 * Moves a RectTransform between two anchored positions as a bound boolean changes: ActivePosition
 * for true, DeactivePosition for false.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UIBinding
{
	public class UGUIActiveAnchorPositionBinding : BooleanBinding
	{
		public Vector2 ActivePosition;
		public Vector2 DeactivePosition;
		private RectTransform _rectTransform;
		void Awake ()
		{
			// Cached once; the cast requires the transform to be a RectTransform.
			_rectTransform = (RectTransform)transform;
		}
		protected override void ApplyNewValue (bool newValue)
		{
			if (_rectTransform != null) {
				_rectTransform.anchoredPosition = newValue ? ActivePosition : DeactivePosition;
			}
		}
	}
}
