/*
 * Picks a sprite path from ImagePaths by a bound index, loads it through
 * UGUIImageBinding.SpriteLoader and, for Simple images with MakePixelPerfect, resizes the Image to
 * native size times Scale.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
namespace UIBinding
{
	public class UGUIIndexActiveImageBinding : IndexActiveBinding
	{
		public Image Image;
		public string[] ImagePaths = new string[0];
		public bool MakePixelPerfect = true;
		public Vector2 Scale = Vector2.one;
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
		protected override void ApplyNewValue (int index)
		{
			if (Image != null && ImagePaths != null && ImagePaths.Length > 0) {
				// Indices past the end clamp to the last path, so with two paths index 4 shows
				// path 1; an empty entry, missing loader or null sprite keeps the current sprite.
				if (index >= ImagePaths.Length) {
					index = ImagePaths.Length - 1;
				}
				string path = ImagePaths [index];
				if (!string.IsNullOrEmpty (path) && UGUIImageBinding.SpriteLoader != null) {
					Sprite sprite = UGUIImageBinding.SpriteLoader (path);
					if (sprite != null) {
						Image.sprite = sprite;
						if (MakePixelPerfect && Image.type == Image.Type.Simple) {
							UGUIImageBinding.SetNativeSize (Image, Scale);
						}
					}
				}
			}
		}
	}
}
