/*
 * Switches a Graphic's color between ActiveColor and DeactiveColor as a bound boolean changes,
 * finding the Graphic on this object if none is assigned.
 */
using UnityEngine;
using UnityEngine.UI;
namespace UIBinding
{
	public class UGUIActiveColorBinding : BooleanBinding
	{
		public Graphic Graphic;
		/// <summary>
		/// Both colors default to white, so nothing visibly changes until at least one is set.
		/// </summary>
		public Color ActiveColor = Color.white;
		public Color DeactiveColor = Color.white;
		void Reset ()
		{
			OnValidate ();
		}
		protected override void OnValidate ()
		{
			base.OnValidate ();
			if (Graphic == null) {
				Graphic = GetComponent<Graphic> ();
			}
		}
		void Awake ()
		{
			OnValidate ();
		}
		protected override void ApplyNewValue (bool newValue)
		{
			if (Graphic != null) {
				Graphic.color = newValue ? ActiveColor : DeactiveColor;
			}
		}
	}
}
