/*
 * Maps a bound boolean to a CanvasGroup's alpha, ActiveAlpha for true and DeactiveAlpha for false,
 * taking the CanvasGroup from this object when none is assigned.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
namespace UIBinding
{
	public class UGUIActiveAlphaBinding : BooleanBinding
	{
		public CanvasGroup CanvasGroup;
		[Range(0,1)]
		public float ActiveAlpha = 1 ;
		/// <summary>
		/// Defaults to 0, so by default false makes the group fully transparent.
		/// </summary>
		[Range(0,1)]
		public float DeactiveAlpha ;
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
		protected override void ApplyNewValue (bool newValue)
		{
			if (CanvasGroup != null) {
				CanvasGroup.alpha = newValue ? ActiveAlpha : DeactiveAlpha;
			}
		}
	}
}
