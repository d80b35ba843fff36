/*
 * Rebuilds a Dropdown's option list from a bound List<OptionData>. OnChange reads the property and
 * dispatches the rebuild to the main thread; ApplyNewValue clears the options and adds one
 * Dropdown.OptionData per item, with its Text as label and its Sprite path loaded through
 * UGUIImageBinding.SpriteLoader as image.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UIBinding
{
	public class UGUIDropdownOptionBinding : SingleBinding
	{
		public Dropdown Dropdown;
		/// <summary>
		/// Null when the bound property holds a different type, in which case OnChange does
		/// nothing.
		/// </summary>
		Property<List<OptionData>> _property {
			get { return BoundProperty as Property<List<OptionData>>; }
		}
		void Reset ()
		{
			OnValidate ();
		}
		protected override void OnValidate ()
		{
			base.OnValidate ();
			if (Dropdown == null) {
				Dropdown = gameObject.GetComponent<Dropdown> ();
			}
		}
		void Awake ()
		{
			OnValidate ();
		}
		public sealed override void OnChange (bool forceChange)
		{
			// IgnoreChanges suppresses updates unless the caller forces them.
			if (IgnoreChanges && !forceChange) {
				return;
			}
			if (_property != null) {
				MainThreadDispatcher.DispatchToMainThread (() => {
					ApplyNewValue (_property.GetValue ());
				}, true);
			}
		}
		void ApplyNewValue (List<OptionData> optionDatas)
		{
			// A null list leaves the existing options untouched, while an empty list clears them.
			if (Dropdown != null && optionDatas != null) {
				Dropdown.ClearOptions ();
				List<Dropdown.OptionData> ops = new List<Dropdown.OptionData> (optionDatas.Count);
				foreach (OptionData op in optionDatas) {
					ops.Add (new Dropdown.OptionData (op.Text) { image = UGUIImageBinding.SpriteLoader (op.Sprite) });
				}
				Dropdown.AddOptions (ops);
			}
		}
	}
}
