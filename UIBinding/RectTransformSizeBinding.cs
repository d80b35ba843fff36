/*
 * Binds a RectTransform's sizeDelta to a polled Vector3: GetValue reports the current size for
 * polling and ApplyNewPollingValue writes a new one, dropping z because sizeDelta is
 * two-dimensional.
 */
using UnityEngine;
namespace UIBinding
{
	public class RectTransformSizeBinding : PollingVector3Binding
	{
		RectTransform _rectTransform;
		void Awake ()
		{
			// The explicit cast throws unless this object's transform is a RectTransform.
			_rectTransform = (RectTransform)transform;
		}
		#region implemented abstract members of PollingVector3Binding
		protected override Vector3 GetValue ()
		{
			if (_rectTransform != null) {
				_rectTransform = (RectTransform)transform;
			}
			return _rectTransform.sizeDelta;
		}
		
		protected override void ApplyNewPollingValue (Vector3 newValue)
		{
			if (_rectTransform != null) {
				_rectTransform.sizeDelta = newValue;
			}
		}
		#endregion
	}
}
