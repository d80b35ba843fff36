/*
 * Picks a Graphic color from the Colors array by a bound index, finding the Graphic on this object
 * if none is assigned.
 */
using UnityEngine;
using UnityEngine.UI;
namespace UIBinding
{
	public class UGUIIndexActiveColorBinding : IndexActiveBinding
	{
		public Graphic Graphic;
		public Color[] Colors = new Color[0];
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
		protected override void ApplyNewValue (int index)
		{
			if (Graphic != null && Colors != null && Colors.Length > 0) {
				// Indices past the end use the last color, so with three colors index 5 becomes 2;
				// an empty array leaves the color unchanged.
				if (index >= Colors.Length) {
					index = Colors.Length - 1;
				}
				Graphic.color = Colors [index];
			}
		}
	}
}
