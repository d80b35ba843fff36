/*
 * Shows a progress value through a filled Image's fillAmount, clamping the value to 0..1 before
 * writing it.
 */
using UnityEngine;
using UnityEngine.UI;
namespace UIBinding
{
	///
	/// 用于Image填充FillAmount的方式, 来改变进度条的控制脚本
	///
	public class FillAmountProgressBar : AbstractProgressBar
	{
		public Image Image;
		void Reset ()
		{
			OnValidate ();
		}
		void OnValidate ()
		{
			// An Image found on this object is kept only if its type is Filled; otherwise the
			// field stays null and Value changes update nothing visible.
			if (Image == null) {
				Image = GetComponent<Image> ();
				if (Image != null && Image.type != Image.Type.Filled) {
					Image = null;
				}
			}
		}
		void Awake ()
		{
			OnValidate ();
		}
		public override float Value {
			set {
				_value = Mathf.Clamp01 (value);
				if (Image != null && Image.type == Image.Type.Filled) {
					Image.fillAmount = _value;
				}
			}
		}
	}
}
