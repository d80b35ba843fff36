/*
 * Swaps an Image's sprite on a bound boolean: the chosen path is loaded through the shared
 * UGUIImageBinding.SpriteLoader, and a Simple image is then resized to the sprite's native size
 * times the matching scale. An empty path, a missing loader or a null sprite leaves the image as
 * it was.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;

namespace UIBinding
{
	public class UGUIActiveImageBinding : BooleanBinding
	{
		public Image Image;
		/// <summary>
		/// FormerlySerializedAs keeps values saved under the older field names when scenes and
		/// prefabs load.
		/// </summary>
		[FormerlySerializedAs("activeSpriteName")]
		public string ActivePath = "";
		[FormerlySerializedAs("deActiveSpriteName")]
		public string DeactivePath = "";
		public bool MakePixelPerfect = true;
		[FormerlySerializedAs("Scale")]
		public Vector2 ActiveScale = Vector2.one;
		public Vector2 DeactiveScale = Vector2.one;
		void Reset ()
		{
			OnValidate ();
		}
		protected override void OnValidate ()
		{
			base.OnValidate ();
			if (Image == null) {
				Image = GetComponent<Image> ();
			}
		}
		void Awake ()
		{
			OnValidate ();
		}
		protected override void ApplyNewValue (bool newValue)
		{
			if (Image != null) {
				string path = (newValue ? ActivePath : DeactivePath);
				if (!string.IsNullOrEmpty (path) && UGUIImageBinding.SpriteLoader != null) {
					Sprite sprite = UGUIImageBinding.SpriteLoader (path);
					if (sprite != null) {
						Image.sprite = sprite;
						// Sliced, tiled and filled images keep their layout size; only Simple
						// images are resized.
						if (MakePixelPerfect && Image.type == Image.Type.Simple) {
							UGUIImageBinding.SetNativeSize (Image, (newValue ? ActiveScale : DeactiveScale));
						}
					}
				}
			}
		}
	}
}
