/*
 * Shows a sprite named by a bound string in an Image and holds the static SpriteLoader and
 * SetNativeSize that the other image bindings share. On a successful load the Image is sized
 * either to native size times Scale (MakePixelPerfect, Simple images only) or to CustomSize times
 * Scale when UseCustomSize is set. UpdateScale reapplies the same sizing with a new uniform scale
 * without reloading.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
namespace UIBinding
{
	public class UGUIImageBinding : StringBinding
	{
		/// <summary>
		/// While this is null, ApplyNewValue leaves the sprite unchanged.
		/// </summary>
		public static Func<string,Sprite> SpriteLoader;
		public Image Image;
		[HideInInspector]
		public bool MakePixelPerfect = true;
		[HideInInspector]
		public bool UseCustomSize;
		[HideInInspector]
		public Vector2 CustomSize = new Vector2 (100f,100f);
		[HideInInspector]
		public Vector2 Scale = Vector2.one;
		void Reset ()
		{
			OnValidate ();
			// When custom sizing is already on, the current layout size becomes the starting
			// CustomSize.
			if (Image != null && UseCustomSize) {
				CustomSize = Image.rectTransform.sizeDelta;
			}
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
		protected override void ApplyNewValue (string newValue)
		{
			if (Image != null && !string.IsNullOrEmpty (newValue) && SpriteLoader != null) {
				Sprite sprite = SpriteLoader (newValue);
				if (sprite != null) {
					Image.sprite = sprite;
					if (MakePixelPerfect) {
						if (Image.type == Image.Type.Simple) {
							SetNativeSize (Image, Scale);
						}
					} else if (UseCustomSize) {
						Image.rectTransform.sizeDelta = Vector2.Scale (CustomSize, Scale);
						Image.SetAllDirty ();
					}
				}
			}
		}
		public static void SetNativeSize (Image image, Vector2 scale)
		{
			if (image.sprite == null)
				return;
			// Native size in UI units is the sprite rect divided by pixelsPerUnit. Example: a
			// 200x100 sprite at 2 pixels per unit with scale (1.5, 1.5) gives sizeDelta 150x75.
			float w = image.sprite.rect.width / image.pixelsPerUnit;
			float h = image.sprite.rect.height / image.pixelsPerUnit;
			// Collapsing anchorMax onto anchorMin removes stretching, so sizeDelta becomes the
			// exact width and height.
			image.rectTransform.anchorMax = image.rectTransform.anchorMin;
			image.rectTransform.sizeDelta = Vector2.Scale (new Vector2 (w, h), scale);
			image.SetAllDirty ();
		}
		public void UpdateScale (float scale)
		{
			Scale = Vector2.one * scale;
			if (Image != null) {
				if (MakePixelPerfect) {
					if (Image.type == Image.Type.Simple) {
						SetNativeSize (Image, Scale);
					}
				} else if (UseCustomSize) {
					Image.rectTransform.sizeDelta = Vector2.Scale (CustomSize, Scale);
					Image.SetAllDirty ();
				}
			}
		}
	}
}
